/*
 * Tests of the inventory panel. Each test starts the scene from a profile given as JSON and drives
 * it with text commands through Run, such as keys, clicks, selection, hovering, touching and
 * waiting frames. It then checks the panel, the profile, the door, puzzle, painting and charger
 * objects, and the sound events AkSoundEngine records. Object ids in the JSON map to slots by the
 * Id enum. The tests pin some of these: 2 is Battery, 3 is Diningroomkey and 4 is ArtRoomKey.
 */
using System.Linq;
using Colina.Interaction;
using Colina.Puzzles;
using Colina.System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Id = Colina.Interaction.Colina_Object.Id;

namespace Tests
{
    public class InventoryTests : SceneTest
    {
        /// <summary>
        /// The usage message expected whenever an item's use is refused; the tests compare it
        /// exactly.
        /// </summary>
        const string CantUse = "You can't use that right now.";

        static Colina_Profile Profile => Colina_ProfileManager.Instance.CurrentProfile;

        static bool Open => Find("InventoryPanel").activeSelf;

        /// <summary>
        /// Gives null while the UsageMessage object is hidden, so Assert.Null on it checks that the
        /// message has gone, not that its text is empty.
        /// </summary>
        static string Usage => Find("UsageMessage").activeSelf ? Get<Text>("UsageMessageText").text : null;

        static int Sounds(string name) => AkSoundEngine.Posted.Count(p => p.Event == name);

        /// <summary>
        /// Reads .name straight off the selected object, so it throws a NullReferenceException if
        /// nothing is selected.
        /// </summary>
        static string Selected => EventSystem.current.currentSelectedGameObject.name;

        static void Use(string slot, string button = "")
        {
            if (!Open)
            {
                Run("key I");
            }
            Run("click Slot_" + slot + " " + button);
        }

        /// <summary>
        /// Compares all four flags as one array so that a failure shows every flag of the slot
        /// together: button enabled and interactable, slot image and icon image enabled.
        /// </summary>
        static void Shown(bool on, params string[] names)
        {
            foreach (string n in names)
            {
                Button b = Get<Button>("Slot_" + n);
                Assert.Equal(new[] { on, on, on, on }, new[] { b.enabled, b.interactable, Get<Image>("Slot_" + n).enabled, Get<Image>("Icon_" + n).enabled });
            }
        }

        static Color Html(string hex)
        {
            ColorUtility.TryParseHtmlString(hex, out Color c);
            return c;
        }

        /// <summary>
        /// The slot background comes from an HTML hex string, while the icon colour is passed as a
        /// Color.
        /// </summary>
        static void Colours(string n, string button, Color icon)
        {
            Assert.Equal(Html(button), Get<Image>("Slot_" + n).color);
            Assert.Equal(icon, Get<Image>("Icon_" + n).color);
        }

        /// <summary>Slots need collected and in-inventory, pages collected; the counter shows only above one.</summary>
        [Fact]
        public void RefreshShowsWhatIsHeld()
        {
            // Object 4 is collected but not held, and 5 is held but not collected, so neither slot
            // shows. Battery (2) is held three times and gets the counter "3". Page 1 is collected
            // and page 2 is not.
            Start("{\"CollectedPages\":[1],\"CollectedObjects\":[0,2,3,4],\"InventoryObjects\":[0,2,2,2,3,5]}");
            Colina_SystemManager.Instance.LanguageDefinition.IPages.Pages.RemoveAll(p => p.Id == "1");
            Run("key I");
            Shown(true, "HealthString", "Battery", "Diningroomkey", "Page1");
            Shown(false, "ArtRoomKey", "BasementKey", "KitchenKey", "Page2");
            Assert.Equal("3", Get<Text>("Counter_Battery").text);
            Assert.Equal("", Get<Text>("Counter_Diningroomkey").text);
            // On opening, the first shown slot is selected.
            Assert.Equal("Slot_HealthString", Selected);
        }

        /// <summary>Select and hover show the title and text and highlight; deselect and unhover restore.</summary>
        [Fact]
        public void SelectionShowsInfoAndHighlights()
        {
            Start("{\"CollectedPages\":[1],\"CollectedObjects\":[0,3],\"InventoryObjects\":[0,3]}");
            Run("key I");
            Run("select Slot_Diningroomkey");
            Assert.Equal("Dining room key", Get<Text>("InventoryInfoTitle").text);
            Assert.Equal("Opens the dining room.", Get<Text>("InventoryInfoText").text);
            // A selected slot gets the #FFFFFF90 background and a white icon. Others keep
            // #FFFFFF0E with a #5E5E5EFF grey icon.
            Colours("Diningroomkey", "#FFFFFF90", Color.white);
            Colours("HealthString", "#FFFFFF0E", Html("#5E5E5EFF"));
            Run("hover Slot_Page1");
            Assert.Equal("Torn diary page", Get<Text>("InventoryInfoTitle").text);
            // A page has a title but an empty info text.
            Assert.Equal("", Get<Text>("InventoryInfoText").text);
            Run("unhover Slot_Page1");
            Colours("Page1", "#FFFFFF0E", Html("#5E5E5EFF"));
            Assert.Equal(3, Sounds("play_sx_ui_item_select"));
        }

