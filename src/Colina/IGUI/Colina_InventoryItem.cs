/*
 * Drives one inventory slot. It decides from the current profile whether the slot shows an object
 * or a collected page, tints itself while it has controller or pointer focus, and turns submit or
 * click into reading, inspecting or using the item. Selection sends the title and text to
 * Colina_Inventory. Use picks a path by ObjId: healing, the charger, doors, puzzles or the
 * painting wall. The object is consumed through the profile only once the target accepts it. Page
 * title and text are loaded only by CheckIfHasItem, so a page slot shows empty text until that has
 * run on a collected page.
 */
using Rewired;
using System;
using System.Linq;
using Colina.Audio;
using Colina.Player;
using Colina.Puzzles;
using Colina.System;
using Colina.Interaction;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Colina.IGUI
{
    /// <summary>
    /// The Image on this object is the slot background that takes the button colours; the icon
    /// Image lives on the first child.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class Colina_InventoryItem : MonoBehaviour, ISelectHandler, IDeselectHandler, ISubmitHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Object this slot stands for; also used for the counter and as an index into
        /// Object_Names.Objects when the slot is an object slot.
        /// </summary>
        public Colina_Object.Id ObjId;
        /// <summary>
        /// A value of -1 or less makes this an object slot; 0 or more makes it a page slot, looked
        /// up in the profile's CollectedPages and, as text, in the language pages.
        /// </summary>
        public int PageId;
        /// <summary>
        /// Model handed to Colina_UI3DItem on inspect; if null, inspecting an object slot only
        /// records it as last selected.
        /// </summary>
        public GameObject UI3DPrefab;

        /// <summary>
        /// Only suppresses the paper pickup sound when a page is read.
        /// </summary>
        public bool IsStoneTablet;

        private Button _btn;
        private Image _btnImg;
        private Image _img;
        /// <summary>
        /// Optional label; shows the count only when it is above 1.
        /// </summary>
        public Text Counter;

        /// <summary>
        /// Filled by getPageTitle; stays empty for object slots and for pages not found in the
        /// language definition.
        /// </summary>
        private string _pageTitle = string.Empty;
        private string _pageText = string.Empty;

        private Color NormalBtnColor;
        private Color NormalImageColor;

        private Color SelectedBtnColor;
        private Color SelectedImageColor;
        /// <summary>
        /// Lets CheckIfHasItem parse the colours itself once, whether or not OnEnable has already
        /// set them.
        /// </summary>
        private bool m_colorParsed = false;

        private void getPageTitle()
        {
            if (Colina_SystemManager.Instance != null && Colina_SystemManager.Instance.LanguageDefinition.IPages != null && Colina_SystemManager.Instance.LanguageDefinition.IPages.Pages != null)
            {
                // item.Id is compared with PageId as text, so PageId 7 matches Id "7" but not
                // "07"; if ids repeat, the first entry wins.
                Colina_Text pageText = Colina_SystemManager.Instance.LanguageDefinition.IPages.Pages.Where(item => item.Id == PageId.ToString()).FirstOrDefault();
                // With no match both fields keep their values, and the still empty title makes
                // CheckIfHasItem try again on its next refresh.
                if (pageText != null)
                {
                    _pageTitle = pageText.Title;
                    _pageText = pageText.Text;
                }
            }
        } 

        /// <summary>
        /// Runs each time the slot is enabled and resets it to the unselected look.
        /// </summary>
        void OnEnable()
        {
            /// Cache Variables
            if (_btn == null)
            {
                _btn = GetComponent<Button>();
            }
            if (_btnImg == null)
            {
                _btnImg = GetComponent<Image>();
            }

            if (_img == null)
            {
                // Precondition: the slot needs at least one child, and that first child carries
                // the icon Image.
                _img = transform.GetChild(0).GetComponent<Image>();
            }

            NormalBtnColor = Color.white;

            var colorBtn = Color.white;
            // Each parse writes its field only on success; a failed parse leaves that field at its
            // earlier value, which for SelectedBtnColor is the default colour.
            if (ColorUtility.TryParseHtmlString("#FFFFFF0E", out colorBtn))
            {
                NormalBtnColor = colorBtn;
            }

            if (ColorUtility.TryParseHtmlString("#FFFFFF90", out colorBtn))
            {
                SelectedBtnColor = colorBtn;
            }

            if (ColorUtility.TryParseHtmlString("#5E5E5EFF", out colorBtn))
            {
                NormalImageColor = colorBtn;
            }
            SelectedImageColor = Color.white;

            // Enabling always shows the unselected colours, even if the slot had focus when it was
            // disabled.
            _btnImg.color = NormalBtnColor;
            _img.color = NormalImageColor;
        }

        /// <summary>
        /// Check if the player still has this object available.
        /// If not, hide this icon.
        /// </summary>
        public bool CheckIfHasItem()
        {
            // Same colours as OnEnable, parsed once here and reused on every later refresh.
            if(!m_colorParsed)
            {
                NormalBtnColor = Color.white;

                var colorBtn = Color.white;
                if (ColorUtility.TryParseHtmlString("#FFFFFF0E", out colorBtn))
                {
                    NormalBtnColor = colorBtn;
                }

                if (ColorUtility.TryParseHtmlString("#FFFFFF90", out colorBtn))
                {
                    SelectedBtnColor = colorBtn;
                }

                if (ColorUtility.TryParseHtmlString("#5E5E5EFF", out colorBtn))
                {
                    NormalImageColor = colorBtn;
                }
                SelectedImageColor = Color.white;
                m_colorParsed = true;
            }
            if (_btn == null)
            {
                _btn = GetComponent<Button>();
            }

            if (_btnImg == null)
            {
                _btnImg = GetComponent<Image>();
            }

            if (_img == null)
            {
                _img = transform.GetChild(0).GetComponent<Image>();
            }

            //Update button and image state
            bool toActive = false;
            // Page slots depend only on CollectedPages; ObjId plays no part in their visibility.
            if (PageId > -1)
            {
                if (Colina_ProfileManager.Instance != null && Colina_ProfileManager.Instance.CurrentProfile != null)
                {
                    if (Colina_ProfileManager.Instance.CurrentProfile.CollectedPages.Contains(PageId))
                    {
                        //update description
                        if (_pageTitle.Length < 1)
                        {
                            // The title is fetched on the first refresh that finds the page
                            // collected; once non-empty it is never reloaded by this class.
                            getPageTitle();
                        }

                        toActive = true;
                    }
                    else
                    {
                        toActive = false;
                    }
                }
                else
                {
                    toActive = false;
                }
            }
            else if (Colina_ProfileManager.Instance.CollectedObject(ObjId) && Colina_ProfileManager.Instance.IsObjectAtInventory(ObjId))
            {
                // An object slot shows only if the object was collected and is still at the
                // inventory, so a consumed object hides on the next refresh.
                toActive = true;
            }

            // Turning off the Button, its interactability and both Images hides the slot and keeps
            // it out of selection, while its GameObject stays active.
            _btn.enabled = toActive;
            _btn.interactable = toActive;
            _btnImg.enabled = toActive;
            _img.enabled = toActive;

            //Update counter
            int count = Colina_ProfileManager.Instance.GetObjectCount(ObjId);
            // The count is read for page slots too, through their ObjId; a count of 0 or 1 clears
            // the text, while 3 shows "3".
            if (Counter != null)
            {
                if (count > 1)
                {
                    Counter.text = count.ToString();
                }
                else
                {
                    Counter.text = string.Empty;
                }
            }

            // Every refresh drops the selected tint, so a slot that had focus shows it again only
            // when it is reselected.
            _onDeselect();

            // True when the slot is visible and usable.
            return toActive;
        }

        public void OnSelect(BaseEventData eventData)
        {
            _onSelect();
        }

        public void OnDeselect(BaseEventData eventData)
        {
            _onDeselect();
        }

        public void OnSubmit(BaseEventData eventData)
        {
            _onUse();
        }

        /// <summary>
        /// Hovering goes through the same path as navigation focus, so mouse and controller show
        /// the same info and tint.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            _onSelect();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _onDeselect();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Left click uses the item; any other button inspects it, which for a page slot also
            // ends in _onUse.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                    _onUse();
            }
            else
            {
                   _onInspect();
            }
           
        }

        private void _onSelect()
        {
            string objectTitle = string.Empty;
            string objectText = string.Empty;
            if (PageId > -1)
            {
                // Page slots show only the cached title here; the page text is passed on only when
                // the page is read.
                objectTitle = _pageTitle;
            }
            else
            {
                // Names are indexed by the enum's numeric value, so the Objects list must be
                // ordered to match Colina_Object.Id.
                objectTitle = Colina_SystemManager.Instance.LanguageDefinition.Object_Names.Objects[(int)ObjId].Title;
                objectText = Colina_SystemManager.Instance.LanguageDefinition.Object_Names.Objects[(int)ObjId].Text;
            }

            Colina_Inventory.Instance.ShowObjectInfo(this, objectTitle, objectText);

            _btnImg.color = SelectedBtnColor;
            _img.color = SelectedImageColor;

            AkSoundEngine.PostEvent("play_sx_ui_item_select", this.gameObject);
        }

        private void _onDeselect()
        {
            _btnImg.color = NormalBtnColor;
            _img.color = NormalImageColor;
        }

        public void _onInspect()
        {
			// Only an object slot that has a 3D model and is still in the inventory switches to
			// the ShowItem state, renders the model and shows its name.
			if (PageId < 0)
			{
				if (UI3DPrefab != null)
				{
                    //Safety check
                    if (!Colina_ProfileManager.Instance.IsObjectAtInventory(ObjId))
                    {
                        return;
                    }

                    string objectTitle = Colina_SystemManager.Instance.LanguageDefinition.Object_Names.Objects[(int)ObjId].Title;

                    Colina_SystemStates.Instance.SetState(Colina_SystemStates.GameState.ShowItem);
					Colina_UI3DItem.Instance.RenderCollectedObject(UI3DPrefab, true);
					Colina_Message.Instance.ShowMessage(objectTitle, null, true, ObjId);

                    AkSoundEngine.PostEvent("play_sx_ui_click", Colina_PlayerControl.Instance.PComponents.PlayerGO);
                }
			}
			else
            {
                //Read paper image
                _onUse();
            }

            // Reached on every path except the early return at the inventory check.
            Colina_Inventory.Instance.SetLastSelected(this);
        }

        /// <summary>
        /// This object is beeing used where it needs (game level)
        /// </summary>
        private void _onUse()
        {
            if (PageId > -1)
            {
                //show image and hide inventory
                Colina_Message.Instance.ShowPageContent(PageId.ToString(), _img.sprite, _pageTitle, _pageText);
                // The title and text passed above are the cached ones, empty if CheckIfHasItem
                // never loaded them.
                Colina_Inventory.Instance.ReadPage();
                Colina_Inventory.Instance.SetLastSelected(this);

                if (!IsStoneTablet)
                {
                    AkSoundEngine.PostEvent("play_sx_int_item_paper_pickup", Colina_PlayerControl.Instance.PComponents.PlayerGO);
                }
            }
            else
            {
                // Records whether any branch applied the item. The checks below are separate ifs,
                // not a chain, and every one of them runs unless the painting wall branch returns
                // first.
                bool succes = false;

                //Heal String
                if (ObjId == Colina_Object.Id.HealthString)
                {
                    // Success here rests on Heal alone; useObject is not called on this path, and
                    // the inventory is closed directly.
                    if (Colina_PlayerControl.Instance.PActions.Heal())
                    {
                        succes = true;
                        Colina_Inventory.Instance.HideInventory();

                        AkSoundEngine.PostEvent("play_sx_ui_click", Colina_PlayerControl.Instance.PComponents.PlayerGO);
                    }
                }

                //Charger
                if (ObjId == Colina_Object.Id.BatteryCharger)
                {
                    // useObject is evaluated last, so the charger is consumed only after the state
                    // and collection checks pass.
                    if (Colina_PlayerControl.Instance.PStates.CanInteractWithCharger && Colina_ProfileManager.Instance.CollectedObject(ObjId) && useObject())
                    {
                        Colina_Charger.Instance.PutCharger(true);
                        succes = true;
                    }
                }

                //Batteries
                if (ObjId == Colina_Object.Id.Battery)
                {
                    // Batteries need the charger already plugged in (IsChargerOnTheJack); this
                    // path does not go through useObject.
                    if (Colina_PlayerControl.Instance.PStates.CanInteractWithCharger && Colina_ProfileManager.Instance.CollectedObject(Colina_Object.Id.BatteryCharger) && Colina_ProfileManager.Instance.CollectedObject(Colina_Object.Id.Battery) && Colina_Charger.Instance.IsChargerOnTheJack)
                    {
                        Colina_Inventory.Instance.HideInventory();

                        Colina_Charger.Instance.PutBatteries();
                        succes = true;

                        AkSoundEngine.PostEvent("play_sx_ui_click", Colina_PlayerControl.Instance.PComponents.PlayerGO);
                    }
                }

                //Door keys
                if (ObjId == Colina_Object.Id.Diningroomkey || ObjId == Colina_Object.Id.ArtRoomKey || ObjId == Colina_Object.Id.BasementKey || ObjId == Colina_Object.Id.KitchenKey || ObjId == Colina_Object.Id.Shackkey)
                {
                    // Only the door the player can open right now is tried; a key for any other
                    // door leaves succes false.
                    Colina_Door door = Colina_PlayerControl.Instance.PActions.GetDoorToOpen();
                    if (door != null)
                    {
                        if (door.IsTheSameKey(ObjId))
                        {
                            door.UnlockDoorWithKey(ObjId);
                            Colina_Inventory.Instance.HideInventory();
                                                     
                            succes = true;
                        }
                    }
                }

                //Light discs
                if (ObjId == Colina_Object.Id.LightDisc1 || ObjId == Colina_Object.Id.LightDisc2 || ObjId == Colina_Object.Id.LightDisc3)
                {
                    Colina_Puzzle puzzle = Colina_PlayerControl.Instance.PActions.GetPuzzleObj;
                    if (puzzle != null) //it's a puzzle 
                    {
                        // The puzzle takes the disc first; if the profile then refuses to consume
                        // it, the disc is taken back out so puzzle and inventory agree.
                        if (puzzle.AddObject(ObjId))
                        {
                            if (useObject())
                            {
                                succes = true;
                            }
                            else
                            {
                                puzzle.RemoveObject(ObjId);
                            }
                        }
                    }
                }

                //Frame books
                if (ObjId == Colina_Object.Id.Book1 || ObjId == Colina_Object.Id.Book2 || ObjId == Colina_Object.Id.Book3 || ObjId == Colina_Object.Id.Book4)
                {
                    // The cast gives null unless the current puzzle is a shelf-book puzzle, so a
                    // book reaches other puzzles only through the generic step further down.
                    Colina_Puzzle_ShelfBooks puzzle = Colina_PlayerControl.Instance.PActions.GetPuzzleObj as Colina_Puzzle_ShelfBooks;
                    if(puzzle != null) //it's a puzzle
                    {
                        if (puzzle.AddObject(ObjId))
                        {
                            if (useObject())
                            {
                                succes = true;
                            }
                        }
                    }
                }

                //Swans amulets
                if (ObjId == Colina_Object.Id.SwanAmuletPart1 || ObjId == Colina_Object.Id.SwanAmuletPart2)
                {
                    Colina_Puzzle puzzle = Colina_PlayerControl.Instance.PActions.GetPuzzleObj;
                    if (puzzle != null) //it's a puzzle 
                    {
                        if (puzzle.AddObject(ObjId))
                        {
                            if (useObject())
                            {
                                succes = true;
                            }
                        }
                    }
                }

                //Painting Objects
                if (Colina_PlayerControl.Instance.PStates.CanIntercatWithPaintWall)
                {
                    // Near the paint wall this branch ends _onUse for every item. A painting
                    // already hanging blocks with a message; otherwise the inventory closes, and a
                    // painting is placed only when ObjId is one of the four flower paintings.
                    if (Colina_PlayerControl.Instance.PActions.GetPaintingFrameInteraction() != null && Colina_PlayerControl.Instance.PActions.GetPaintingFrameInteraction().IsOnTheWall)
                    {
                        //Set message - you can't use that item right now.
                        Colina_Inventory.Instance.ShowMessageAfterClick(Colina_SystemManager.Instance.LanguageDefinition.Game_Instructions.CantUseItRightNow, 1.5f);
                        AkSoundEngine.PostEvent("play_sx_ui_negative", Colina_PlayerControl.Instance.PComponents.PlayerGO);

                        return;
                    }
                    else
                    {
                        if (ObjId == Colina_Object.Id.FlowerPainting1)
                        {
                            // The wall slot is chosen by a text number: FlowerPainting1 maps to
                            // "1", and so on up to 4.
                            Colina_PlayerControl.Instance.PActions.PutPaintingOnTheWall("1");

                        }
                        if (ObjId == Colina_Object.Id.FlowerPainting2)
                        {
                            Colina_PlayerControl.Instance.PActions.PutPaintingOnTheWall("2");
                        }
                        if (ObjId == Colina_Object.Id.FlowerPainting3)
                        {
                            Colina_PlayerControl.Instance.PActions.PutPaintingOnTheWall("3");

                        }
                        if (ObjId == Colina_Object.Id.FlowerPainting4)
                        {
                            Colina_PlayerControl.Instance.PActions.PutPaintingOnTheWall("4");
                        }

                        //Close inventory panel
                        Colina_Inventory.Instance.HideInventory();

                        return;
                    }
                }

                //try generic function
                if (!succes)
                {
                    // Fallback for any item that no branch above applied: the puzzle the player is
                    // at may accept it, and the profile must then consume it.
                    Colina_Puzzle puzzle = Colina_PlayerControl.Instance.PActions.GetPuzzleObj;
                    if (puzzle != null) //it's a puzzle 
                    {
                        if (puzzle.AddObject(ObjId))
                        {
                            if (useObject())
                            {
                                succes = true;
                            }
                        }
                    }

                }

                //if the object wasn't used or wasn't identified.
                if (!succes)
                {
                    //Set message - you can't use that item right now.
                    Colina_Inventory.Instance.ShowMessageAfterClick(Colina_SystemManager.Instance.LanguageDefinition.Game_Instructions.CantUseItRightNow, 1.5f);
                    AkSoundEngine.PostEvent("play_sx_ui_negative", Colina_PlayerControl.Instance.PComponents.PlayerGO);
                }
                else
                {
                    // A used item clears the usage message instead of showing the failure text.
                    Colina_Inventory.Instance.HideUsageMessage();
                }
            }
        }

        /// <summary>
        /// Consumes this object from the profile and closes the inventory.
        /// </summary>
        private bool useObject()
        {
            // When the profile refuses, this returns false and does nothing else, which the
            // callers above use to decide success and, for light discs, to undo the puzzle step.
            if (Colina_ProfileManager.Instance.UseObject(ObjId))
            {
                AkSoundEngine.PostEvent("play_sx_ui_click", Colina_PlayerControl.Instance.PComponents.PlayerGO);

                Colina_Inventory.Instance.HideInventory();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
