using UnityEngine;
using UnityEngine.SceneManagement;

namespace Colina.System
{
    /// <summary>The game state and the active scene.</summary>
    public class Colina_SystemStates : MonoBehaviour
    {
        public static Colina_SystemStates Instance;

        public enum GameState { Playing, ShowItem }
        public enum Scenes { A_Menu, B_Level }

        public GameState CurrentState = GameState.Playing;

        /// <summary>The active scene; an unknown name counts as the level.</summary>
        public Scenes CurrentScene =>
            global::System.Enum.TryParse(SceneManager.GetActiveScene().name, out Scenes s) ? s : Scenes.B_Level;

        void Awake() => Instance = this;

        public void SetState(GameState state) => CurrentState = state;
    }
}
