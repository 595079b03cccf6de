/*
 * Builds a test scene entirely in code: Build resets EngineHost, loads A_Menu, and inside
 * EngineHost.Load creates the objects through Make, which records each one by name for Find. The
 * Build helpers run in a fixed order because later ones look up earlier objects by name, as
 * BuildWorld does with the player's spotlight. An inactive Prefabs object holds the templates for
 * the inventory model and the picker buttons. Director and Track, set last, are what Program's
 * timeline command uses, and MainMenu receives the options menu's close callback and counts it.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using Cinemachine.Timeline;
using Colina;
using Colina.AI;
using Colina.IGUI;
using Colina.Interaction;
using Colina.Menu;
using Colina.Player;
using Colina.Puzzles;
using Colina.System;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds in code the scene that Unity would load: every object and inspector reference that the
    /// game's scripts use, named so that the commands can reach them. Art is blank placeholders.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// The player's walkable mask is built from WalkableLayer, so Floor on layer 8 counts as
        /// ground and Wall on layer 9 does not.
        /// </summary>
        public const int WalkableLayer = 8;
        public const int WallLayer = 9;

        /// <summary>
        /// Keyed by object name; a later Make with the same name replaces the entry, so Find
        /// returns the most recently made object of that name.
        /// </summary>
        private static readonly Dictionary<string, GameObject> s_objects = new Dictionary<string, GameObject>();

        /// <summary>
        /// Set by BuildTimeline; it is the resolver for every graph Program's timeline command
        /// makes.
        /// </summary>
        public static PlayableDirector Director { get; private set; }

        public static CinemachineTrack Track { get; private set; }

        /// <summary>
        /// Empties the engine and loads the scene, with A_Menu as the active scene.
        /// </summary>
        public static void Build()
        {
            // Resetting the engine and clearing the name table together means a rebuild starts
            // empty and no name resolves to an object from the previous build.
            EngineHost.Reset();
            s_objects.Clear();
            SceneManager.LoadScene("A_Menu");
            EngineHost.Load(() =>
            {
                // MainMenu is found by name when Program opens the options, so this object must
                // keep that name.
                Make("System", null, typeof(Colina_SystemStates), typeof(Colina_ProfileManager), typeof(Colina_SystemManager));
                Make("EventSystem", null, typeof(EventSystem));
                Make("MainMenu", null, typeof(MainMenu));
                AddInputMaps();
                GameObject prefabs = Make("Prefabs", null);
                // Prefabs is made inactive before anything is parented under it, so ItemModel and
                // the picker buttons stay inactive in the hierarchy and act as templates.
                prefabs.SetActive(false);
                BuildPlayer();
                BuildInventory(prefabs.transform);
                // BuildWorld has to follow BuildPlayer because it looks up PlayerSpotLight by
                // name.
                BuildWorld();
                BuildKeyIcons();
                BuildCar();
                BuildOptions(prefabs.transform);
                // Timeline objects come last; Director and Track stay null until this runs.
                BuildTimeline();
            });
        }

        /// <summary>
        /// The object of that name, or "PARENT#N" for the N-th child of PARENT (copies made by
        /// Instantiate share their prefab's name).
        /// </summary>
        public static GameObject Find(string name)
        {
            // The last '#' splits the name, so nested paths work: A#0#2 finds A#0 first and then
            // takes its child 2; hash > 0 treats a leading '#' as part of a plain name.
            int hash = name.LastIndexOf('#');
            if (hash > 0)
            {
                GameObject parent = Find(name.Substring(0, hash));
                // A non-numeric index throws FormatException, which Run reports as a bad command;
                // an index at or past the child count gives null.
                int index = int.Parse(name.Substring(hash + 1));
                return parent != null && index < parent.transform.childCount ? parent.transform.GetChild(index).gameObject : null;
            }
            GameObject go;
            // The go != null test uses Unity's equality, so an object destroyed since it was made
            // is reported as missing rather than returned.
            return s_objects.TryGetValue(name, out go) && go != null ? go : null;
        }

        /// <summary>
        /// Every object made for the scene passes through here, which is what puts it in the name
        /// table.
        /// </summary>
        private static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null)
            {
                // worldPositionStays false keeps the new object's local position and rotation at
                // their defaults under the parent.
                go.transform.SetParent(parent, false);
            }
            s_objects[name] = go;
            return go;
        }

        private static Text MakeText(string name, Transform parent, string text = "")
        {
            Text t = Make(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// Pass false for solid colliders such as Floor and Wall; everything else is made a
        /// trigger.
        /// </summary>
        private static GameObject MakeTrigger(string name, bool isTrigger = true)
        {
            GameObject go = Make(name, null, typeof(Collider));
            go.GetComponent<Collider>().isTrigger = isTrigger;
            return go;
        }

        private static void AddInputMaps()
        {
            // Each row is an action name, its keyboard key and its joystick button.
            string[,] buttons =
            {
                { "UI-CANCEL", "Escape", "B" },
                { "UI-PREV", "Q", "LB" },
                { "UI-NEXT", "E", "RB" },
                { "UI-PREV-SECONDARYN", "PageUp", "LT" },
                { "UI-NEXT-SECONDARYN", "PageDown", "RT" },
                { "INVENTORY", "I", "Y" },
                { "AMULET", "F", "X" }
            };
            for (int i = 0; i < buttons.GetLength(0); i++)
            {
                ReInput.AddMap(ControllerType.Keyboard, buttons[i, 1], buttons[i, 0]);
                ReInput.AddMap(ControllerType.Joystick, buttons[i, 2], buttons[i, 0]);
            }
            // D and A drive the two poles of one axis, so D gives positive and A negative
            // MOVE-HORIZONTAL.
            ReInput.AddMap(ControllerType.Keyboard, "D", "MOVE-HORIZONTAL", Pole.Positive);
            ReInput.AddMap(ControllerType.Keyboard, "A", "MOVE-HORIZONTAL", Pole.Negative);
        }

        private static void BuildPlayer()
        {
            GameObject player = Make("Player", null, typeof(Collider), typeof(Colina_PlayerControl));
            var control = player.GetComponent<Colina_PlayerControl>();
            // 1 << 8 is 256, a mask that selects layer 8 alone.
            control.PPhysics.WalkableLayer = 1 << WalkableLayer;
            control.PComponents.PlayerGO = player;
            // The spotlight is a child placed 1.5 up and 0.2 forward from the player and pitched
            // 10 degrees about X; RevealText is handed this light in BuildWorld.
            GameObject light = Make("PlayerSpotLight", player.transform, typeof(Light));
            light.transform.localPosition = new Vector3(0, 1.5f, 0.2f);
            light.transform.localRotation = Quaternion.Euler(10, 0, 0);
        }

        private static void BuildInventory(Transform prefabs)
        {
            // One model under the inactive Prefabs is shared as the inspection template by every
            // item slot except the battery's.
            GameObject model = Make("ItemModel", prefabs, typeof(Renderer));
            GameObject canvas = Make("InventoryCanvas", null, typeof(Canvas), typeof(Colina_Inventory));
            GameObject panel = Make("InventoryPanel", canvas.transform);
            panel.SetActive(false);
            var inventory = canvas.GetComponent<Colina_Inventory>();
            inventory.Panel = panel;
            inventory.InfoTitle = MakeText("InventoryInfoTitle", panel.transform);
            inventory.InfoText = MakeText("InventoryInfoText", panel.transform);
            inventory.UsageMessage = Make("UsageMessage", canvas.transform);
            inventory.UsageMessageText = MakeText("UsageMessageText", inventory.UsageMessage.transform);
            inventory.UsageMessage.SetActive(false);

            // One slot per Colina_Object.Id value, all with page id -1, named Slot_ plus the id so
            // commands can click them; page slots are made separately below.
            foreach (Colina_Object.Id id in Enum.GetValues(typeof(Colina_Object.Id)))
            {
                Colina_InventoryItem slot = MakeSlot("Slot_" + id, panel.transform, -1);
                slot.ObjId = id;
                slot.Counter = MakeText("Counter_" + id, slot.transform);
                // The battery has no model to inspect.
                slot.UI3DPrefab = id == Colina_Object.Id.Battery ? null : model;
            }
            MakeSlot("Slot_Page1", panel.transform, 1);
            // Of the two page slots, only the second is marked as a stone tablet.
            MakeSlot("Slot_Page2", panel.transform, 2).IsStoneTablet = true;

            GameObject messages = Make("MessageCanvas", null, typeof(Canvas), typeof(Colina_Message));
            var message = messages.GetComponent<Colina_Message>();
            message.MessagePanel = Make("MessagePanel", messages.transform);
            message.MessageTitle = MakeText("MessageTitle", message.MessagePanel.transform);
            message.MessageText = MakeText("MessageText", message.MessagePanel.transform);
            // Both message panels start hidden, each after its children are made.
            message.MessagePanel.SetActive(false);
            message.PagePanel = Make("PagePanel", messages.transform);
            message.PageTitle = MakeText("PageTitle", message.PagePanel.transform);
            message.PageText = MakeText("PageText", message.PagePanel.transform);
            message.PageImage = Make("PageImage", message.PagePanel.transform, typeof(Image)).GetComponent<Image>();
            message.PagePanel.SetActive(false);

            GameObject viewer = Make("UI3DItem", null, typeof(Colina_UI3DItem));
            GameObject stage = Make("ItemStage", viewer.transform);
            // The stage the 3D item viewer uses starts inactive.
            stage.SetActive(false);
            viewer.GetComponent<Colina_UI3DItem>().Stage = stage.transform;
        }

        private static Colina_InventoryItem MakeSlot(string name, Transform panel, int pageId)
        {
            GameObject go = Make(name, panel, typeof(Image), typeof(Button), typeof(Colina_InventoryItem));
            // The icon child swaps Slot_ for Icon_ in the name, and the sprite keeps the full slot
            // name: Slot_Page1 gets a child Icon_Page1 whose sprite is Slot_Page1Icon.
            Make(name.Replace("Slot_", "Icon_"), go.transform, typeof(Image)).GetComponent<Image>().sprite = new Sprite { name = name + "Icon" };
            var slot = go.GetComponent<Colina_InventoryItem>();
            slot.PageId = pageId;
            return slot;
        }

        private static void BuildWorld()
        {
            // The five keys follow each other in Colina_Object.Id.
            string[] doors = { "DiningRoomDoor", "ArtRoomDoor", "BasementDoor", "KitchenDoor", "ShackDoor" };
            for (int i = 0; i < doors.Length; i++)
            {
                // Door i gets the id i steps after Diningroomkey, so ShackDoor at i = 4 gets
                // Diningroomkey + 4; reordering this array changes which key opens which door.
                MakeTrigger(doors[i]).AddComponent<Colina_Door>().Key = Colina_Object.Id.Diningroomkey + i;
            }

            // Each puzzle is a trigger listing the ids it needs, with an inactive child named
            // after it plus Solved.
            MakePuzzle<Colina_Puzzle>("LightDiscPuzzle", Colina_Object.Id.LightDisc1, Colina_Object.Id.LightDisc2, Colina_Object.Id.LightDisc3);
            MakePuzzle<Colina_Puzzle>("SwanAmuletPuzzle", Colina_Object.Id.SwanAmuletPart1, Colina_Object.Id.SwanAmuletPart2);
            MakePuzzle<Colina_Puzzle_ShelfBooks>("ShelfBooksPuzzle", Colina_Object.Id.Book1, Colina_Object.Id.Book2, Colina_Object.Id.Book3, Colina_Object.Id.Book4);

            var charger = MakeTrigger("Charger").AddComponent<Colina_Charger>();
            charger.ChargerModel = Make("ChargerModel", charger.transform, typeof(Renderer));
            charger.ChargerModel.SetActive(false);
            // The charger holds three battery models, all starting inactive along with the charger
            // model.
            charger.BatteryModels = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                charger.BatteryModels[i] = Make("BatteryModel" + (i + 1), charger.transform, typeof(Renderer));
                charger.BatteryModels[i].SetActive(false);
            }
            MakeTrigger("PaintingFrame").AddComponent<Colina_PaintingFrame>();

            MakeTrigger("Floor", false).layer = WalkableLayer;
            MakeTrigger("Wall", false).layer = WallLayer;
            MakeTrigger("CreatureFoot", false).AddComponent<Colina_AIFootsteps>();

            GameObject reveal = Make("RevealText", null, typeof(Renderer), typeof(RevealText));
            reveal.GetComponent<Renderer>().sharedMaterial = new Material { name = "RevealTextMaterial" };
            // The light is found by name, which only works because BuildPlayer has already run.
            reveal.GetComponent<RevealText>().PlayerSpotLight = Find("PlayerSpotLight").GetComponent<Light>();
        }

        /// <summary>
        /// The constraint lets the shelf-books subclass get the same needed list and solved object
        /// as a plain puzzle.
        /// </summary>
        private static void MakePuzzle<T>(string name, params Colina_Object.Id[] needed) where T : Colina_Puzzle
        {
            T puzzle = MakeTrigger(name).AddComponent<T>();
            puzzle.NeededObjects = new List<Colina_Object.Id>(needed);
            puzzle.SolvedObject = Make(name + "Solved", puzzle.transform);
            puzzle.SolvedObject.SetActive(false);
        }

        /// <summary>
        /// The three icons cover a button icon that changes image, one hidden on joystick, and one
        /// for the negative pole of the movement axis.
        /// </summary>
        private static void BuildKeyIcons()
        {
            GameObject hud = Make("HUD", null, typeof(Canvas));
            MakeKeyIcon("KeyIconInventory", hud.transform, Colina_KeyIcon.Action.ChangeImage, "INVENTORY", false, Pole.Positive);
            MakeKeyIcon("KeyIconAmulet", hud.transform, Colina_KeyIcon.Action.HideIfJoy, "AMULET", false, Pole.Positive);
            MakeKeyIcon("KeyIconMoveLeft", hud.transform, Colina_KeyIcon.Action.HideIfKeyboard, "MOVE-HORIZONTAL", true, Pole.Negative);
        }

        private static void MakeKeyIcon(string name, Transform parent, Colina_KeyIcon.Action action, string rewiredAction, bool isAxis, Pole pole)
        {
            var icon = Make(name, parent, typeof(Colina_KeyIcon)).GetComponent<Colina_KeyIcon>();
            icon.SetAction = action;
            icon.JoystikButton = new Sprite { name = "JoystickButtonSprite" };
            icon.KeyboardMouseButton = new Sprite { name = "KeyboardButtonSprite" };
            // Each icon starts showing the keyboard sprite.
            icon.GetComponent<Image>().sprite = icon.KeyboardMouseButton;
            icon.KeyboardText = MakeText(name + "Text", icon.transform);
            icon.RewiredAction = rewiredAction;
            icon.IsAxis = isAxis;
            icon.RewPole = pole;
        }

        private static void BuildCar()
        {
            // The car object carries its own Animator, which is also handed to the script as
            // CarAnimator.
            GameObject car = Make("C_RHG_SUV", null, typeof(Collider), typeof(Animator), typeof(C_RHG_SUV));
            var suv = car.GetComponent<C_RHG_SUV>();
            suv.CarAnimator = car.GetComponent<Animator>();
            suv.CarBody = Make("SUV_Body", car.transform).transform;
            // The body sits 50 units along the car's local Z, turned 90 degrees about Y, and the
            // four wheels are its children, so they move with it.
            suv.CarBody.localPosition = new Vector3(0, 0, 50);
            suv.CarBody.localRotation = Quaternion.Euler(0, 90, 0);
            suv.FL_Wheel = Make("SUV_Wheel_FL", suv.CarBody).transform;
            suv.FR_Wheel = Make("SUV_Wheel_FR", suv.CarBody).transform;
            suv.RL_Wheel = Make("SUV_Wheel_RL", suv.CarBody).transform;
            suv.RR_Wheel = Make("SUV_Wheel_RR", suv.CarBody).transform;
            // Three trigger markers are made for the car next to it.
            MakeTrigger("SUV_START");
            MakeTrigger("SUV_FINISH");
            MakeTrigger("SUV_END");
        }

        private static void BuildOptions(Transform prefabs)
        {
            GameObject menu = Make("OptionsMenu", null, typeof(Canvas), typeof(CanvasGroup), typeof(CanvasScaler), typeof(Colina_GameOptions));
            // Alpha 0 makes the options menu start invisible while its objects stay active.
            menu.GetComponent<CanvasGroup>().alpha = 0;
            var options = menu.GetComponent<Colina_GameOptions>();

            options.General = MakeTitle("General", menu.transform);
            options.Video = MakeTitle("Video", menu.transform);
            options.Graphics = MakeTitle("Graphics", menu.transform);
            options.Controls = MakeTitle("Controls", menu.transform);
            options.SCGeneral = MakePage("PageGeneral", menu.transform);
            options.SCVideo = MakePage("PageVideo", menu.transform);
            options.SCGraphics = MakePage("PageGraphics", menu.transform);
            options.SCControls = MakePage("PageControls", menu.transform);

            // Each option's page; the rest are on Graphics.
            string general = " VoiceLanguage SubtitleLanguage ShowSubtitle SubtitleSize DialogueVolume MusicVolume SFXVolume ";
            string video = " ScreenResolution Fullscreen VSync Brightness ";
            string controls = " InvertCameraX InvertCameraY VerticalCameraSens HorizontalCameraSens ";
            // The lists are padded with spaces so only whole names match: Brightness finds "
            // Brightness " in the video list and goes to SCVideo, and any name in no list goes to
            // Graphics.
            Func<object, ScrollRect> pageOf = type => general.Contains(" " + type + " ") ? options.SCGeneral
                : video.Contains(" " + type + " ") ? options.SCVideo : controls.Contains(" " + type + " ") ? options.SCControls : options.SCGraphics;
            foreach (Colina_GameOptions.OptionButtonType type in Enum.GetValues(typeof(Colina_GameOptions.OptionButtonType)))
            {
                // Each button row is named Option plus the enum value, with Label and Value text
                // children; the lookups below rely on these names.
                GameObject row = MakeRow("Option" + type, pageOf(type), typeof(Image), typeof(Button), typeof(Colina_GameOptionsButton));
                MakeText("Label" + type, row.transform);
                var button = row.GetComponent<Colina_GameOptionsButton>();
                button.ButtonType = type;
                button.ValueText = MakeText("Value" + type, row.transform);
            }
            foreach (Colina_GameOptions.OptionSliderType type in Enum.GetValues(typeof(Colina_GameOptions.OptionSliderType)))
            {
                // Only the Brightness slider breaks the naming pattern, as _brightnessSlider;
                // every other slider is Slider plus its type.
                string name = type == Colina_GameOptions.OptionSliderType.Brightness ? "_brightnessSlider" : "Slider" + type;
                GameObject row = MakeRow(name, pageOf(type), typeof(Slider), typeof(Colina_GameOptionsSlider));
                MakeText("Label" + type, row.transform);
                row.GetComponent<Colina_GameOptionsSlider>().SliderType = type;
            }
            GameObject keyBinding = MakeRow("KeyBindingButton", options.SCControls, typeof(Image), typeof(Button));
            MakeText("KeyBindingLabel", keyBinding.transform, "Key binding");
            // The key-binding row is on the Controls page and opens the binding screen; the
            // ControlMapper's ScreenClosed event below calls the matching close.
            keyBinding.GetComponent<Button>().onClick.AddListener(options.OpenKeyBinding);

            // These lookups find rows the loops above just made, so the enums must contain
            // ScreenResolution, SubtitleLanguage and TextureResolution for them to succeed.
            options.ResolutionSelectedButton = Find("OptionScreenResolution").GetComponent<Colina_GameOptionsButton>();
            options.ResolutionText = Find("ValueScreenResolution").GetComponent<Text>();
            options.LanguageText = Find("ValueSubtitleLanguage").GetComponent<Text>();
            options.TextureResOption = Find("OptionTextureResolution");

            options.ResolutionAux = Make("ResolutionPicker", menu.transform);
            // The one ResolutionList object serves as both the list root and the content
            // RectTransform.
            GameObject resolutionList = Make("ResolutionList", options.ResolutionAux.transform, typeof(RectTransform));
            options.ResolutionAuxRoot = resolutionList.transform;
            options.ResolutionContent = resolutionList.GetComponent<RectTransform>();
            options.ResolutionAux.SetActive(false);
            options.ResolutionBtn = MakePickerButton("ResolutionButton", prefabs, typeof(Colina_GameOptionsResButton));
            // Child 0 of the picker button is the label text MakePickerButton created, so that
            // child order must not change.
            options.ResolutionBtn.GetComponent<Colina_GameOptionsResButton>().Label = options.ResolutionBtn.transform.GetChild(0).GetComponent<Text>();

            options.LanguageAux = Make("LanguagePicker", menu.transform);
            options.LanguageAuxRoot = Make("LanguageList", options.LanguageAux.transform, typeof(RectTransform)).transform;
            options.LanguageAux.SetActive(false);
            options.LanguageBtn = MakePickerButton("LanguageButton", prefabs, typeof(Colina_GameOptionsLanButton));
            options.LanguageBtn.GetComponent<Colina_GameOptionsLanButton>().Label = options.LanguageBtn.transform.GetChild(0).GetComponent<Text>();

            options.ScrollBar = Make("OptionsScrollbar", menu.transform, typeof(Scrollbar)).GetComponent<Scrollbar>();
            options.BrightnessRef = Make("BrightnessReference", menu.transform, typeof(RawImage)).GetComponent<RawImage>();
            options.XboxController = Make("XboxControllerHint", menu.transform, typeof(Image));
            options.KeyboardController = Make("KeyboardControllerHint", menu.transform, typeof(Image));
            options.XboxController.SetActive(false);

            options.RewiredMaper = Make("ControlMapper", null, typeof(ControlMapper)).GetComponent<ControlMapper>();
            options.RewiredMaper.ScreenClosed.AddListener(options.CloseKeyBinding);
            // The language data is a fresh, empty ScriptableObject instance.
            options.RewLanguageData = ScriptableObject.CreateInstance<LanguageData>();
        }

        private static Transform MakeTitle(string page, Transform menu)
        {
            Text title = MakeText("Title" + page, menu);
            // Each page title has a highlight child that starts hidden.
            Make(page + "TitleHighlight", title.transform, typeof(Image)).SetActive(false);
            return title.transform;
        }

        private static ScrollRect MakePage(string name, Transform menu)
        {
            GameObject page = Make(name, menu, typeof(ScrollRect));
            // Each page has an 800 by 240 viewport with its own content child, and every page
            // starts inactive.
            page.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 240);
            var content = Make(name + "Content", page.transform, typeof(RectTransform)).GetComponent<RectTransform>();
            page.GetComponent<ScrollRect>().content = content;
            page.SetActive(false);
            return page.GetComponent<ScrollRect>();
        }

        private static GameObject MakeRow(string name, ScrollRect page, params Type[] components)
        {
            Transform content = page.content;
            GameObject row = Make(name, content, components);
            var rect = row.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(800, 60);
            // A vertical list with its pivot at the top: 26 px of padding above and below, 60 px rows.
            rect.localPosition = new Vector3(0, -(26 + 30 + 60 * (content.childCount - 1)), 0);
            // Content height is both paddings plus all rows: one row gives 52 + 60 = 112, two give
            // 172, so the scroll range grows with each row.
            page.content.sizeDelta = new Vector2(800, 52 + 60 * content.childCount);
            return row;
        }

        private static GameObject MakePickerButton(string name, Transform prefabs, Type component)
        {
            // Picker buttons are 300 by 52 templates under the inactive Prefabs, each with its
            // label as the first child.
            GameObject button = Make(name, prefabs, typeof(Image), typeof(Button), component);
            MakeText(name + "Label", button.transform);
            button.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 52);
            return button;
        }

        private static void BuildTimeline()
        {
            Director = Make("Timeline", null, typeof(PlayableDirector)).GetComponent<PlayableDirector>();
            // The track is a standalone instance, made once per build and reused by every timeline
            // command.
            Track = ScriptableObject.CreateInstance<CinemachineTrack>();
            Make("MainCamera", null, typeof(CinemachineBrain));
            foreach (string cam in new[] { "CamA", "CamB", "CamC" })
            {
                // CamA, CamB and CamC are the names the timeline command can resolve to cameras.
                Make(cam, null, typeof(CinemachineVirtualCameraBase));
            }
        }
    }

    /// <summary>
    /// The main menu's part in opening the options: it gets the options menu's exit call.
    /// </summary>
    public class MainMenu : MonoBehaviour
    {
        /// <summary>
        /// Counts how many times the options menu has closed back to the main menu; as a public int
        /// it shows in the listing from show MainMenu.
        /// </summary>
        public int Returns;

        /// <summary>
        /// Program's options command passes this method's name as a string, so renaming it needs
        /// the same change there.
        /// </summary>
        void OnOptionsClosed()
        {
            Returns++;
            Debug.Log("Main menu: the options menu is closed");
        }
    }
}
