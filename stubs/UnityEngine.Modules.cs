// Заглушка (stand-in) модулей Unity Events, UI, Audio, SceneManagement, не настоящий движок.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> listeners = new();

        public void AddListener(Action<T0> call) => listeners.Add(call);
        public void RemoveListener(Action<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToList())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    // Не из Unity: общее у Slider и Dropdown
    public class ValueControl<T> : Component
    {
        public UnityEvent<T> onValueChanged = new();

        public T value
        {
            get;
            // Unity's Slider clamps value to its 0..1 default range; this setter stores any float.
            set
            {
                if (EqualityComparer<T>.Default.Equals(field, value)) return;
                field = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : ValueControl<float> { }
    public class Dropdown : ValueControl<int> { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        private readonly Dictionary<string, float> parameters = new();

        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene(string name)
    {
        internal readonly List<Transform> roots = new();
        public string name { get; } = name;

        public GameObject[] GetRootGameObjects() => roots.Select(t => t.gameObject).ToArray();
    }

    public static class SceneManager
    {
        private static Scene active = new("SampleScene");

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Unity completes LoadScene in the next frame; here the old roots are destroyed and the
        /// scene switched immediately.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in active.GetRootGameObjects())
                Object.Destroy(gameObject);
            active = new Scene(sceneName);
        }
    }
}
