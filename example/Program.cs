// Does the Unity player's part: loads scene 0, then for each typed line runs it as a click, runs one fixed step
// and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

SampleScene.Register();
SceneManager.LoadScene(0);
PlayerLoop.Step();
Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
    catch (Exception e) { Console.WriteLine($"{line}: {e.Message}"); }
    PlayerLoop.Step();
    Print();
}

static void Run(string[] words)
{
    switch (words)
    {
        case []:
            return;
        case ["wait", var seconds]:
            for (int i = (int)(float.Parse(seconds, CultureInfo.InvariantCulture) * 50); i > 0; i--) PlayerLoop.Step();
            return;
        case ["slider", "1" or "2", var index, var value]:
            GameObject.Find("Sliders_" + words[1]).transform.GetChild(int.Parse(index)).GetComponent<Slider>().value =
                float.Parse(value, CultureInfo.InvariantCulture);
            return;
    }
    // <Script>.<Method> [args]: that public method on every active behaviour of the script.
    var name = words[0].Split('.');
    var method = name.Length == 2 ? typeof(GameHandler).Assembly.GetType(name[0])?.GetMethod(name[1]) : null;
    if (method == null || !method.DeclaringType.IsSubclassOf(typeof(MonoBehaviour))) throw new ArgumentException("unknown command");
    var parameters = method.GetParameters();
    if (parameters.Length != words.Length - 1) throw new ArgumentException($"takes {parameters.Length} argument(s)");
    var args = parameters.Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
    foreach (var target in Object.FindObjectsOfType(method.DeclaringType))
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
}

static void Print()
{
    var handler = Object.FindObjectOfType<GameHandler>();
    foreach (var plane in new[] { handler.createdAirplaneXL, handler.createdAirplaneS })
    {
        if (!plane)
        {
            Console.WriteLine("plane: none");
            continue;
        }
        var fly = plane.GetComponent<AirplaneFly>();
        var forward = plane.transform.forward;
        var broken = plane.transform.GetChild(0).GetComponentsInChildren<Rigidbody>().Length;
        Console.WriteLine($"{plane.name}: at {plane.transform.position}, heading {MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI:0}, " +
            $"speed {fly.speed}, ready {fly.isReady}, parts broken off {broken}");
    }
    Console.WriteLine("labels: " + string.Join(" ", Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text)));
    Console.WriteLine("playing: " + string.Join(" ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.name)));
    Console.WriteLine($"shock wave: active {SampleScene.ShockWave.activeSelf}, visible {SampleScene.ShockWave.GetComponent<MeshRenderer>().enabled}");
    Console.WriteLine($"camera: {GameObject.Find("Main Camera").GetComponent<Animator>().state ?? "still"}, cursor: {Cursor.lockState}");
    Console.WriteLine();
}
