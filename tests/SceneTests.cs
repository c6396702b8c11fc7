using System;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads scene 0 as the example does and drives it through the scripts, the sliders and the fixed step.
public class SceneTests
{
    readonly GameHandler handler;
    readonly MechanicsEditor editor;

    public SceneTests()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Cursor.lockState = CursorLockMode.None;
        SampleScene.Register();
        SceneManager.LoadScene(0);
        PlayerLoop.Step();
        handler = Object.FindObjectOfType<GameHandler>();
        editor = Object.FindObjectOfType<MechanicsEditor>();
    }

    AirplaneFly XL => handler.createdAirplaneXL.GetComponent<AirplaneFly>();
    AirplaneFly S => handler.createdAirplaneS.GetComponent<AirplaneFly>();
    static Slider Slider(int panel, int index) => GameObject.Find("Sliders_" + panel).transform.GetChild(index).GetComponent<Slider>();
    static bool Playing(string sound) => GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;
    static MeshRenderer WaveRenderer => SampleScene.ShockWave.GetComponent<MeshRenderer>();

    static void Steps(int count)
    {
        for (; count > 0; count--) PlayerLoop.Step();
    }

    // Both at top speed, launched and flown until the big one breaks apart.
    void Crash()
    {
        Slider(1, 0).value = Slider(2, 0).value = 5000;
        handler.StartAttack();
        for (int i = 0; i < 50 && handler.createdAirplaneXL.GetComponent<Rigidbody>(); i++) PlayerLoop.Step();
    }

    [Fact]
    public void SceneStartSpawnsThePairAndClearsTheMenu()
    {
        Assert.True(handler.createdAirplaneXL.activeSelf && handler.createdAirplaneS.activeSelf);
        Assert.Null(GameObject.Find("Airplane_Menu_1"));
        Assert.Null(GameObject.Find("Airplane_Menu_2"));
        Assert.False(SampleScene.ShockWave.activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Playing("CrowdTalking_SFX"));
    }

    [Fact]
    public void SlidersStoreShowAndApplyTheirValues()
    {
        Slider(1, 0).value = 1234.4f;
        Assert.Equal(1234.4f, editor.speed_val_1);
        Assert.Equal("1,234", GameObject.Find("speed_TM_1").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(1234.4f, XL.speed);
        Assert.Equal(10, S.speed);
        Slider(1, 1).value = 0.75f;
        Slider(2, 1).value = 2.25f;
        Assert.Equal("0.75", GameObject.Find("rotationSpeed_TM_1").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("2.25", GameObject.Find("rotationSpeed_TM_2").GetComponent<TextMeshProUGUI>().text);

        Slider(2, 3).value = 12;
        Slider(2, 4).value = 0;
        Assert.Equal(12, handler.createdAirplaneS.transform.position.z);
        Assert.Equal(1, handler.createdAirplaneS.transform.forward.z, 4);
        Assert.Equal(0, handler.createdAirplaneXL.transform.position.z);
    }

    [Fact]
    public void RandomValuesAreWholeAndBelowTheMax()
    {
        handler.SetRandomValues();
        for (int panel = 1; panel <= 2; panel++)
            for (int i = 0; i < 5; i++)
            {
                var slider = Slider(panel, i);
                Assert.InRange(slider.value, slider.minValue, slider.maxValue - 1);
                Assert.True(slider.value == MathF.Floor(slider.value) || slider.value == slider.minValue);
            }
    }

    [Fact]
    public void ResetValuesGoBackToTheStart()
    {
        handler.SetRandomValues();
        handler.SetResetValues();
        Assert.Equal((10f, 0.5f, 100f, 0f, 90f), (editor.speed_val_1, editor.rotationSpeed_val_1, editor.force_val_1, editor.position_val_1, editor.rotation_val_1));
        Assert.Equal((10f, 0.5f, 100f, 0f, -90f), (editor.speed_val_2, editor.rotationSpeed_val_2, editor.force_val_2, editor.position_val_2, editor.rotation_val_2));
    }

    [Fact]
    public void StartAttackSendsThePlanesAtEachOther()
    {
        handler.StartAttack();
        Assert.Same(handler.createdAirplaneS, XL.target);
        Assert.Same(handler.createdAirplaneXL, S.target);
        Assert.True(XL.isReady && S.isReady && XL.contrailEffects.activeSelf && S.contrailEffects.activeSelf);
        var gap = (handler.createdAirplaneS.transform.position - handler.createdAirplaneXL.transform.position).magnitude;
        Steps(10);
        Assert.True((handler.createdAirplaneS.transform.position - handler.createdAirplaneXL.transform.position).magnitude < gap);
    }

    [Fact]
    public void TheHitBreaksBothPlanesAndSetsOffTheShockWave()
    {
        Crash();
        foreach (var root in new[] { handler.createdAirplaneXL, handler.createdAirplaneS })
        {
            var plane = root.transform.GetChild(0);
            Assert.Null(root.GetComponent<Rigidbody>());
            Assert.Null(plane.GetComponent<Rigidbody>());
            Assert.True(root.transform.GetChild(1).gameObject.activeSelf);
            for (int i = 0; i < plane.childCount; i++)
            {
                var part = plane.GetChild(i);
                Assert.True(part.GetComponent<Rigidbody>().useGravity);
                Assert.Equal("Burnt", part.GetComponent<MeshRenderer>().material.name);
                Assert.Equal(("Flame", "Smoke"), (part.GetChild(0).name, part.GetChild(1).name));
                Assert.Equal(i >= plane.childCount - 4 ? 5 : 1, part.GetChild(0).localScale.x);
            }
            var flame = Assert.Single(plane.GetComponentsInChildren<AudioSource>());
            Assert.True(flame.isPlaying && flame.loop);
        }
        Assert.True(SampleScene.ShockWave.activeSelf);
        Assert.Equal(handler.createdAirplaneXL.transform.position, SampleScene.ShockWave.transform.position);
        Assert.True(Playing("CrowdShocked_SFX"));
    }

    [Fact]
    public void TheShockWaveShakesTheCameraAndHidesUntilTheNextAttack()
    {
        Crash();
        PlayerLoop.Step();
        Assert.True(Playing("Explosion_SFX"));
        Assert.False(Playing("Airplane_SFX") || Playing("CrowdTalking_SFX"));
        Assert.Equal("CamShockWaveShakeAnimation", GameObject.Find("Main Camera").GetComponent<Animator>().state);
        Assert.False(WaveRenderer.enabled);
        handler.StartAttack();
        Assert.True(WaveRenderer.enabled);
    }

    [Fact]
    public void CreateAirplaneStopsTheOldPairAndSpawnsANewOne()
    {
        handler.StartAttack();
        Steps(5);
        var (oldXL, oldS) = (XL, S);
        handler.CreateAirplane();
        Assert.False(oldXL.isReady || oldS.isReady);
        Assert.True(oldXL && oldS);
        Assert.NotSame(oldXL, XL);
        Assert.True(handler.createdAirplaneXL.activeSelf && handler.createdAirplaneS.activeSelf);
        Assert.Equal(new Vector3(-20, 5, 0), handler.createdAirplaneXL.transform.position);
        Assert.Equal(new Vector3(20, 5, 0), handler.createdAirplaneS.transform.position);

        // The pairs overlap, but a plane only breaks on hitting its own target.
        Steps(2);
        Assert.True(XL.GetComponent<Rigidbody>() && oldXL.GetComponent<Rigidbody>() && oldS.GetComponent<Rigidbody>());
    }

    [Fact]
    public void DestroyAirplaneRemovesThePairOnce()
    {
        Crash();
        handler.DestroyAirplane();
        Assert.True(handler.createdAirplaneXL == null && handler.createdAirplaneS == null);
        Assert.False(SampleScene.ShockWave.activeSelf);
        Assert.False(Playing("Airplane_SFX"));
        handler.StartAttack();
        Assert.False(Playing("Airplane_SFX"));

        Object.FindObjectOfType<SoundEffects>().Play_Airplane_SFX(1);
        handler.DestroyAirplane();
        Assert.True(Playing("Airplane_SFX"));
    }

    [Fact]
    public void RestartGameBuildsSceneZeroAgain()
    {
        var oldXL = handler.createdAirplaneXL;
        handler.RestartGame();
        PlayerLoop.Step();
        var fresh = Object.FindObjectOfType<GameHandler>();
        Assert.NotSame(handler, fresh);
        Assert.True(fresh.createdAirplaneXL && oldXL == null);
    }

    [Fact]
    public void OpenLinkOpensTheUrl()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        handler.OpenLink("https://example.org");
        Console.SetOut(console);
        Assert.Equal("OpenURL https://example.org", output.ToString().Trim());
    }

    [Fact]
    public void SoundIndexOnePlaysZeroStopsOthersLeaveIt()
    {
        var sound = Object.FindObjectOfType<SoundEffects>();
        sound.Play_Flame_SFX(1);
        sound.Play_Flame_SFX(2);
        Assert.True(Playing("Flame_SFX"));
        sound.Play_Flame_SFX(0);
        sound.Play_Flame_SFX(2);
        Assert.False(Playing("Flame_SFX"));
    }

    [Fact]
    public void LaunchAndRestartTurnTheContrailsOnAndOff()
    {
        XL.LaunchAirplanes();
        Assert.True(XL.contrailEffects.activeSelf);
        XL.RestartAirplanes();
        Assert.False(XL.contrailEffects.activeSelf);
    }
}
