// Scene 0 built in code, as Unity's player would load it. Meshes, sounds, materials and particles are blank placeholders.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SampleScene
{
    // Inactive for most of the run, where GameObject.Find does not reach it.
    public static GameObject ShockWave;

    public static void Register() => SceneManager.builders[0] = Build;

    // Serialized fields are set by name, as Unity's loading does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Child(Transform parent, string name, Vector3 localPosition = default)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        child.transform.localPosition = localPosition;
        return child;
    }

    static void Build()
    {
        // Made first, so that its Start hides the shock wave before the wave's own Start can run.
        var handler = new GameObject("GameHandler").AddComponent<GameHandler>();

        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 5, -40);
        camera.AddComponent<BoxCollider>();
        camera.AddComponent<Animator>();

        var sound = new GameObject("SoundEffects").AddComponent<SoundEffects>();
        foreach (var name in new[] { "Airplane_SFX", "Explosion_SFX", "CrowdTalking_SFX", "CrowdScreaming_SFX", "CrowdShocked_SFX", "Flame_SFX" })
        {
            var source = Child(sound.transform, name).AddComponent<AudioSource>();
            source.clip = new AudioClip { name = name };
            Set(sound, name, source);
        }

        var editor = new GameObject("MechanicsEditor").AddComponent<MechanicsEditor>();
        string[] kinds = { "speed", "rotationSpeed", "force", "position", "rotation" };
        float[] min = { 10, 0.5f, 0, -30, -180 }, max = { 5000, 90, 5000, 30, 180 };
        for (int panel = 1; panel <= 2; panel++)
        {
            var sliders = new GameObject("Sliders_" + panel);
            Set(handler, "sliders_obj_" + panel, sliders);
            float[] start = { 10, 0.5f, 100, 0, panel == 1 ? 90 : -90 };
            for (int i = 0; i < kinds.Length; i++)
            {
                var label = Child(editor.transform, $"{kinds[i]}_TM_{panel}").AddComponent<TextMeshProUGUI>();
                label.text = start[i].ToString(i == 1 ? "#,##0.##" : "#,##0");
                Set(editor, $"{kinds[i]}_TM_{panel}", label);

                var slider = Child(sliders.transform, $"{kinds[i]}Slider_{panel}").AddComponent<Slider>();
                (slider.minValue, slider.maxValue, slider.value) = (min[i], max[i], start[i]);
                var method = $"{char.ToUpper(kinds[i][0])}{kinds[i][1..]}Slider_{panel}";
                slider.onValueChanged.AddListener(editor.GetType().GetMethod(method).CreateDelegate<Action<float>>(editor));
                int index = i < 3 ? 2 : panel - 1;
                slider.onValueChanged.AddListener(_ => handler.SetAirplaneValues(index));
            }
        }

        var flame = new GameObject("Flame");
        var smoke = new GameObject("Smoke");

        ShockWave = new GameObject("ShockWave");
        ShockWave.AddComponent<MeshRenderer>();
        var trigger = ShockWave.AddComponent<BoxCollider>();
        (trigger.isTrigger, trigger.size) = (true, new Vector3(100, 100, 100));
        var wave = ShockWave.AddComponent<shockWave>();
        Set(wave, "mainCam", camera);
        Set(wave, "soundEffects", sound);

        foreach (var (name, huge, x, heading, parts, size) in new[] { ("AirplaneXL", true, -20f, 90f, 8, 6f), ("AirplaneS", false, 20f, -90f, 5, 3f) })
        {
            var root = new GameObject(name);
            root.transform.position = new Vector3(x, 5, 0);
            root.transform.rotation = Quaternion.Euler(0, heading, 0);
            root.AddComponent<Rigidbody>().useGravity = false;
            root.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
            var plane = Child(root.transform, "Plane");
            for (int i = 0; i < parts; i++)
                Child(plane.transform, "Part" + i, new Vector3(0, 0.5f, i - parts / 2f)).AddComponent<MeshRenderer>().material = new Material { name = "Paint" };
            var fly = root.AddComponent<AirplaneFly>();
            (fly.speed, fly.rotateSpeed, fly.force) = (10, 0.5f, 100);
            Set(fly, "isHuge", huge);
            Set(fly, "plane", plane);
            var explosion = Child(root.transform, "Explosion_VFX");
            explosion.SetActive(false);
            Set(fly, "explosion_VFX", explosion);
            fly.contrailEffects = Child(root.transform, "Contrails");
            fly.contrailEffects.SetActive(false);
            Set(fly, "flame_PS", flame);
            Set(fly, "smoke_PS", smoke);
            Set(fly, "burnt_MAT", new Material { name = "Burnt" });
            Set(fly, "falme_SFX", new AudioClip { name = "Flame" });
            fly.shockWave_EFCT = ShockWave;
            Set(fly, "mainCam", camera);
            fly.soundEffects = sound;
            root.SetActive(false);
            Set(handler, char.ToLower(name[0]) + name[1..], root);
        }

        Set(handler, "Airplane_Menu_1", new GameObject("Airplane_Menu_1"));
        Set(handler, "Airplane_Menu_2", new GameObject("Airplane_Menu_2"));
        Set(handler, "shockWave_EFCT", ShockWave);
        Set(handler, "mechanicsEditor", editor);
        Set(handler, "soundEffects", sound);
    }
}
