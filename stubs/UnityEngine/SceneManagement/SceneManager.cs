// Stand-in for the Unity engine: the active scene's name. Not Unity's code.
namespace UnityEngine.SceneManagement
{
    /// <summary>A scene, known only by name.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Keeps the active scene's name; loading only changes it.</summary>
    public static class SceneManager
    {
        private static string s_Name = "";

        public static Scene GetActiveScene() => new Scene { name = s_Name };

        /// <summary>Makes sceneName the active scene's name; nothing is loaded.</summary>
        public static void LoadScene(string sceneName) => s_Name = sceneName;

        internal static void Clear() => s_Name = "";
    }
}