        /// <summary>A health string heals and closes; at full health it can't be used, and the message goes after 1.5 s.</summary>
        [Fact]
        public void HealthStringHeals()
        {
            // Two health strings (id 0) are held at 40 health.
            Start("{\"CollectedObjects\":[0],\"InventoryObjects\":[0,0],\"Health\":40}");
            Use("HealthString");
            // One use takes health from 40 to 100, consumes one string and closes the panel.
            Assert.Equal(100, Profile.Health);
            Assert.Single(Profile.InventoryObjects);
            Assert.False(Open);
            // At full health the use is refused, and the item count and the single negative sound
            // show that nothing was consumed.
            Use("HealthString");
            Assert.Equal(CantUse, Usage);
            Assert.Single(Profile.InventoryObjects);
            Assert.Equal(1, Sounds("play_sx_ui_negative"));
            // At 60 frames a second, 1.5 s is 90 frames; waiting 95 leaves a margin before the
            // message must be gone.
            Run("frames 95");
            Assert.Null(Usage);
        }

        /// <summary>A wrong key gives the can't-use message; the right one unlocks and is used up.</summary>
        [Fact]
        public void OnlyTheDoorsKeyUnlocksIt()
        {
            Start("{\"CollectedObjects\":[3,4],\"InventoryObjects\":[3,4]}");
            // Touching the door makes it the target of the next item use.
            Run("touch Player DiningRoomDoor");
            var door = Get<Colina_Door>("DiningRoomDoor");
            Use("ArtRoomKey");
            Assert.Equal(CantUse, Usage);
            Assert.True(door.IsLocked);
            Use("Diningroomkey");
            // The right key unlocks the door, closes the panel and clears the earlier refusal
            // message. Only the used key leaves the inventory.
            Assert.False(door.IsLocked || Open);
            Assert.Null(Usage);
            Assert.Equal(new[] { Id.ArtRoomKey }, Profile.InventoryObjects);
        }

        /// <summary>The light discs are placed and used, the last solves the puzzle; a book goes on the shelf.</summary>
        [Fact]
        public void DiscsSolveThePuzzleAndBooksGoOnTheShelf()
        {
            // Ids 8 to 10 are the three light discs and 11 is Book1.
            Start("{\"CollectedObjects\":[8,9,10,11],\"InventoryObjects\":[8,9,10,11]}");
            Run("touch Player LightDiscPuzzle");
            var puzzle = Get<Colina_Puzzle>("LightDiscPuzzle");
            Use("LightDisc1");
            Use("LightDisc2");
            // After two discs the puzzle is still unsolved, yet each accepted use has already
            // closed the panel.
            Assert.False(puzzle.IsSolved || Open);
            Use("LightDisc3");
            Assert.True(puzzle.IsSolved && Find("LightDiscPuzzleSolved").activeSelf && Usage == null);
            Run("touch Player ShelfBooksPuzzle");
            Use("Book1");
            // The shelf records the placed book, and with it gone the inventory is empty.
            Assert.Equal(new[] { Id.Book1 }, Get<Colina_Puzzle>("ShelfBooksPuzzle").PlacedObjects);
            Assert.Empty(Profile.InventoryObjects);
            Assert.Null(Usage);
        }

        /// <summary>A disc the profile can't give is taken back out of the puzzle, with the can't-use message
        /// (seen where the full painting wall ends the use before the generic try).</summary>
        [Fact]
        public void DiscNotHeldIsRolledBack()
        {
            // Disc 9 (LightDisc2) is collected but not in InventoryObjects, so the profile cannot
            // give it up. FlowerPainting1 (17) is held so that the wall can be filled first.
            Start("{\"CollectedObjects\":[8,9,17],\"InventoryObjects\":[8,17]}");
            Run("touch Player PaintingFrame");
            Use("FlowerPainting1");
            Run("touch Player LightDiscPuzzle");
            Use("LightDisc2");
            Assert.Equal(CantUse, Usage);
            // A refused use leaves the panel open, unlike the accepted uses above.
            Assert.True(Open);
            // The disc was taken back out, so the puzzle ends with nothing placed.
            Assert.Empty(Get<Colina_Puzzle>("LightDiscPuzzle").PlacedObjects);
        }

