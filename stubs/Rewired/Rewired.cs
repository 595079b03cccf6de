// A small working replacement for the Rewired input library, written from its callers. Not the library maker's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public enum Pole { Positive, Negative }

    /// <summary>A binding of one controller element to an action.</summary>
    public sealed class ActionElementMap
    {
        public string elementIdentifierName { get; internal set; }
        public string actionName { get; internal set; }
        public ControllerType controllerType { get; internal set; }
        public Pole axisContribution { get; internal set; }
    }

    public sealed class Controller
    {
        public ControllerType type { get; internal set; }
    }

    /// <summary>A player; all players read the same maps and elements.</summary>
    public sealed class Player
    {
        public ControllerSet controllers { get; } = new ControllerSet();

        /// <summary>True in the frame a mapped element went down for.</summary>
        public bool GetButtonDown(string actionName) => ReInput.Any(actionName, e => ReInput.DownFrames.TryGetValue(e, out int f) && f == Time.frameCount);

        /// <summary>True while a mapped element is held.</summary>
        public bool GetButton(string actionName) => ReInput.Any(actionName, ReInput.Held.Contains);

        public sealed class ControllerSet
        {
            public MapSet maps { get; } = new MapSet();
        }

        /// <summary>Finds maps in the order added; every map is enabled.</summary>
        public sealed class MapSet
        {
            public ActionElementMap GetFirstElementMapWithAction(ControllerType controllerType, string actionName, bool skipDisabledMaps)
            {
                return ButtonMapsWithAction(controllerType, actionName, skipDisabledMaps).FirstOrDefault();
            }

            public IEnumerable<ActionElementMap> ButtonMapsWithAction(ControllerType controllerType, string actionName, bool skipDisabledMaps)
            {
                return ReInput.Maps.Where(m => m.controllerType == controllerType && m.actionName == actionName).ToList();
            }
        }
    }

    /// <summary>The input state; the host adds maps and presses and releases elements.</summary>
    public static class ReInput
    {
        internal static readonly List<ActionElementMap> Maps = new List<ActionElementMap>();
        internal static readonly HashSet<(ControllerType, string)> Held = new HashSet<(ControllerType, string)>();
        internal static readonly Dictionary<(ControllerType, string), int> DownFrames = new Dictionary<(ControllerType, string), int>();
        private static Controller s_LastActive;

        public static PlayerSet players { get; } = new PlayerSet();
        public static DeviceSet controllers { get; } = new DeviceSet();

        public static void AddMap(ControllerType type, string element, string action, Pole pole = Pole.Positive)
        {
            Maps.Add(new ActionElementMap { controllerType = type, elementIdentifierName = element, actionName = action, axisContribution = pole });
        }

        /// <summary>Holds an element; if it was up, it goes down for frame Time.frameCount + 1. Its controller becomes the last active one.</summary>
        public static void Press(ControllerType type, string element)
        {
            if (Held.Add((type, element)))
            {
                DownFrames[(type, element)] = Time.frameCount + 1;
            }
            s_LastActive = new Controller { type = type };
        }

        public static void Release(ControllerType type, string element) => Held.Remove((type, element));

        internal static void Clear()
        {
            Maps.Clear();
            Held.Clear();
            DownFrames.Clear();
            s_LastActive = null;
        }

        internal static bool Any(string action, Func<(ControllerType, string), bool> test)
        {
            return Maps.Any(m => m.actionName == action && test((m.controllerType, m.elementIdentifierName)));
        }

        public sealed class PlayerSet
        {
            /// <summary>A player object (it holds no state of its own).</summary>
            public Player GetPlayer(int playerId) => new Player();
        }

        public sealed class DeviceSet
        {
            /// <summary>The controller whose element was pressed last, or null before any press.</summary>
            public Controller GetLastActiveController() => s_LastActive;
        }
    }
}
