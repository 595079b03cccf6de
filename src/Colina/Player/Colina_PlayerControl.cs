using System;
using Colina.Interaction;
using Colina.Puzzles;
using Colina.System;
using Rewired;
using UnityEngine;

namespace Colina.Player
{
    /// <summary>The player and its four parts.</summary>
    public class Colina_PlayerControl : MonoBehaviour
    {
        public static Colina_PlayerControl Instance;

        public Colina_PlayerPhysics PPhysics = new();
        public Colina_PlayerStates PStates = new();
        public Colina_PlayerComponents PComponents = new();
        public Colina_PlayerActions PActions = new();

        private Rewired.Player rw_Player;

        void Awake() => Instance = this;

        void Start() => rw_Player = ReInput.players.GetPlayer(0);

        void Update() => PStates.IsUsingAmulet = rw_Player.GetButton("AMULET");

        internal static bool IsPlayer(Collider other) => Instance != null && other.gameObject == Instance.PComponents.PlayerGO;
    }

    [Serializable]
    public class Colina_PlayerPhysics
    {
        public LayerMask WalkableLayer;
    }

    [Serializable]
    public class Colina_PlayerStates
    {
        public bool IsUsingAmulet, CanInteractWithCharger, CanIntercatWithPaintWall;
    }

    [Serializable]
    public class Colina_PlayerComponents
    {
        public GameObject PlayerGO;
    }

    /// <summary>Acts on what the player touches; the door, puzzle and frame register through their triggers.</summary>
    [Serializable]
    public class Colina_PlayerActions
    {
        internal Colina_Door door;
        internal Colina_Puzzle puzzle;
        internal Colina_PaintingFrame frame;

        /// <summary>Below 100 health, uses a health string to heal to 100.</summary>
        public bool Heal()
        {
            var pm = Colina_ProfileManager.Instance;
            if (pm.CurrentProfile.Health >= 100 || !pm.UseObject(Colina_Object.Id.HealthString)) { return false; }
            pm.CurrentProfile.Health = 100;
            return true;
        }

        /// <summary>The touched door while it is locked, else null.</summary>
        public Colina_Door GetDoorToOpen() => door != null && door.IsLocked ? door : null;

        public Colina_Puzzle GetPuzzleObj => puzzle;

        public Colina_PaintingFrame GetPaintingFrameInteraction() => frame;

        /// <summary>Puts FlowerPainting&lt;number&gt; on the touched frame and uses it.</summary>
        public void PutPaintingOnTheWall(string number)
        {
            if (frame == null || !Enum.TryParse("FlowerPainting" + number, out Colina_Object.Id id)) { return; }
            frame.IsOnTheWall = true;
            frame.Painting = id;
            Colina_ProfileManager.Instance.UseObject(id);
        }
    }
}
