/*
 * Runs an in-game options menu on a Unity canvas with four pages (general, video, graphics,
 * controls), switched with Rewired input, whose buttons and sliders read and write settings on the
 * current profile config of Colina_ProfileManager. Option buttons pass an enum to
 * ChangeOptionFromButton or GetOptionButtonValue, which dispatch to paired discover/Forward
 * helpers that return localized labels from Colina_SystemManager's LanguageDefinition.
 * ShowTheOptions fades the canvas in and stores a callback object and method name; HideTheOptions
 * applies the profile when something changed, invokes that callback and fades out. Shared state
 * includes the current page, the changesMade flag, the scroll rect used for auto-scrolling and
 * m_isKeyBinding, which blocks page switching while the Rewired ControlMapper is open. Start must
 * run before ShowTheOptions, because Start fills the resolution list that ShowTheOptions reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Colina.System;
using Rewired;
using Rewired.UI.ControlMapper;


namespace Colina.Menu
{
    /// <summary>
    /// MonoBehaviour that expects a CanvasGroup, a Canvas and a CanvasScaler on its own GameObject.
    /// Start fetches all three, and the fade and show/hide logic depend on them.
    /// </summary>
    public class Colina_GameOptions: MonoBehaviour
    {
        /// <summary>
        /// Static handle set by the first instance to reach Awake. Later instances destroy their
        /// own GameObject, so only one menu stays reachable through this field.
        /// </summary>
        public static Colina_GameOptions Instance;

        /// <summary>
        /// Title headers for the four pages. Only each title's first child is toggled, so page
        /// visibility depends on that child order in the hierarchy.
        /// </summary>
        [Header("Titles")]
        public Transform General;
        public Transform Video;
        public Transform Graphics;
        public Transform Controls;

        /// <summary>
        /// Scrollable page bodies. Their order General, Video, Graphics, Controls matches
        /// currentPage values 0 to 3 in openPageByNumber.
        /// </summary>
        [Header("Pages")]
        public ScrollRect SCGeneral;
        public ScrollRect SCVideo;
        public ScrollRect SCGraphics;
        public ScrollRect SCControls;

        /// <summary>
        /// Resolution popup and its list. ResolutionAuxRoot receives one instantiated ResolutionBtn
        /// per detected resolution, ResolutionText shows the chosen entry, and TextureResOption is
        /// shown only in the A_Menu scene.
        /// </summary>
        [Header("Resolution")]
        public GameObject ResolutionAux;
        public Transform ResolutionAuxRoot;
        public RectTransform ResolutionContent;
        public GameObject ResolutionBtn;
        public Colina_GameOptionsButton ResolutionSelectedButton;
        public GameObject TextureResOption;
        public Text ResolutionText;

        /// <summary>
        /// Language popup. LanguageAuxRoot receives one LanguageBtn per value of
        /// Colina_SystemManager.Language, and LanguageText shows the current subtitle language.
        /// </summary>
        [Header("Language")]
        public GameObject LanguageAux;
        public Transform LanguageAuxRoot;
        public GameObject LanguageBtn;
        public Text LanguageText;

        /// <summary>
        /// One scrollbar shared by every page. Each GoTo method reassigns it as the vertical
        /// scrollbar of the page being shown.
        /// </summary>
        [Header("Scroll")]
        public Scrollbar ScrollBar;

        /// <summary>
        /// Reference image whose alpha follows the brightness setting while the brightness slider
        /// is selected.
        /// </summary>
        [Header("Brightness Reference")]
        public RawImage BrightnessRef;

        /// <summary>
        /// Two input hint objects. Update keeps exactly one of them active, based on the input
        /// state reported by Colina_SystemManager.
        /// </summary>
        [Header("Controller Options")]
        public GameObject XboxController;
        public GameObject KeyboardController;

        /// <summary>
        /// Rewired ControlMapper opened for key binding, plus the language data it is given before
        /// it opens.
        /// </summary>
        [Header("Rewired Maper")]
        public ControlMapper RewiredMaper;
        public LanguageData RewLanguageData;

        /// <summary>
        /// Identifies the toggle or cycle option a button stands for. ChangeOptionFromButton and
        /// GetOptionButtonValue each have one case per value, so a new value needs a case in both.
        /// </summary>
        public enum OptionButtonType
        {
            VoiceLanguage,
            SubtitleLanguage,
            ShowSubtitle,
            ScreenResolution,
            AmbientOcclusion,
            Motionblur,
            Shadows,
            ChromaticAberration,
            Depthoffield,
            NoiseAndGrain,
            TextureResolution,
            ShadowResolution,
            Antialiasing,
            Reflections,
            SubtitleSize,
            InvertCameraX,
            InvertCameraY,
            VSync,
            VolumetricLight,
            HDR,
            Bloom,
            Fullscreen
        }

        /// <summary>
        /// Identifies the slider setting being read or written. Each value maps to one float field
        /// on the profile config.
        /// </summary>
        public enum OptionSliderType
        {
            DialogueVolume,
            MusicVolume,
            Brightness,
            VerticalCameraSens,
            HorizontalCameraSens,
            SFXVolume
        }

        /// <summary>
        /// Rewired player 0. Its UI-CANCEL, UI-PREV and UI-NEXT actions drive closing and paging in
        /// Update.
        /// </summary>
        private Rewired.Player rw_Player;
        /// <summary>
        /// The menu's CanvasGroup. Update accepts input only while its alpha is exactly 1, which is
        /// the case only after a fade-in completes.
        /// </summary>
        private CanvasGroup OptionsCanvas;
        /// <summary>
        /// Object and method name given to ShowTheOptions. HideTheOptions calls
        /// MonoBehaviour.Invoke on them, so the name must match a method on that object.
        /// </summary>
        private MonoBehaviour exitOBJ;
        private string exitEvent;
        private Canvas cv;
        private CanvasScaler cvsc;
        /// <summary>
        /// Index of the visible page, from 0 to 3. PageForward and PageBackwards wrap it around.
        /// </summary>
        private int currentPage = 0;
        /// <summary>
        /// Set by any button or slider change and cleared on each ShowTheOptions. It decides
        /// whether HideTheOptions applies the profile settings.
        /// </summary>
        private bool changesMade = false;
        /// <summary>
        /// Factor on Time.deltaTime that sets the lerp weight for auto-scrolling. At 60 fps it
        /// gives about 0.17 per frame.
        /// </summary>
        private float scrollSpeed = 10f;
        /// <summary>
        /// The scroll rect and viewport RectTransform of the visible page, set by the GoTo methods
        /// and read by updateAutoScroll.
        /// </summary>
        private ScrollRect m_ScrollRect;
        private RectTransform m_RectTransform;
        private RectTransform m_ContentRectTransform;
        private RectTransform _selectedRectTr;
        /// <summary>
        /// Last button reported through SetSelectedItem. Auto-scroll keeps this object inside the
        /// viewport.
        /// </summary>
        private GameObject _selectedGO;
        /// <summary>
        /// Input state from the previous frame. Update compares against it so the controller hints
        /// change only when the state changes.
        /// </summary>
        private Colina_SystemManager.InputState _lastState;
        /// <summary>
        /// True while the Rewired mapper is open. Update skips menu input and every GoTo and Page
        /// method returns early while it is set.
        /// </summary>
        private bool m_isKeyBinding;

        //Resolution
        private Resolution[] resolutions;
        /// <summary>
        /// Index into resolutions of the entry the profile uses. ShowTheOptions,
        /// discoverResolutionIndex and ChangeResolution set it, and it starts at 0.
        /// </summary>
        private int currentResolutionIndex;

        /// <summary>
        /// Keeps the first instance. A later duplicate destroys its GameObject and returns at once,
        /// so Instance is never replaced.
        /// </summary>
        void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
        }

        /// <summary>
        /// Caches components, hides the canvas and builds the resolution and language popup lists
        /// once.
        /// </summary>
        void Start()
        {
            // Player 0 is the only Rewired player this menu listens to.
            rw_Player = ReInput.players.GetPlayer(0);
            _lastState = Colina_SystemManager.InputState.MouseKeyboard;
            OptionsCanvas = gameObject.GetComponent<CanvasGroup>();
            cv = gameObject.GetComponent<Canvas>();
            cvsc = gameObject.GetComponent<CanvasScaler>();

            // The canvas starts disabled, and ShowTheOptions enables it together with its scaler.
            cv.enabled = false;
            cvsc.enabled = false;

            // Snapshot of the display modes Unity reports at startup. Later lookups and button
            // indices all refer to this array.
            resolutions = Screen.resolutions;

            // Buttons are generated only when the root has no children, so entries already placed
            // under it in the scene stop generation.
            if(ResolutionAuxRoot.childCount < 1)
            {
                //We +1 because there is a div at the top and bottom auto created in unity
                //each div is 26 pixels in height.
                var setH = (resolutions.Length + 1)*52;
                // The list height grows with the number of modes. For example, 5 resolutions give
                // (5 + 1) * 52 = 312 pixels.
                ResolutionContent.sizeDelta = new Vector2(ResolutionContent.sizeDelta.x, setH);

                // Each button stores its array index in ResIndex, the value ChangeResolution
                // expects, and a label such as 1920x1080 60hz.
                for (int i = 0; i < resolutions.Length; i++)
                {
                    GameObject newSelectBtn = Instantiate(ResolutionBtn, ResolutionAuxRoot);
                    var btn = newSelectBtn.GetComponent<Colina_GameOptionsResButton>();
                    btn.Resolution = resolutions[i].width + "x" + resolutions[i].height + " " + resolutions[i].refreshRate + "hz";
                    btn.ResIndex = i;
                    btn.SetText();
                }
            }

            // Language buttons are built once, in the enum's declaration order, and only when the
            // root is empty.
            if (LanguageAuxRoot.childCount < 1)
            {
                var langEnum = global::System.Enum.GetValues(typeof(Colina_SystemManager.Language));
                foreach (Colina_SystemManager.Language type in langEnum)
                {
                    global::System.Console.WriteLine(type);
                    GameObject newSelectBtn = Instantiate(LanguageBtn, LanguageAuxRoot);
                    var btn = newSelectBtn.GetComponent<Colina_GameOptionsLanButton>();
                    // Labels are resolved once here, in whatever text language is active at Start.
                    // A language that discoveSubtitleLanguage does not handle gets an empty label.
                    btn.LangText = discoveSubtitleLanguage(type);
                    btn.Lang = type;
                    btn.SetText();
                }
            }
        }

        /// <summary>
        /// Handles menu input while the menu is fully visible, and every frame keeps the controller
        /// hints in step with the active input device.
        /// </summary>
        void Update()
        {
            if(OptionsCanvas.alpha == 1)
            {
                // Cancel, paging and auto-scroll are ignored while key binding runs or either
                // popup is open. In that case the popup or the mapper handles input.
                if(!m_isKeyBinding && !ResolutionAux.activeSelf && !LanguageAux.activeSelf)
                {
                    if (rw_Player.GetButtonDown("UI-CANCEL"))
                    {
                        HideTheOptions();
                    }
                    if (rw_Player.GetButtonDown("UI-PREV") || rw_Player.GetButtonDown("UI-PREV-SECONDARYN"))
                    {
                        PageBackwards();
                    }
                    if (rw_Player.GetButtonDown("UI-NEXT") || rw_Player.GetButtonDown("UI-NEXT-SECONDARYN"))
                    {
                        PageForward();
                    }

                    //Update for autoscroll
                    updateAutoScroll();
                }   
            }

            // This check runs even when the menu is hidden, so the hint objects are already
            // correct when it opens.
            if (Colina_SystemManager.Instance.GetInputState() != _lastState)
            {
                _lastState = Colina_SystemManager.Instance.GetInputState();
                // With a joystick the controller hint is shown. Every other input state falls to
                // the keyboard branch.
                if (_lastState == Colina_SystemManager.InputState.Joystick)
                {
                    KeyboardController.SetActive(false);
                    XboxController.SetActive(true);

                    //If we change controll type while we are doing keybinding we revert
                    if(RewiredMaper.isOpen && m_isKeyBinding)
                    {
                        // The flag has to be cleared before GoToControls, because GoToControls
                        // returns early while m_isKeyBinding is true.
                        m_isKeyBinding = false;
                        GoToControls();
                        RewiredMaper.Close(false);
                    }
                }
                else
                {
                    KeyboardController.SetActive(true);
                    XboxController.SetActive(false);
                }
            }
        }

        /// <summary>
        /// This will start the options menu deactivating all pages and only showing the Titles
        /// </summary>
        public void ShowTheOptions(MonoBehaviour g, string m)
        {
            // we update the resolution object in case the language has changed
            var setResAm = resolutions.Length;

            // Finds the detected mode equal to the profile's saved width, height and refresh rate.
            // With no match, currentResolutionIndex and the label keep their previous values.
            if (setResAm > 0)
            {
                for (int i = 0; i < setResAm; i++)
                {
                    // We display the resolution from config not detected ones
                    if (Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionWidth == resolutions[i].width &&
                        Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionHeight == resolutions[i].height &&
                        Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionRefreshRate == resolutions[i].refreshRate)
                    {
                        // The first matching index wins, and the label uses the same WxH Rhz
                        // format as the popup buttons.
                        currentResolutionIndex = i;
                        ResolutionText.text = resolutions[currentResolutionIndex].width 
                            + "x" 
                            + resolutions[currentResolutionIndex].height 
                            + " " 
                            + resolutions[currentResolutionIndex].refreshRate 
                            + "hz";

                        break;
                    }
                }
            }

            //We don't show the resolution button on start
            ResolutionAux.SetActive(false);
            //We reset the changes i case the player went into options but did not edited them
            changesMade = false;
            // Stored for HideTheOptions, which invokes method m on object g when the menu closes.
            exitOBJ = g;
            exitEvent = m;

            //Update language from config
            LanguageAux.SetActive(false);
            // Texts are renamed each time the menu opens, so the pages reflect the language set
            // elsewhere since the last visit.
            RenameTextsByLanguage();

            // The subtitle language label comes from the profile, not from the language buttons,
            // which keep their Start-time labels.
            LanguageText.text = discoveSubtitleLanguage(Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleLanguage);

            // The canvas and scaler must be on before the fade starts, or the fade would run on an
            // invisible canvas.
            cv.enabled = true;
            cvsc.enabled = true;
            // The fade to alpha 1 takes 0.5 seconds. Update ignores input until it finishes,
            // because it waits for alpha 1.
            StartCoroutine(FadeObject(0f, 1f, 0.5f, OptionsCanvas));
            // Passing false avoids a second selection coroutine here; selectFirstButtonOnShow
            // selects the first General button after the fade.
            GoToGeneral(false);
            currentPage = 0;

            // Selection waits 0.55 seconds and then another 0.11 seconds in
            // selectFirstElementDelay, so a button is selected about 0.66 seconds after opening.
            StartCoroutine(selectFirstButtonOnShow());
        }

        /// <summary>
        /// We exit all the options menu
        /// </summary>
        public void HideTheOptions()
        {
            // Hides all pages at once, then decides how long the caller's callback waits.
            float delayWhenCalling = 0;
            DisableAllPages();
            // Settings are applied only if something changed since ShowTheOptions. The callback is
            // then delayed 1.5 seconds, otherwise it is called with no delay.
            if (changesMade)
            {
                Colina_SystemManager.Instance.ApplyProfileSettings();
                delayWhenCalling = 1.5f;
            }
            else
            {
                delayWhenCalling = 0f;
            }

            // With no callback object the menu still fades out, and nothing is notified.
            if(exitOBJ != null)
            {
                exitOBJ.Invoke(exitEvent, delayWhenCalling);
            }

            // Fades out over 0.2 seconds. The true flag makes FadeObject disable the canvas and
            // scaler once alpha reaches 0.
            StartCoroutine(FadeObject(1f, 0f, 0.2f, OptionsCanvas, true));
        }

        /// <summary>
        /// Opposite of DisableAllPages. It activates every title's first child and every page body
        /// at once and resets the shared scrollbar to 0.
        /// </summary>
        public void EnableAllPages()
        {
            ScrollBar.value = 0;

            General.GetChild(0).gameObject.SetActive(true);
            Video.GetChild(0).gameObject.SetActive(true);
            Graphics.GetChild(0).gameObject.SetActive(true);
            Controls.GetChild(0).gameObject.SetActive(true);

            SCGeneral.gameObject.SetActive(true);
            SCVideo.gameObject.SetActive(true);
            SCGraphics.gameObject.SetActive(true);
            SCControls.gameObject.SetActive(true);
        }

        /// <summary>
        /// We disable all text container and areas on the screen
        /// </summary>
        void DisableAllPages()
        {
            // Every page and title child is hidden. The GoTo methods call this first and then turn
            // on exactly one page.
            ScrollBar.value = 0;

            General.GetChild(0).gameObject.SetActive(false);
            Video.GetChild(0).gameObject.SetActive(false);
            Graphics.GetChild(0).gameObject.SetActive(false);
            Controls.GetChild(0).gameObject.SetActive(false);

            SCGeneral.gameObject.SetActive(false);
            SCVideo.gameObject.SetActive(false);
            SCGraphics.gameObject.SetActive(false);
            SCControls.gameObject.SetActive(false);
        }

        /// <summary>
        /// We delay the call of selecting the first button on showing all the menus to allow
        /// the fade animation to play.
        /// </summary>
        IEnumerator selectFirstButtonOnShow()
        {
            // 0.55 seconds is just past the 0.5-second fade started by ShowTheOptions.
            yield return new WaitForSeconds(0.55f);

            StartCoroutine(selectFirstElementDelay(SCGeneral.gameObject));
        }

        /// <summary>
        /// Pressing the next page input will call this function
        /// It will go one in the order of pages
        /// </summary>
        void PageForward()
        {
            // Next page in the order General, Video, Graphics, Controls, wrapping from 3 back to
            // 0.
            if(m_isKeyBinding) { return; }

            // For example, currentPage 3 becomes 0 and currentPage 1 becomes 2.
            if (currentPage < 3)
            {
                currentPage++;
            }
            else
            {
                currentPage = 0;
            }

            openPageByNumber();
        }

        /// <summary>
        /// Pressing the previous page input will call this function
        /// It will go one in the order of pages
        /// </summary>
        void PageBackwards()
        {
            // Previous page, wrapping from 0 to 3.
            if (m_isKeyBinding) { return; }

            if (currentPage > 0)
            {
                currentPage--;
            }
            else
            {
                currentPage = 3;
            }

            openPageByNumber();
        }

        /// <summary>
        /// Find page by number and activate it
        /// </summary>
        void openPageByNumber()
        {
            // Closes the resolution popup, then shows the page for currentPage. A value outside 0
            // to 3 only closes the popup.
            ResolutionAux.SetActive(false);
            if (currentPage == 0)
            {
                GoToGeneral();
            }
            if (currentPage == 1)
            {
                GoToVideo();
            }
            if (currentPage == 2)
            {
                GoToGraphics();
            }
            if (currentPage == 3)
            {
                GoToControls();
            }
        }

        /// <summary>
        /// With this method we can delay the process of selecting a button to allow the other process
        /// to be finished without error
        /// </summary>
        IEnumerator selectFirstElementDelay(GameObject go)
        {
            // The 0.11-second delay lets the newly activated page settle before EventSystem
            // selection changes.
            yield return new WaitForSeconds(0.11f);

            selectFirstButton(go);
        }

        /// <summary>
        /// WIll select the first button in the state list it passes
        /// </summary>
        /// <param name="rootGO"> The aim state to select the button on</param>
        void selectFirstButton(GameObject rootGO)
        {
            // Inactive buttons count as well (the true argument), and the first one in hierarchy
            // order is chosen. rootGO must contain at least one Button, or indexing components[0]
            // throws.
            var components = rootGO.GetComponentsInChildren<Button>(true);
            // Clearing the selection first makes the EventSystem treat the next selection as new,
            // even if the same button was already selected.
            Button firstButt = components[0];

            //we reset the event system to ensure we clearly see any selected button
            //after all changes have bend made.
            EventSystem.current.SetSelectedGameObject(null);
            //Now we set the first object selected
            EventSystem.current.SetSelectedGameObject(firstButt.gameObject);
        }

        /// <summary>
        /// On selecting general option categorie
        /// </summary>
        public void GoToGeneral(bool selectButton = true)
        {
            // Shows only the General page and points scrolling at it. With selectButton false, no
            // first button is selected.
            if(m_isKeyBinding){ return; }

            ResolutionAux.SetActive(false);
            DisableAllPages();
            General.GetChild(0).gameObject.SetActive(true);
            SCGeneral.gameObject.SetActive(true);

            //Reset the scrolling to the top of the list when change panels
            SCGeneral.verticalScrollbar = ScrollBar;
            // m_ScrollRect and m_RectTransform tell updateAutoScroll which viewport to move from
            // now on.
            ScrollBar.value = 1;
            m_ScrollRect = SCGeneral;
            m_RectTransform = SCGeneral.GetComponent<RectTransform>();

            
            // ShowTheOptions passes false because it runs its own longer selection delay.
            if (selectButton)
            {
                StartCoroutine(selectFirstElementDelay(SCGeneral.gameObject));
            }
        }

        /// <summary>
        /// On selecting video option categorie
        /// </summary>
        public void GoToVideo()
        {
            // Shows only the Video page, makes it the auto-scroll target and selects its first
            // button after a delay.
            if (m_isKeyBinding) { return; }

            ResolutionAux.SetActive(false);
            DisableAllPages();
            Video.GetChild(0).gameObject.SetActive(true);
            SCVideo.gameObject.SetActive(true);

            //Reset the scrolling to the top of the list when change panels
            SCVideo.verticalScrollbar = ScrollBar;
            ScrollBar.value = 1;
            // Switching pages retargets auto-scroll. _selectedGO is not cleared here, so the
            // previous selection stays until a button on this page calls SetSelectedItem.
            m_ScrollRect = SCVideo;
            m_RectTransform = SCVideo.GetComponent<RectTransform>();
            StartCoroutine(selectFirstElementDelay(SCVideo.gameObject));
        }

        /// <summary>
        /// On selecting graphics option categorie
        /// </summary>
        public void GoToGraphics()
        {
            // Shows only the Graphics page and makes it the auto-scroll target.
            if (m_isKeyBinding) { return; }

            ResolutionAux.SetActive(false);
            DisableAllPages();
            Graphics.GetChild(0).gameObject.SetActive(true);
            SCGraphics.gameObject.SetActive(true);

            //Reset the scrolling to the top of the list when change panels
            SCGraphics.verticalScrollbar = ScrollBar;
            ScrollBar.value = 1;
            m_ScrollRect = SCGraphics;
            m_RectTransform = SCGraphics.GetComponent<RectTransform>();
            StartCoroutine(selectFirstElementDelay(SCGraphics.gameObject));

            // The texture resolution option is shown only when the current scene is A_Menu and is
            // hidden in every other scene.
            if (Colina_SystemStates.Instance.CurrentScene != Colina_SystemStates.Scenes.A_Menu)
            {
                TextureResOption.SetActive(false);
            }
            else
            {
                TextureResOption.SetActive(true);
            }
        }

        /// <summary>
        /// On selecting controls option categorie
        /// </summary>
        public void GoToControls()
        {
            // Shows only the Controls page. exitKeyBindingDelayed also calls this after key
            // binding closes, once the flag is cleared.
            if (m_isKeyBinding) { return; }

            ResolutionAux.SetActive(false);
            DisableAllPages();
            Controls.GetChild(0).gameObject.SetActive(true);
            SCControls.gameObject.SetActive(true);

            //Reset the scrolling to the top of the list when change panels
            SCControls.verticalScrollbar = ScrollBar;
            ScrollBar.value = 1;
            m_ScrollRect = SCControls;
            m_RectTransform = SCControls.GetComponent<RectTransform>();
            StartCoroutine(selectFirstElementDelay(SCControls.gameObject));
        }

        /// <summary>
        /// Each Button selected need to select them self so the scrolling and UI can update
        /// for the currently selected button.
        /// </summary>
        public void SetSelectedItem(GameObject go)
        {
            // Only stores the object. updateAutoScroll picks it up on the next frame the menu is
            // fully visible.
            _selectedGO = go;
        }

        /// <summary>
        /// This will update the scrolling on pages with multiple button to scroll on the UI auto-matically
        /// </summary>
        void updateAutoScroll()
        {
            // If there is no selected gameobject no need to periodically check for position
            if (_selectedGO == null) { return; }

            // Get the selectedGO on which the scrolbact check to focus
            m_ContentRectTransform = m_ScrollRect.content;
            // Content and selected transforms are looked up every frame, because the page or
            // selection may have changed.
            _selectedRectTr = _selectedGO.GetComponent<RectTransform>();

            // Calculate the scroll panel position with highlighted button
            Vector3 pos = m_RectTransform.localPosition - _selectedRectTr.localPosition;

            // The content position after centered the selected gameObject
            float h2 = m_ContentRectTransform.rect.height - m_RectTransform.rect.height;
            // S is the selected item's offset in content pixels. With content 1000 and viewport
            // 400, h2 = 600, and a normalized y of 0.5 gives lastS = 300. A 50-pixel item gives
            // upSLimit 650 and lowerSLimit 350.
            float S = m_ContentRectTransform.rect.height - pos.y;

            // Get the current content position in pixel
            float lastS = m_ScrollRect.normalizedPosition.y * h2;

            // calculate the up bound limit pixel
            float upSLimit = (lastS - _selectedRectTr.rect.height) + m_RectTransform.rect.height;
            // calculate the lower bound limit pixel
            float lowerSLimit = (lastS + _selectedRectTr.rect.height);

            // Continuing the example, S = 700 exceeds 650 by 50, so the target is 350 / 600 ≈
            // 0.583, and the lerp moves part of the way there each frame. When S is between the
            // limits, nothing moves.
            if (S > upSLimit)
            {
                // Time to change content position
                float diff = S - upSLimit;

                // change the contents position
                float x = lastS + diff;

                // calculate the new normalized position
                float newNormalizedPos = x / h2;

                // Scroll smoothly
                m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, new Vector2(0, newNormalizedPos), scrollSpeed * Time.deltaTime);

            }
            else if (S < lowerSLimit)
            {
                // Time to change content position
                float diff = S - lowerSLimit;

                // change the contents position
                float x = (lastS + diff);

                // calculate the new normalized position
                float newNormalizedPos = x / h2;

                // Scroll smoothly
                m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, new Vector2(0, newNormalizedPos), scrollSpeed * Time.deltaTime);
            }
        }

        ///////////////////////////
        /// Options Manipulation ///
        ///////////////////////////
        /*
            Here the main button call function on user input. Those function will called the internal logic.
            for operation and storing the values in the current profile so the Colina_SystemManager can apply them.
        */

        /// <summary>
        /// Make the changes on the value of the toggle parsed from the enum list.
        /// </summary>
        public string ChangeOptionFromButton(OptionButtonType t)
        {
            // Any button press marks changes, including presses that only open the language or
            // resolution popup.
            changesMade = true;
            string retVal = string.Empty;
            switch (t)
            {
                case OptionButtonType.Reflections:
                    retVal = REFForward();
                    break;
                case OptionButtonType.VoiceLanguage:
                    retVal = VoiceLanguageForward();
                    break;
                case OptionButtonType.SubtitleLanguage:
                    // Opening the popup leaves retVal empty. The label is set later by
                    // SetSubtitleLanguage when a language is picked.
                    OpenLanguageAux();
                    break;
                case OptionButtonType.SubtitleSize:
                    retVal = SubtitleSizeForward();
                    break;
                case OptionButtonType.ShowSubtitle:
                    retVal = ShowSubtitleForward();
                    break;
                case OptionButtonType.ScreenResolution:
                    // Same as the language case: the popup opens and ChangeResolution later
                    // updates ResolutionText.
                    retVal = string.Empty;
                    OpenResolutionAux();
                    break;
                case OptionButtonType.AmbientOcclusion:
                    retVal = AOForward();
                    break;
                case OptionButtonType.Motionblur:
                    retVal = MOForward();
                    break;
                case OptionButtonType.Shadows:
                    retVal = SHForward();
                    break;
                case OptionButtonType.ChromaticAberration:
                    retVal = CHForward();
                    break;
                case OptionButtonType.Depthoffield:
                    retVal = DPForward();
                    break;
                case OptionButtonType.NoiseAndGrain:
                    retVal = NGForward();
                    break;
                case OptionButtonType.TextureResolution:
                    retVal = TXRForward();
                    break;
                case OptionButtonType.ShadowResolution:
                    retVal = SHRForward();
                    break;
                case OptionButtonType.Antialiasing:
                    retVal = AARForward();
                    break;
                case OptionButtonType.InvertCameraX:
                    retVal = InvertCameraXForward();
                    break;
                case OptionButtonType.InvertCameraY:
                    retVal = InvertCameraYForward();
                    break;
                case OptionButtonType.VSync:
                    retVal = VSyncForward();
                    break;
                case OptionButtonType.VolumetricLight:
                    retVal = VolumetricLightForward();
                    break;
                case OptionButtonType.HDR:
                    retVal = HDRForward();
                    break;
                case OptionButtonType.Bloom:
                    retVal = BloomForward();
                    break;
                case OptionButtonType.Fullscreen:
                    retVal = changeFullscreen();
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// We get the ON/OFF string to update any Options looking at the enum passed
        /// </summary>
        public string GetOptionButtonValue(OptionButtonType t)
        {
            // Returns the label for the option's current profile value. An enum value without a
            // case returns an empty string.
            string retVal = string.Empty;
            switch (t)
            {
                case OptionButtonType.Reflections:
                    retVal = discoverREF();
                    break;
                case OptionButtonType.VoiceLanguage:
                    retVal = discoverVoiceLanguage();
                    break;
                case OptionButtonType.SubtitleLanguage:
                    retVal = discoveSubtitleLanguage(Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleLanguage);
                    break;
                case OptionButtonType.SubtitleSize:
                    retVal = discoveSubtitleSize();
                    break;
                case OptionButtonType.ShowSubtitle:
                    retVal = discoverShowSubtitle();
                    break;
                case OptionButtonType.ScreenResolution:
                    // This case is not read-only. discoverResolutionIndex also writes the chosen
                    // mode back to the profile and sets ResolutionText.
                    retVal = discoverResolutionIndex();
                    break;
                case OptionButtonType.AmbientOcclusion:
                    retVal = discoverAO();
                    break;
                case OptionButtonType.Motionblur:
                    retVal = discoverMO();
                    break;
                case OptionButtonType.Shadows:
                    retVal = discoverSH();
                    break;
                case OptionButtonType.ChromaticAberration:
                    retVal = discoverCH();
                    break;
                case OptionButtonType.Depthoffield:
                    retVal = discoverDP();
                    break;
                case OptionButtonType.NoiseAndGrain:
                    retVal = discoverNG();
                    break;
                case OptionButtonType.TextureResolution:
                    retVal = discoverTXR();
                    break;
                case OptionButtonType.ShadowResolution:
                    retVal = discoverSHR();
                    break;
                case OptionButtonType.Antialiasing:
                    retVal = discoverAA();
                    break;
                case OptionButtonType.InvertCameraX:
                    retVal = discoverInvertCameraX();
                    break;
                case OptionButtonType.InvertCameraY:
                    retVal = discoverInvertCameraY();
                    break;
                case OptionButtonType.VSync:
                    retVal = discoverVSync();
                    break;
                case OptionButtonType.VolumetricLight:
                    retVal = discoverVolumetricLight();
                    break;
                case OptionButtonType.HDR:
                    retVal = discoverHDR();
                    break;
                case OptionButtonType.Bloom:
                    retVal = discoverBloom();
                    break;
                case OptionButtonType.Fullscreen:
                    retVal = discoverFullscreen();
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// This function changes the value of the sliders for each settings base on type
        /// </summary>
        public void ChangeOptionFromSlider(OptionSliderType t, float val)
        {
            // Every slider change is stored on the profile and marks changes, so closing the menu
            // applies the settings.
            changesMade = true;
            switch (t)
            {
                case OptionSliderType.Brightness:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.Brightness = val;
                    break;
                case OptionSliderType.DialogueVolume:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.DialogueVolume = val;
                    // Volume sliders also push their value to the Wwise RTPC right away, so the
                    // change is heard before the settings are applied. Brightness and sensitivity
                    // are only stored here.
                    AkSoundEngine.SetRTPCValue("dx_volume", val);
                    break;
                case OptionSliderType.HorizontalCameraSens:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.CameraXSensitivity = val;
                    break;
                case OptionSliderType.MusicVolume:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.MusicVolume = val;
                    AkSoundEngine.SetRTPCValue("mx_volume", val);
                    break;
                case OptionSliderType.SFXVolume:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.SFXVolume = val;
                    AkSoundEngine.SetRTPCValue("sx_volume", val);
                    break;
                case OptionSliderType.VerticalCameraSens:
                    Colina_ProfileManager.Instance.CurrentProfileCfg.CameraYSensitivity = val;
                    break;
            }
        }

        /// <summary>
        /// This function returns the value of the slider value based on the passed enum
        /// </summary>
        public float GetOptionSliderValue(OptionSliderType t)
        {
            // Reads the profile field for the slider type, or 0 for a type without a case.
            float retVal = 0;
            switch (t)
            {
                case OptionSliderType.Brightness:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.Brightness;
                    break;
                case OptionSliderType.DialogueVolume:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.DialogueVolume;
                    break;
                case OptionSliderType.HorizontalCameraSens:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.CameraXSensitivity;
                    break;
                case OptionSliderType.MusicVolume:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.MusicVolume;
                    break;
                case OptionSliderType.SFXVolume:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.SFXVolume;
                    break;
                case OptionSliderType.VerticalCameraSens:
                    retVal = Colina_ProfileManager.Instance.CurrentProfileCfg.CameraYSensitivity;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// While the popup is active, Update ignores cancel and paging. SetSubtitleLanguage closes
        /// it again.
        /// </summary>
        public void OpenLanguageAux()
        {
            LanguageAux.SetActive(true);
        }

        /// <summary>
        /// Returns the voice language text, there is onlye Eglish based voice.
        /// </summary>
        /// <returns>The string to assing in the first panel</returns>
        string discoverVoiceLanguage()
        {
            // The result does not depend on the profile. It always returns the English language
            // label in the current text language.
            string retVal = string.Empty;
            retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageEN;
            return retVal;
        }

        /// <summary>
        /// Each press sets the voice language to EN again, so the option never cycles.
        /// </summary>
        public string VoiceLanguageForward()
        {
            string retVal = string.Empty;
            Colina_ProfileManager.Instance.CurrentProfileCfg.VoiceLanguage = Colina_SystemManager.Language.EN;
            retVal = discoverVoiceLanguage();
            return retVal;
        }

        /// <summary>
        /// finds the current language to display and returns a usable string
        /// </summary>
        string discoveSubtitleLanguage(Colina_SystemManager.Language lang)
        {
            // Maps a language value to its localized name. A value with no matching branch returns
            // an empty string.
            string retVal = string.Empty;
            if (lang == Colina_SystemManager.Language.BR)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageBR;
            }
            if (lang == Colina_SystemManager.Language.EN)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageEN;
            }
            if (lang == Colina_SystemManager.Language.SE)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageSE;
            }
            if (lang == Colina_SystemManager.Language.ES)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageES;
            }
            if (lang == Colina_SystemManager.Language.PL)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguagePL;
            }
            if (lang == Colina_SystemManager.Language.RU)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageRU;
            }
            if (lang == Colina_SystemManager.Language.JP)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageJP;
            }
            if (lang == Colina_SystemManager.Language.KO)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageKO;
            }
            if (lang == Colina_SystemManager.Language.ZHSI)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageZHSI;
            }
            if (lang == Colina_SystemManager.Language.FR)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.LanguageFR;
            }
            return retVal;
        }

        /// <summary>
        /// Finds the current subtitle size and returns a usable string
        /// </summary>
        /// <returns>The subtitle size text</returns>
        string discoveSubtitleSize()
        {
            // Value 0 reads as Small and 1 as Normal. Any other value, including 2, negatives or
            // values above 2, reads as Large.
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize == 0)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Small;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize == 1)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Normal;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Large;
            }

            return retVal;
        }

        /// <summary>
        /// Called with the language picked in the popup. It stores it on the profile, switches the
        /// game's text language, refreshes labels and returns to the General page.
        /// </summary>
        public string SetSubtitleLanguage(Colina_SystemManager.Language lang)
        {
            string retVal = string.Empty;

            // Pages are hidden while the texts are rewritten, and GoToGeneral shows one page again
            // at the end.
            DisableAllPages();
            Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleLanguage = lang;
            Colina_SystemManager.Instance.CurrentTextLanguage = Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleLanguage;
            // The voice language is set to EN whatever subtitle language was picked.
            Colina_SystemManager.Instance.CurrentVoiceLanguage = Colina_SystemManager.Language.EN;
            // RenameTextsByLanguage runs after SetTextLanguage, so any change that call makes to
            // the language definition is what the texts pick up.
            Colina_SystemManager.Instance.SetTextLanguage(Colina_SystemManager.Instance.CurrentTextLanguage);
            RenameTextsByLanguage();

            retVal = discoveSubtitleLanguage(Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleLanguage);
            LanguageText.text = retVal;

            // changesMade is not set here; ChangeOptionFromButton already set it when the popup
            // was opened.
            LanguageAux.SetActive(false);
            GoToGeneral();
            

            return retVal;
        }

        /// <summary>
        /// Cycles 0 → 1 → 2 → 0. A stored value outside 0 to 2 is left as it is and still shows as
        /// Large.
        /// </summary>
        public string SubtitleSizeForward()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize == 0)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize = 1;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize == 1)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize = 2;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize == 2)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.SubtitleSize = 0;
            }
            retVal = discoveSubtitleSize();
            return retVal;
        }

        /// <summary>
        /// Yes/No label for the show-subtitles flag.
        /// </summary>
        string discoverShowSubtitle()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShowSubtitle == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Yes;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.No;
            }

            return retVal;
        }

        /// <summary>
        /// Flips the show-subtitles flag and returns the label for the new value.
        /// </summary>
        public string ShowSubtitleForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShowSubtitle == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShowSubtitle = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShowSubtitle = true;
            }

            retVal = discoverShowSubtitle();

            return retVal;
        }

        /// <summary>
        /// Finds the profile's saved mode among the detected modes and returns its label. With an
        /// empty resolutions array it returns an empty string and changes nothing.
        /// </summary>
        string discoverResolutionIndex()
        {
            string retVal = string.Empty;

            // resolutions comes from Start. Calling this earlier would dereference a null array.
            var resAmm = resolutions.Length;

            if (resAmm > 0)
            {
                for (int i = 0; i < resAmm; i++)
                {
                    // Width, height and refresh rate must all match. The first match sets
                    // currentResolutionIndex.
                    if (Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionWidth == resolutions[i].width &&
                        Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionHeight == resolutions[i].height &&
                        Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionRefreshRate == resolutions[i].refreshRate)
                    {
                        currentResolutionIndex = i;

                        break;
                    }
                }

                // Whether or not a match was found, the profile is overwritten with the entry at
                // currentResolutionIndex, and the label shows it. An unsupported saved resolution
                // therefore snaps to the last index used, which starts at zero.
                Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionWidth = resolutions[currentResolutionIndex].width;
                Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionHeight = resolutions[currentResolutionIndex].height;
                Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionRefreshRate = resolutions[currentResolutionIndex].refreshRate;
                retVal = resolutions[currentResolutionIndex].width
                    + "x"
                    + resolutions[currentResolutionIndex].height
                    + " "
                    + resolutions[currentResolutionIndex].refreshRate
                    + "hz";

                // The label is updated here too, so a caller such as GetOptionButtonValue
                // refreshes the on-screen text as a side effect.
                ResolutionText.text = retVal;
            }

            return retVal;
        }

        /// <summary>
        /// While this popup is active, Update ignores cancel, paging and auto-scroll.
        /// ChangeResolution and every page switch close it.
        /// </summary>
        public void OpenResolutionAux()
        {
            ResolutionAux.SetActive(true);
        }

        /// <summary>
        /// index must be a valid position in resolutions, such as the ResIndex given to each button
        /// in Start.
        /// </summary>
        public string ChangeResolution(int index = 0)
        {
            string retVal = string.Empty;
            ResolutionAux.SetActive(false);
            // The chosen mode is written to the profile before discoverResolutionIndex runs, so
            // the lookup finds it again.
            currentResolutionIndex = index;
            Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionWidth = resolutions[currentResolutionIndex].width;
            Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionHeight = resolutions[currentResolutionIndex].height;
            Colina_ProfileManager.Instance.CurrentProfileCfg.ResolutionRefreshRate = resolutions[currentResolutionIndex].refreshRate;
            // The lookup returns the first entry with equal width, height and refresh rate, so
            // with duplicate modes currentResolutionIndex may end on an earlier index than the one
            // passed.
            retVal = discoverResolutionIndex();
            ResolutionText.text = retVal;
            return retVal;
        }

        /// <summary>
        /// On/Off label for the fullscreen flag.
        /// </summary>
        string discoverFullscreen()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.FullScreen == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips the fullscreen flag on the profile and returns the label for the new value. It is
        /// applied with the other settings when the menu closes.
        /// </summary>
        public string changeFullscreen()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.FullScreen == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.FullScreen = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.FullScreen = true;
            }

            retVal = discoverFullscreen();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the Reflections flag.
        /// </summary>
        string discoverREF()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Reflections == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips Reflections and returns its new label. The other Forward toggles follow the same
        /// flip-then-describe pattern.
        /// </summary>
        public string REFForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Reflections == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Reflections = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Reflections = true;
            }

            retVal = discoverREF();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the AmbientOcclusion flag.
        /// </summary>
        string discoverAO()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.AmbientOcclusion == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips AmbientOcclusion and returns its new label.
        /// </summary>
        public string AOForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.AmbientOcclusion == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.AmbientOcclusion = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.AmbientOcclusion = true;
            }

            retVal = discoverAO();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the MotionBlur flag.
        /// </summary>
        string discoverMO()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.MotionBlur == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips MotionBlur and returns its new label.
        /// </summary>
        public string MOForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.MotionBlur == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.MotionBlur = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.MotionBlur = true;
            }

            retVal = discoverMO();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the Shadows flag.
        /// </summary>
        string discoverSH()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Shadows == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips Shadows and returns its new label.
        /// </summary>
        public string SHForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Shadows == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Shadows = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Shadows = true;
            }

            retVal = discoverSH();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the ChromaticAberration flag.
        /// </summary>
        string discoverCH()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.ChromaticAberration == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips ChromaticAberration and returns its new label.
        /// </summary>
        public string CHForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.ChromaticAberration == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ChromaticAberration = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ChromaticAberration = true;
            }

            retVal = discoverCH();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the DepthOfField flag.
        /// </summary>
        string discoverDP()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.DepthOfField == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips DepthOfField and returns its new label.
        /// </summary>
        public string DPForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.DepthOfField == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.DepthOfField = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.DepthOfField = true;
            }

            retVal = discoverDP();

            return retVal;
        }

        /// <summary>
        /// On/Off label for the NoiseAndGrain flag.
        /// </summary>
        string discoverNG()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.NoiseAndGrain == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips NoiseAndGrain and returns its new label.
        /// </summary>
        public string NGForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.NoiseAndGrain == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.NoiseAndGrain = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.NoiseAndGrain = true;
            }

            retVal = discoverNG();

            return retVal;
        }

        /// <summary>
        /// TextureQuality 0 reads as High, 1 as Medium and 2 as Low, so a larger number means lower
        /// quality. Other values give an empty label.
        /// </summary>
        string discoverTXR()
        {
            string retVal = string.Empty;

            switch (Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality)
            {
                case 0:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityHigh;
                    break;
                case 1:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityMedium;
                    break;
                case 2:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityLow;
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Cycles TextureQuality 0 → 1 → 2 → 0. Values outside that range are left unchanged and
        /// show an empty label.
        /// </summary>
        public string TXRForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality == 0)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality = 1;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality == 1)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality = 2;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality == 2)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.TextureQuality = 0;
            }

            retVal = discoverTXR();

            return retVal;
        }

        /// <summary>
        /// Cycles Antialiasing 0 → 1 → 2 → 3 → 4 → 0. A value outside 0 to 4 is left as it is.
        /// </summary>
        public string AARForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing == 0)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing = 1;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing == 1)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing = 2;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing == 2)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing = 3;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing == 3)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing = 4;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing == 4)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing = 0;
            }

            retVal = discoverAA();

            return retVal;
        }

        /// <summary>
        /// Antialiasing 0 reads as Off, and 1 to 4 read as 2x, 4x, 8x and 16x. Other values give an
        /// empty label.
        /// </summary>
        string discoverAA()
        {
            string retVal = string.Empty;

            switch (Colina_ProfileManager.Instance.CurrentProfileCfg.Antialiasing)
            {
                case 0:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.AntialiasingOff;
                    break;
                case 1:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Antialiasing2x;
                    break;
                case 2:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Antialiasing4x;
                    break;
                case 3:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Antialiasing8x;
                    break;
                case 4:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Antialiasing16x;
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// ShadowsResolution 0 reads as Ultra, then High, Medium and Low for 1 to 3. Other values
        /// give an empty label.
        /// </summary>
        string discoverSHR()
        {
            string retVal = string.Empty;

            switch (Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution)
            {
                case 0:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityUltra;
                    break;
                case 1:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityHigh;
                    break;
                case 2:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityMedium;
                    break;
                case 3:
                    retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GraphicQuallityLow;
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Cycles ShadowsResolution 0 → 1 → 2 → 3 → 0. Values outside that range are left
        /// unchanged.
        /// </summary>
        public string SHRForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution == 0)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution = 1;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution == 1)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution = 2;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution == 2)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution = 3;
            }
            else if (Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution == 3)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.ShadowsResolution = 0;
            }

            retVal = discoverSHR();

            return retVal;
        }

        /// <summary>
        /// when the player focuses t on the brightness slider we change the transparency of the refrence image
        /// </summary>
        public void DisplayBrightnessImageRef()
        {
            // Shows the reference image only while the selected object's name is exactly
            // "_brightnessSlider", and hides it otherwise.
            EventSystem ci = EventSystem.current;

            // The null check covers frames where nothing is selected, such as right after
            // selectFirstButton clears the selection.
            if (ci.currentSelectedGameObject != null && ci.currentSelectedGameObject.name == "_brightnessSlider")
            {
                if (!BrightnessRef.enabled)
                {
                    BrightnessRef.enabled = true;
                }

                var newA = BrightnessRef.color;

                // Alpha is brightness divided by 6. For example, a brightness of 3 gives alpha
                // 0.5, and 6 gives a fully opaque image.
                newA.a = Colina_ProfileManager.Instance.CurrentProfileCfg.Brightness / 6;

                BrightnessRef.color = newA;
            }
            else
            {
                if (BrightnessRef.enabled)
                {
                    BrightnessRef.enabled = false;
                }
            }
        }


        /// <summary>
        /// On/Off label for the VSync flag.
        /// </summary>
        string discoverVSync()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.VSync == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips VSync and returns its new label.
        /// </summary>
        public string VSyncForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.VSync == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.VSync = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.VSync = true;
            }

            retVal = discoverVSync();
            return retVal;
        }

        /// <summary>
        /// On/Off label for the VolumetricLight flag.
        /// </summary>
        string discoverVolumetricLight()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.VolumetricLight == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips VolumetricLight and returns its new label.
        /// </summary>
        public string VolumetricLightForward()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.VolumetricLight == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.VolumetricLight = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.VolumetricLight = true;
            }

            retVal = discoverVolumetricLight();
            return retVal;
        }

        /// <summary>
        /// On/Off label for the HDR flag.
        /// </summary>
        string discoverHDR()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.HDR == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips HDR and returns its new label.
        /// </summary>
        public string HDRForward()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.HDR == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.HDR = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.HDR = true;
            }

            retVal = discoverHDR();
            return retVal;
        }

        /// <summary>
        /// On/Off label for the Bloom flag.
        /// </summary>
        string discoverBloom()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Bloom == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.On;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Off;
            }

            return retVal;
        }

        /// <summary>
        /// Flips Bloom and returns its new label.
        /// </summary>
        public string BloomForward()
        {
            string retVal = string.Empty;
            if (Colina_ProfileManager.Instance.CurrentProfileCfg.Bloom == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Bloom = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.Bloom = true;
            }

            retVal = discoverBloom();
            return retVal;
        }


        /// <summary>
        /// Yes/No label for the horizontal camera inversion flag.
        /// </summary>
        string discoverInvertCameraX()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraX == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Yes;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.No;
            }

            return retVal;
        }

        /// <summary>
        /// Flips InvertCameraX and returns its new label.
        /// </summary>
        public string InvertCameraXForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraX == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraX = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraX = true;
            }

            retVal = discoverInvertCameraX();
            return retVal;
        }

        /// <summary>
        /// Yes/No label for the vertical camera inversion flag.
        /// </summary>
        string discoverInvertCameraY()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraY == true)
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.Yes;
            }
            else
            {
                retVal = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.No;
            }

            return retVal;
        }

        /// <summary>
        /// Flips InvertCameraY and returns its new label.
        /// </summary>
        public string InvertCameraYForward()
        {
            string retVal = string.Empty;

            if (Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraY == true)
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraY = false;
            }
            else
            {
                Colina_ProfileManager.Instance.CurrentProfileCfg.InvertCameraY = true;
            }

            retVal = discoverInvertCameraY();
            return retVal;
        }

        /// <summary>
        /// Lerps the group's alpha from start to end over about length seconds, blocking
        /// interaction during the fade. With DistroyAfter set, it disables the canvas and scaler at
        /// the end; nothing is destroyed.
        /// </summary>
        IEnumerator FadeObject(float start, float end, float length, CanvasGroup obj, bool DistroyAfter = false)
        {
            // Input is blocked for the whole fade, so clicks cannot land on a half-visible menu.
            obj.interactable = false;
            obj.blocksRaycasts = false;

            // interactable was just cleared, so this condition always holds and the object is
            // always activated.
            if (!obj.gameObject.activeSelf || !obj.interactable)
            {
                obj.gameObject.SetActive(true);
            }

            // The step is deltaTime divided by length. With length 0.5 at 60 fps, i grows about
            // 0.033 per frame, so the fade takes about 30 frames.
            for (float i = 0f; i <= 1; i += Time.deltaTime * (1.0f / length))
            {
                obj.alpha = Mathf.Lerp(start, end, i);

                yield return new WaitForEndOfFrame();
            }

            // The loop can stop short of 1, so alpha is set to the exact end value. Update's check
            // for alpha 1 depends on this.
            obj.alpha = end;
            obj.interactable = true;
            obj.blocksRaycasts = true;

            // After a fade-out, interaction is switched off again and the canvas and scaler are
            // disabled. ShowTheOptions turns them back on.
            if (DistroyAfter)
            {
                obj.interactable = false;
                obj.blocksRaycasts = false;
                cv.enabled = false;
                cvsc.enabled = false;
            }
        }

        /// <summary>
        /// This function will update the name of each text box needed to update for the corresponding language change.
        /// Here we check each field name from the GameOptionsLanguage and compare it to the name of game object text box.
        /// If this match then we update the text inside the game-object.
        /// </summary>
        public void RenameTextsByLanguage()
        {
            // Only EntryPointNotFoundException is caught. Texts renamed before such an exception
            // keep their new values, and the rest keep their old ones.
            try
            {
                // Every public instance field of Game_Options is a candidate label, and its field
                // name is the key.
                var goUIFields = Colina_SystemManager.Instance.LanguageDefinition.Game_Options.GetType().GetFields(
                                         global::System.Reflection.BindingFlags.Instance |
                                         global::System.Reflection.BindingFlags.Public);

                // Collects every Text in memory, including inactive ones. Collecting them also
                // activates their GameObjects, see getAllTextObjectsInScene.
                var textsObj = getAllTextObjectsInScene();

                for (int i = 0; i < goUIFields.Length; i++)
                {
                    var textsLen = textsObj.Length;
                    if (textsLen > 0)
                    {
                        for (int j = 0; j < textsLen; j++)
                        {
                            // Each field is compared with every text, so 40 fields and 200 texts
                            // make 8000 comparisons. Every Text whose GameObject name equals the
                            // field name gets that field's value.
                            if (goUIFields[i].Name == textsObj[j].name)
                            {
                                textsObj[j].text = goUIFields[i].GetValue(Colina_SystemManager.Instance.LanguageDefinition.Game_Options).ToString();
                            }
                        }
                    }
                }
            }
            catch (global::System.EntryPointNotFoundException)
            {
                // NOTE: we ignore the message because this is expected from the ui changing
            }

        }

        /// <summary>
        /// Gathers Text components from Resources.FindObjectsOfTypeAll, which also returns inactive
        /// objects and loaded assets.
        /// </summary>
        private Text[] getAllTextObjectsInScene()
        {
            List<Text> texts = new List<Text>();
            foreach (Text go in Resources.FindObjectsOfTypeAll<Text>())
            {
                // The comparison is exact, so only objects whose hideFlags equal NotEditable or
                // HideAndDontSave are skipped. Other flag combinations are kept.
                if (go.hideFlags == HideFlags.NotEditable || go.hideFlags == HideFlags.HideAndDontSave)
                {
                    continue;
                }

                // Side effect: any returned Text whose GameObject is inactive is set active,
                // whichever menu or scene it belongs to.
                if (!go.gameObject.activeSelf)
                {
                    go.gameObject.SetActive(true);
                }

                texts.Add(go);

            }
            return texts.ToArray();
        }

        ///////////////////////////
        /// KEYBINDING MAPPER   ///
        ///////////////////////////

        public void OpenKeyBinding()
        {
            // The flag is set first, so Update and every GoTo and Page method ignore input while
            // the mapper is open.
            m_isKeyBinding = true;

            //We want to close all other pages and only show the mapper to avoid issues with 
            // input.
            DisableAllPages();
            // Only the Controls title stays visible, and its page body remains hidden behind the
            // mapper.
            Controls.GetChild(0).gameObject.SetActive(true);

            // Update Rewired language
            RewLanguageData.SetColinaTranslation();

            // The Rewired language data is updated before opening, so the mapper appears with the
            // translated texts.
            RewiredMaper.Open();

            // Re-write the language text when we exit
            RenameTextsByLanguage();
        }

        /// <summary>
        /// Ends key binding after a delay. The string passed to Invoke must match the method name
        /// exitKeyBindingDelayed, because Invoke looks the method up by name.
        /// </summary>
        public void CloseKeyBinding()
        {
            // We wait so we avoid on exit issues from the UI-CANCEL and UI-TAB inputs
            Invoke("exitKeyBindingDelayed", 0.25f);

        }

        /// <summary>
        /// Runs 0.25 seconds after CloseKeyBinding and returns to the Controls page.
        /// </summary>
        void exitKeyBindingDelayed()
        {
            // Cleared before GoToControls, which returns early while m_isKeyBinding is true.
            m_isKeyBinding = false;
            GoToControls();
        }
    }
}
