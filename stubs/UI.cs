// Stand-in for the Unity engine: its UI components and its scene loading, only what src/ and the
// host call. A scene is built by the builder that the host registered under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The objects of the scene now loaded go, destroyed; the named scene's objects are made,
        /// then each is woken. They start on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Remove(o => true);
            active = new Scene(sceneName);
            builders[sceneName]();
            foreach (GameObject gameObject in Engine.objects.ToArray())
                Engine.Wake(gameObject);
        }
    }
}
