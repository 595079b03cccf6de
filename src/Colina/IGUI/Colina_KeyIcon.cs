/*
 * Keeps a button prompt matched to the player's current input device. When the state reported by
 * Colina_SystemManager changes, it swaps the sprite or hides the image and keyboard label
 * according to SetAction. Separately, it writes into the label the name of the keyboard or mouse
 * element bound to RewiredAction for Rewired player 0. That lookup runs only on alternate frames
 * and then waits half a second, so remapped keys show up without querying the maps every frame.
 */
using System;
using Colina.System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

namespace Colina.IGUI
{
    [RequireComponent(typeof(Image))]
    public class Colina_KeyIcon : MonoBehaviour
    {
        /// <summary>
        /// HideIfJoy and HideIfKeyboard hide the image for one device and show it for the other;
        /// ChangeImage swaps between the two sprites.
        /// </summary>
        public enum Action { HideIfJoy, HideIfKeyboard, ChangeImage }

        public Action SetAction = Action.ChangeImage;
        public Sprite JoystikButton;
        public Sprite KeyboardMouseButton;
        public Text KeyboardText;

        public string RewiredAction;
        public Pole RewPole;
        public bool IsAxis;

        private Colina_SystemManager.InputState? _lastState;
        private Image _image;
        /// <summary>
        /// Flips every frame; together with timer it spaces out the binding lookup.
        /// </summary>
        private bool check;
        private float timer;

        // Use this for initialization
        void Start()
        {
            // No state is known at first, so the first Update sets the icon for the device in use.
            _lastState = null;
            _image = gameObject.GetComponent<Image>();
        }

        // Update is called once per frame
        void Update()
        {
            if (Colina_SystemManager.Instance == null)
            {
                return;
            }

            // Only a change of device enters this block, so nothing here is reapplied on frames
            // where the state stays the same.
            if (Colina_SystemManager.Instance.GetInputState() != _lastState)
            {
                _lastState = Colina_SystemManager.Instance.GetInputState();

                if (_lastState == Colina_SystemManager.InputState.Joystick)
                {
                    if (KeyboardText != null)
                    {
                        // On joystick the keyboard label is hidden whatever SetAction is.
                        KeyboardText.enabled = false;
                    }

                    if (SetAction == Action.ChangeImage)
                    {
                        _image.sprite = JoystikButton;
                    }

                    if (SetAction == Action.HideIfJoy)
                    {
                        _image.enabled = false;
                    }
                    else
                    {
                        _image.enabled = true;
                    }
                }
                else
                {
                    if (KeyboardText != null)
                    {
                        KeyboardText.enabled = true;
                    }

                    if (SetAction == Action.ChangeImage)
                    {
                        _image.sprite = KeyboardMouseButton;
                    }

                    // On keyboard the label follows the image: both are hidden only with
                    // HideIfKeyboard.
                    if (SetAction == Action.HideIfKeyboard)
                    {
                        _image.enabled = false;
                        if (KeyboardText != null)
                        {
                            KeyboardText.enabled = false;
                        }
                    }
                    else
                    {
                        _image.enabled = true;
                        if (KeyboardText != null)
                        {
                            KeyboardText.enabled = true;
                        }
                    }
                }
            }

            // check is read before it flips below, so the lookup runs only on alternate frames,
            // and after each run timer holds it off for about half a second.
            if (check && timer <= 0.0f)
            {
                Rewired.Player rewiredPlayer = ReInput.players.GetPlayer(0);

                if (KeyboardText != null)
                {
                    if (IsAxis == false)
                    {
                        // The keyboard binding is preferred; the mouse one is shown only when no
                        // keyboard element maps the action, and with neither the label keeps its
                        // old text.
                        var map = rewiredPlayer.controllers.maps.GetFirstElementMapWithAction(ControllerType.Keyboard, RewiredAction, true);
                        if (map == null)
                        {
                            var mouseMap = rewiredPlayer.controllers.maps.GetFirstElementMapWithAction(ControllerType.Mouse, RewiredAction, true);
                            if (mouseMap != null)
                            {
                                KeyboardText.text = mouseMap.elementIdentifierName;
                            }
                        }
                        else
                        {
                            KeyboardText.text = map.elementIdentifierName;
                        }

                    }
                    else
                    {
                        // For axis actions, each keyboard button that drives the chosen pole
                        // (RewPole) is checked, and the last match wins.
                        var actionMapList = rewiredPlayer.controllers.maps.ButtonMapsWithAction(ControllerType.Keyboard, RewiredAction, true);
                        foreach (var actionMap in actionMapList)
                        {
                            if (actionMap.axisContribution == RewPole)
                            {
                                KeyboardText.text = actionMap.elementIdentifierName;
                            }
                        }
                    }
                }

                timer = 0.5f;
            }
            check = !check;

            if (timer > 0.0f)
            {
                // timer counts down by Time.deltaTime and may drop below zero, which the <= 0 test
                // above accepts.
                timer -= Time.deltaTime;
            }
        }
    }
}
