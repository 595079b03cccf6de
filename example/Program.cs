/*
 * Drives the game's scripts from a text console: Main builds the scene through Scene.Build, then
 * passes each non-blank input line to Run, which splits it on spaces and dispatches on the first
 * word. Input commands go to ReInput and EngineHost, and object names resolve through Scene.Find
 * by way of Get. The math commands parse floats in the invariant culture and format their results
 * through Text. Show and Timeline read the objects Scene built, and Timeline also uses the shared
 * Scene.Director and Scene.Track.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Cinemachine;
using Cinemachine.Timeline;
using Cinemachine.Utility;
using Colina.Menu;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: builds the scene, then reads one command a line from standard input,
    /// runs it and prints what comes back. Frames run only when a command says so.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed as is by the help command; nothing ties it to the case labels in Run, so a new
        /// command needs both a case and a line here.
        /// </summary>
        private const string Help =
            "frames N | key NAME | joy NAME | hold NAME | release NAME\n" +
            "click NAME [left|right|middle] | hover NAME | unhover NAME | select NAME | submit NAME | slider NAME VALUE\n" +
            "touch A B | leave A B | scene NAME | options | show NAME\n" +
            "timeline CAMERA... ('-' resolves to nothing)\n" +
            "slerp-up AX AY AZ BX BY BZ T [UPX UPY UPZ] | rotation-to OX OY OZ DX DY DZ [UPX UPY UPZ]\n" +
            "apply-rotation OX OY OZ RX RY [UPX UPY UPZ] | normalize X Y Z W | inflate X Y W H DX DY\n" +
            "(NAME is an object's name, or PARENT#N for its N-th child)";

        public static void Main()
        {
            // Get, Show and Timeline all read objects registered during Build, so it has to finish
            // before the first command is read.
            Scene.Build();
            Console.WriteLine("Scene loaded. Type 'help' for the commands.");
            string line;
            // ReadLine returns null at end of input, which ends the loop and with it the program.
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines are skipped before the echo, so the transcript shows no empty
                // prompts and Run never gets an empty command from here.
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                // The trimmed command is echoed so each reply in the output can be matched to the
                // line that caused it.
                Console.WriteLine("> " + line.Trim());
                string output = Run(line);
                // Commands that only act return string.Empty, and those print nothing.
                if (output.Length > 0)
                {
                    Console.WriteLine(output);
                }
            }
        }

        /// <summary>
        /// Runs one command and returns what it prints (Wwise calls and logs print as they happen).
        /// </summary>
        public static string Run(string line)
        {
            // RemoveEmptyEntries keeps runs of spaces from making empty arguments; an empty line
            // gives a zero-length array, so a[0] throws IndexOutOfRangeException and the catch
            // reports a bad command.
            string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (a[0])
                {
                    case "help":
                        return Help;
                    case "frames":
                        // Each step is a fixed 1/60 s frame; N of zero or less runs none and only
                        // reports the current time, and a missing N throws
                        // IndexOutOfRangeException.
                        int frames = int.Parse(a[1]);
                        for (int i = 0; i < frames; i++)
                        {
                            EngineHost.RunFrame(1f / 60f);
                        }
                        // The 0.### format drops trailing zeros, so a time of 1.5 prints as 1.5
                        // rather than 1.500.
                        return "time " + Time.time.ToString("0.###", CultureInfo.InvariantCulture) + " s";
                    case "key":
                    case "joy":
                        // Press, exactly one frame, then release makes a one-frame tap; hold and
                        // release split these steps so a key can stay down across several frames
                        // commands.
                        ControllerType type = a[0] == "key" ? ControllerType.Keyboard : ControllerType.Joystick;
                        ReInput.Press(type, a[1]);
                        EngineHost.RunFrame(1f / 60f);
                        ReInput.Release(type, a[1]);
                        return string.Empty;
                    case "hold":
                        // Unlike key and joy, hold and release always use the keyboard.
                        ReInput.Press(ControllerType.Keyboard, a[1]);
                        return string.Empty;
                    case "release":
                        ReInput.Release(ControllerType.Keyboard, a[1]);
                        return string.Empty;
                    case "click":
                        // Only the words right and middle choose those buttons; a missing,
                        // misspelt or other third word gives a left click.
                        PointerEventData.InputButton button = a.Length > 2 && a[2] == "right" ? PointerEventData.InputButton.Right
                            : a.Length > 2 && a[2] == "middle" ? PointerEventData.InputButton.Middle : PointerEventData.InputButton.Left;
                        EngineHost.Click(Get(a[1]), button);
                        return string.Empty;
                    case "hover":
                        EngineHost.PointerEnter(Get(a[1]));
                        return string.Empty;
                    case "unhover":
                        EngineHost.PointerExit(Get(a[1]));
                        return string.Empty;
                    case "select":
                        // This sets the EventSystem selection directly, with no pointer events and
                        // no frame run.
                        EventSystem.current.SetSelectedGameObject(Get(a[1]));
                        return string.Empty;
                    case "submit":
                        EngineHost.Submit(Get(a[1]));
                        return string.Empty;
                    case "slider":
                        // F throws FormatException on a non-number and GetComponent on an object
                        // without a Slider leads to an exception the catch does not cover.
                        Get(a[1]).GetComponent<Slider>().value = F(a[2]);
                        return string.Empty;
                    case "touch":
                        EngineHost.Touch(Get(a[1]), Get(a[2]));
                        return string.Empty;
                    case "leave":
                        EngineHost.Part(Get(a[1]), Get(a[2]));
                        return string.Empty;
                    case "scene":
                        SceneManager.LoadScene(a[1]);
                        // The name is read back right after the load call, so the reply shows
                        // which scene the engine reports as active at that moment.
                        return "active scene " + SceneManager.GetActiveScene().name;
                    case "options":
                        // Passes the scene's MainMenu component and the name of its
                        // OnOptionsClosed method, which counts each close in MainMenu.Returns.
                        Colina_GameOptions.Instance.ShowTheOptions(Get("MainMenu").GetComponent<MainMenu>(), "OnOptionsClosed");
                        return string.Empty;
                    case "show":
                        return Show(Get(a[1]));
                    case "timeline":
                        // Every word after the command is a camera name, in order; none at all
                        // still builds a graph and a mixer.
                        return Timeline(a.Skip(1).ToArray());
                    case "slerp-up":
                        // Euler reads a[1..3] and a[4..6] as Euler angles in degrees, a[7] is T,
                        // and an up vector is taken from a[8..10] only when all three are given.
                        return Text(UnityQuaternionExtensions.SlerpWithReferenceUp(Euler(a, 1), Euler(a, 4), F(a[7]), Up(a, 8)));
                    case "rotation-to":
                        // The origin rotation comes from a[1..3] as Euler degrees, the target
                        // direction from a[4..6], and the optional up from a[7..9].
                        return Text(Euler(a, 1).GetCameraRotationToTarget(V(a, 4), Up(a, 7)));
                    case "apply-rotation":
                        // a[4] and a[5] form the Vector2 rotation; the reply adds the forward
                        // vector of the result so its facing can be read without converting Euler
                        // angles.
                        Quaternion q = Euler(a, 1).ApplyCameraRotation(new Vector2(F(a[4]), F(a[5])), Up(a, 6));
                        return Text(q) + " forward " + Text(q * Vector3.forward);
                    case "normalize":
                        // Printed as raw x, y, z, w to four decimals instead of through Text,
                        // which would turn a quaternion into Euler angles.
                        Quaternion n = new Quaternion(F(a[1]), F(a[2]), F(a[3]), F(a[4])).Normalized();
                        return string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}, {2:0.####}, {3:0.####})", n.x, n.y, n.z, n.w);
                    case "inflate":
                        // xMin and yMin are printed with width and height, so both the moved
                        // corner and the new size can be checked from one line.
                        Rect r = new Rect(F(a[1]), F(a[2]), F(a[3]), F(a[4])).Inflated(new Vector2(F(a[5]), F(a[6])));
                        return string.Format(CultureInfo.InvariantCulture, "x {0} y {1} width {2} height {3}", r.xMin, r.yMin, r.width, r.height);
                    default:
                        return "unknown command: " + a[0] + " (try help)";
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                return "bad command: " + e.Message + " (try help)";
            }
        }

        /// <summary>
        /// A missing name becomes an ArgumentException, which Run's catch turns into a bad-command
        /// reply instead of a null reaching the engine.
        /// </summary>
        private static GameObject Get(string name)
        {
            GameObject go = Scene.Find(name);
            if (go == null)
            {
                throw new ArgumentException("no object named " + name);
            }
            return go;
        }

        /// <summary>
        /// The invariant culture makes 0.5 parse the same on every machine; under a locale with a
        /// decimal comma it would otherwise fail or be misread.
        /// </summary>
        private static float F(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads three consecutive arguments starting at index i, so V(a, 4) uses a[4], a[5] and
        /// a[6].
        /// </summary>
        private static Vector3 V(string[] a, int i)
        {
            return new Vector3(F(a[i]), F(a[i + 1]), F(a[i + 2]));
        }

        private static Quaternion Euler(string[] a, int i)
        {
            return Quaternion.Euler(V(a, i));
        }

        /// <summary>
        /// The up vector is used only when its third component exists: with i = 7 and nine
        /// arguments, a.Length 9 is not greater than 9, so a partial up is ignored and Vector3.up
        /// is used.
        /// </summary>
        private static Vector3 Up(string[] a, int i)
        {
            return a.Length > i + 2 ? V(a, i) : Vector3.up;
        }

        private static string Text(object value)
        {
            // Values under 0.0005 in size print as 0, so -0.0001 shows as 0 rather than -0 and
            // tiny float noise disappears.
            string F2(float f) => (Math.Abs(f) < 0.0005f ? 0f : f).ToString("0.###", CultureInfo.InvariantCulture);
            switch (value)
            {
                case Quaternion q:
                    // A quaternion is shown through eulerAngles, so the reply is in degrees in the
                    // 0 to 360 range that property returns.
                    return "euler " + Text(q.eulerAngles);
                case Vector3 v:
                    return "(" + F2(v.x) + ", " + F2(v.y) + ", " + F2(v.z) + ")";
                case Vector2 v:
                    return "(" + F2(v.x) + ", " + F2(v.y) + ")";
                case Vector4 v:
                    return "(" + F2(v.x) + ", " + F2(v.y) + ", " + F2(v.z) + ", " + F2(v.w) + ")";
                case Color c:
                    return "RGBA(" + F2(c.r) + ", " + F2(c.g) + ", " + F2(c.b) + ", " + F2(c.a) + ")";
                case float f:
                    return F2(f);
                case Sprite s:
                    return s.name;
                default:
                    // Other values, such as bools, ints, strings and enums, fall back to
                    // invariant-culture conversion.
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The only value kinds Show prints; anything else, such as references to other components,
        /// is left out of the listing.
        /// </summary>
        private static bool Plain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Sprite);
        }

        /// <summary>
        /// The object's state and, for each component, its public values of plain kinds.
        /// </summary>
        private static string Show(GameObject go)
        {
            var sb = new StringBuilder();
            sb.Append(go.name).Append(go.activeSelf ? " active" : " inactive").Append(go.activeInHierarchy ? "" : " (not in hierarchy)")
                .Append(" position ").Append(Text(go.transform.position)).Append(" rotation ").Append(Text(go.transform.eulerAngles));
            foreach (Component c in go.GetComponents<Component>())
            {
                // The Transform is skipped because the header line already gives position and
                // rotation.
                if (c is Transform)
                {
                    continue;
                }
                sb.Append("\n  ").Append(c.GetType().Name).Append(':');
                Type type = c.GetType();
                foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    var field = m as FieldInfo;
                    var prop = m as PropertyInfo;
                    // Indexers and write-only properties give no type here, since neither can be
                    // read with no arguments.
                    Type valueType = field != null ? field.FieldType : prop != null && prop.CanRead && prop.GetIndexParameters().Length == 0 ? prop.PropertyType : null;
                    // Members declared on UnityEngine.Object and Component, such as name and tag,
                    // are the same for every component and are skipped.
                    if (valueType == null || !Plain(valueType) || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(Component))
                    {
                        continue;
                    }
                    // A getter that throws reaches here wrapped in TargetInvocationException;
                    // catching it drops just that member and keeps the rest of the listing.
                    try
                    {
                        sb.Append(' ').Append(m.Name).Append('=').Append(Text(field != null ? field.GetValue(c) : prop.GetValue(c)));
                    }
                    catch (TargetInvocationException)
                    {
                    }
                }
                var renderer = c as Renderer;
                if (renderer != null && renderer.enabled)
                {
                    // Enabled renderers also print the _LightPos and _LightDir vectors from their
                    // material, which plain reflection on the component would not show.
                    sb.Append(" _LightPos=").Append(Text(renderer.material.GetVector("_LightPos"))).Append(" _LightDir=").Append(Text(renderer.material.GetVector("_LightDir")));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Puts one shot clip per camera name on the scene's track, builds the graph and runs the track's mixer.
        /// </summary>
        private static string Timeline(string[] cameras)
        {
            // Clips are added to the one track Scene created, so a later timeline command lists
            // the earlier commands' clips too, and the mixer input count grows with them.
            CinemachineTrack track = Scene.Track;
            var graph = PlayableGraph.Create();
            // The director is the graph's resolver, so the exposed references set below are what
            // the shot playables resolve to.
            graph.SetResolver(Scene.Director);
            foreach (string cam in cameras)
            {
                var shot = (CinemachineShot)track.CreateClip<CinemachineShot>().asset;
                // The exposed name is the camera name plus Reference; for "-" or any unknown name
                // Find returns null, no value is set, and the clip lists as camera none.
                shot.VirtualCamera.exposedName = new PropertyName(cam + "Reference");
                GameObject go = Scene.Find(cam);
                if (go != null)
                {
                    Scene.Director.SetReferenceValue(shot.VirtualCamera.exposedName, go.GetComponent<CinemachineVirtualCameraBase>());
                }
            }
            // The mixer gets one input per clip on the track, which is the count printed at the
            // end.
            var mixer = (ScriptPlayable<CinemachineMixer>)track.CreateTrackMixer(graph, Scene.Director.gameObject, track.GetClips().Count());
            var sb = new StringBuilder("clips:");
            foreach (var clip in track.GetClips())
            {
                // Building each shot's playable in the same graph resolves its VirtualCamera
                // through the director, so the listing shows what each clip would actually drive.
                var shot = (ScriptPlayable<CinemachineShotPlayable>)((CinemachineShot)clip.asset).CreatePlayable(graph, Scene.Director.gameObject);
                CinemachineVirtualCameraBase cam = shot.GetBehaviour().VirtualCamera;
                sb.Append(' ').Append(clip.displayName).Append(" (camera ").Append(cam != null ? cam.Name : "none").Append(')');
            }
            return sb.Append("\nmixer inputs: ").Append(mixer.GetInputCount()).ToString();
        }
    }
}
