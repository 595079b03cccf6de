using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Builds the example's scene afresh for a test, with its own data folder and, where given, a
    /// hand-written profile, and runs the first frame so that every Start has run.
    /// </summary>
    public abstract class SceneTest
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "colina-tests-" + Guid.NewGuid().ToString("N"));

        protected void Start(string profileJson = null)
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
            if (profileJson != null)
            {
                File.WriteAllText(Path.Combine(DataPath, "profile.json"), profileJson);
            }
            Scene.Build();
            Run("frames 1");
        }

        /// <summary>Runs one of the example's commands.</summary>
        protected static string Run(string line)
        {
            return Program.Run(line);
        }

        protected static GameObject Find(string name)
        {
            return Scene.Find(name);
        }

        protected static T Get<T>(string name) where T : Component
        {
            return Scene.Find(name).GetComponent<T>();
        }
    }
}
