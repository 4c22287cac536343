// Stand-in for Unity, not Unity: the UI components (UnityEngine.UI, TMPro) and the scene manager that the game's
// scripts use. They hold state only; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        float current;

        /// <summary>Kept within 0..1.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The host registers a builder for each scene: it makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("no scene is registered as " + sceneName);
            Engine.LoadScene(sceneName);
        }
    }
}