        /// <summary>A painting goes on the empty wall; a second one is blocked.</summary>
        [Fact]
        public void OnePaintingOnTheWall()
        {
            Start("{\"CollectedObjects\":[18,19],\"InventoryObjects\":[18,19]}");
            Run("touch Player PaintingFrame");
            var frame = Get<Colina_PaintingFrame>("PaintingFrame");
            Use("FlowerPainting2");
            Assert.True(frame.IsOnTheWall && !Open);
            Assert.Equal(Id.FlowerPainting2, frame.Painting);
            Use("FlowerPainting3");
            Assert.Equal(CantUse, Usage);
            // The refused second painting leaves the first on the wall and stays in the inventory.
            Assert.Equal(Id.FlowerPainting2, frame.Painting);
            Assert.Equal(new[] { Id.FlowerPainting3 }, Profile.InventoryObjects);
        }

        /// <summary>Batteries need the charger on the jack; then each shows a battery model.</summary>
        [Fact]
        public void ChargerThenBatteries()
        {
            // Holds the charger (1) and two batteries (2, 2).
            Start("{\"CollectedObjects\":[1,2],\"InventoryObjects\":[1,2,2]}");
            Run("touch Player Charger");
            // Batteries are refused until the charger is on the jack.
            Use("Battery");
            Assert.Equal(CantUse, Usage);
            Use("BatteryCharger");
            Assert.True(Get<Colina_Charger>("Charger").IsChargerOnTheJack && Find("ChargerModel").activeSelf);
            Use("Battery");
            // A single use places both held batteries: models 1 and 2 show, model 3 stays hidden,
            // and the inventory ends empty.
            Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => Find("BatteryModel" + i).activeSelf));
            Assert.Empty(Profile.InventoryObjects);
            Assert.False(Open);
            // Restarting with the charger collected but not held shows that it cannot be put on
            // the jack.
            Start("{\"CollectedObjects\":[1],\"InventoryObjects\":[]}");
            Run("touch Player Charger");
            Use("BatteryCharger");
            Assert.False(Get<Colina_Charger>("Charger").IsChargerOnTheJack);
            Assert.Equal(CantUse, Usage);
        }

        /// <summary>Inspect shows the copy and title in ShowItem; a page shows its content; closing returns to the slot.</summary>
        [Fact]
        public void InspectAndReadReturnToTheSlot()
        {
            Start("{\"CollectedPages\":[1,2],\"CollectedObjects\":[0,3],\"InventoryObjects\":[0,3]}");
            // Inspecting by right click switches the game state to ShowItem.
            Use("Diningroomkey", "right");
            Assert.Equal(Colina_SystemStates.GameState.ShowItem, Colina_SystemStates.Instance.CurrentState);
            Assert.True(Find("ItemStage").activeSelf && Find("MessagePanel").activeSelf);
            // "#0" names a child by index. Its name carries "(Clone)", so the stage holds an
            // instantiated copy of the model.
            Assert.Equal("ItemModel(Clone)", Find("ItemStage#0").name);
            Assert.Equal("Dining room key", Get<Text>("MessageTitle").text);
            Assert.Equal("Opens the dining room.", Get<Text>("MessageText").text);
            Run("key Escape");
            Assert.False(Find("MessagePanel").activeSelf || Find("ItemStage").activeSelf);
            Assert.Equal(Colina_SystemStates.GameState.Playing, Colina_SystemStates.Instance.CurrentState);
            // Closing the inspection returns to Playing with the inspected slot selected again.
            Assert.Equal("Slot_Diningroomkey", Selected);
            Use("Page1");
            // Using a page opens the page panel and closes the inventory. Escape then reopens the
            // inventory on that page's slot.
            Assert.True(Find("PagePanel").activeSelf && !Open);
            Assert.Equal("Torn diary page", Get<Text>("PageTitle").text);
            Assert.Equal("Don't trust the silence of this house.", Get<Text>("PageText").text);
            // The page panel shows the same sprite object as the slot's icon.
            Assert.Same(Get<Image>("Icon_Page1").sprite, Get<Image>("PageImage").sprite);
            Run("key Escape");
            Assert.True(Open);
            Assert.Equal("Slot_Page1", Selected);
            Use("Page2", "right");
            Assert.Equal("Stone tablet", Get<Text>("PageTitle").text);
            // Only one of the two page openings posts the paper sound.
            Assert.Equal(1, Sounds("play_sx_int_item_paper_pickup"));
        }

        /// <summary>Inspect opens nothing for an item without a model or not in the inventory.</summary>
        [Fact]
        public void InspectNeedsAModelAndTheItem()
        {
            // Battery (2) is held but has no model, and ArtRoomKey (4) is collected but not held.
            // A right click on either must leave the state at Playing.
            Start("{\"CollectedObjects\":[2,4],\"InventoryObjects\":[2]}");
            Use("Battery", "right");
            Use("ArtRoomKey", "right");
            Assert.Equal(Colina_SystemStates.GameState.Playing, Colina_SystemStates.Instance.CurrentState);
            Assert.False(Find("MessagePanel").activeSelf);
        }
    }
}
