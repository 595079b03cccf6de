using System.Linq;
using Colina.IGUI;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WorldTests : SceneTest
    {
        /// <summary>
        /// Keeps only the sound events posted on CreatureFoot, in posting order, so other objects'
        /// sounds don't affect the counts.
        /// </summary>
        static (string, string)[] Steps() => AkSoundEngine.Posted.Where(p => p.Object == "CreatureFoot").ToArray();

        /// <summary>Wheels turn idle; START drives along the body's forward; FINISH and END put it back.</summary>
        [Fact]
        public void SuvDrivesAndReturns()
        {
            Start();
            var suv = Get<C_RHG_SUV>("C_RHG_SUV");
            Transform body = suv.CarBody;
            Vector3 start = body.position;
            Run("frames 6");
            // While idle the animator turns the front-left wheel by more than 0.4 degrees, yet the
            // body stays where it started.
            Assert.True(Quaternion.Angle(Quaternion.identity, suv.FL_Wheel.localRotation) > 0.4f);
            Assert.True(body.position == start);
            Run("touch C_RHG_SUV SUV_START");
            // Touching START hands the body over from the animator, which is disabled, to the
            // driving code.
            Assert.False(suv.CarAnimator.enabled);
            Run("frames 30");
            // The expected offset is 25 × 0.02 × MoveSpeed along x; with a MoveSpeed of 10 that is
            // 5 units.
            Assert.True(body.position == start + new Vector3(25 * 0.02f * suv.MoveSpeed, 0, 0));
            Run("touch C_RHG_SUV SUV_FINISH");
            Assert.True(body.position == start && suv.CarAnimator.enabled && !suv.Active);
            // FINISH also disables its own collider.
            Assert.False(Get<Collider>("SUV_FINISH").enabled);
            Run("touch C_RHG_SUV SUV_START");
            Run("frames 10");
            // END puts the body back too, like FINISH.
            Run("touch C_RHG_SUV SUV_END");
            Assert.True(body.position == start);
        }

        /// <summary>The floor in Playing posts both steps; a wall, ShowItem or the 0.5 s cooldown post none.</summary>
        [Fact]
        public void FootstepsOnTheFloorOnly()
        {
            // The profile collects and holds object 3, so the inventory has a dining room key slot
            // to open.
            Start("{\"CollectedObjects\":[3],\"InventoryObjects\":[3]}");
            Run("touch CreatureFoot Wall");
            Run("key I");
            Run("click Slot_Diningroomkey right");
            // This touch comes while ShowItem is open, and the earlier one hit a wall, so nothing
            // may be posted yet.
            Run("touch CreatureFoot Floor");
            Assert.Empty(Steps());
            Run("key Escape");
            // Escape closes the item view, and the 40 frames let the game settle back into Playing
            // before the floor is touched.
            Run("frames 40");
            Run("touch CreatureFoot Floor");
            // One floor touch posts exactly two events: the footstep and the walk foley, in that
            // order.
            Assert.Equal(new[] { ("play_sx_npc_bluefairy_fs", "CreatureFoot"), ("play_sx_npc_enemy_bluefairy_walk_foley", "CreatureFoot") }, Steps());
            Run("frames 25");
            Run("touch CreatureFoot Floor");
            // A touch only 25 frames later falls inside the cooldown, so the count stays at two.
            Assert.Equal(2, Steps().Length);
        }

        /// <summary>Shown only while AMULET is held, with the light's position and direction.</summary>
        [Fact]
        public void RevealTextFollowsTheAmulet()
        {
            Start();
            var rend = Get<Renderer>("RevealText");
            Transform light = Find("PlayerSpotLight").transform;
            Assert.False(rend.enabled);
            // Holding F holds the amulet, and one frame lets the reveal text update.
            Run("hold F");
            Run("frames 1");
            Assert.True(rend.enabled);
            // The light's position and forward are stored as Vector4 shader parameters, with w as
            // 0 from the implicit conversion.
            Assert.Equal((Vector4)light.position, rend.material.GetVector("_LightPos"));
            Assert.Equal((Vector4)light.forward, rend.material.GetVector("_LightDir"));
            Run("release F");
            Run("frames 1");
            Assert.False(rend.enabled);
        }

        /// <summary>A ChangeImage icon's sprite and key text follow the device both ways.</summary>
        [Fact]
        public void KeyIconSpriteFollowsTheDevice()
        {
            Start();
            var icon = Get<Colina_KeyIcon>("KeyIconInventory");
            Image image = icon.GetComponent<Image>();
            Run("joy Y");
            // On the joystick the icon shows its joystick sprite and hides the keyboard text.
            Assert.Same(icon.JoystikButton, image.sprite);
            Assert.False(icon.KeyboardText.enabled);
            Run("key I");
            // Pressing a key switches back to the keyboard sprite and text.
            Assert.Same(icon.KeyboardMouseButton, image.sprite);
            Assert.True(icon.KeyboardText.enabled);
        }

        /// <summary>HideIfJoy and HideIfKeyboard icons hide on their device, from the first frame, and show again on the other.</summary>
        [Fact]
        public void HiddenKeyIconsShowAgain()
        {
            Start();
            Image amulet = Get<Image>("KeyIconAmulet"), move = Get<Image>("KeyIconMoveLeft");
            // The move icon and its text are hidden on the keyboard from the first frame, before
            // any input.
            Assert.False(move.enabled || Get<Text>("KeyIconMoveLeftText").enabled);
            Run("joy X");
            // On the joystick the amulet icon hides and the move icon shows; the later key and joy
            // presses swap them back each time.
            Assert.False(amulet.enabled);
            Assert.True(move.enabled);
            Run("key F");
            Assert.True(amulet.enabled);
            Assert.False(move.enabled || Get<Text>("KeyIconMoveLeftText").enabled);
            Run("joy X");
            Assert.True(move.enabled);
            Assert.False(amulet.enabled);
        }

        /// <summary>The key text names a button action's key (else its mouse button), and an axis's key for the icon's pole.</summary>
        [Fact]
        public void KeyIconNamesTheKey()
        {
            Start();
            Run("frames 2");
            Assert.Equal("I", Get<Text>("KeyIconInventoryText").text);
            Assert.Equal("A", Get<Text>("KeyIconMoveLeftText").text);
            // Switching the pole to Positive makes the same axis's text name D instead of A.
            Get<Colina_KeyIcon>("KeyIconMoveLeft").RewPole = Pole.Positive;
            ReInput.AddMap(ControllerType.Mouse, "RightMouse", "USE");
            // With only a mouse binding for USE, the text falls back to that mouse button's name
            // after the frames run.
            Get<Colina_KeyIcon>("KeyIconInventory").RewiredAction = "USE";
            Run("frames 40");
            Assert.Equal("D", Get<Text>("KeyIconMoveLeftText").text);
            Assert.Equal("RightMouse", Get<Text>("KeyIconInventoryText").text);
        }
    }
}
