// Stand-in for Unity, written for this project: random numbers, cursor, application, sound, art, animation,
// attributes, the uGUI slider, TextMeshPro's label, scene loading and Visual Scripting's AddComponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random random = new();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        // There is no browser here: the link is written to standard output.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Texture2D : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, time, spatialBlend;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        // Stand-in only: the state that plays.
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        event Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        float current;
        public Events.UnityEvent<float> onValueChanged = new();

        // Clamped into [minValue, maxValue]; a changed value is sent to the listeners.
        public float value
        {
            get => current;
            set
            {
                value = Math.Clamp(value, minValue, maxValue);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in only: the host registers a builder for each build index.
        public static readonly Dictionary<int, Action> builders = new();

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var gameObject in GameObject.scene.ToList()) Object.Destroy(gameObject);
            builders[sceneBuildIndex]();
        }
    }
}

namespace Unity.VisualScripting
{
    public static class ComponentExtensions
    {
        public static T AddComponent<T>(this UnityEngine.Component component) where T : UnityEngine.Component, new() =>
            component.gameObject.AddComponent<T>();
    }
}
