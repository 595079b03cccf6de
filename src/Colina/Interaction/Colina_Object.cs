using UnityEngine;

namespace Colina.Interaction
{
    /// <summary>A collectable object; the Id numbers are saved in the profile.</summary>
    public class Colina_Object : MonoBehaviour
    {
        public enum Id
        {
            HealthString, BatteryCharger, Battery, Diningroomkey, ArtRoomKey, BasementKey, KitchenKey, Shackkey,
            LightDisc1, LightDisc2, LightDisc3, Book1, Book2, Book3, Book4, SwanAmuletPart1, SwanAmuletPart2,
            FlowerPainting1, FlowerPainting2, FlowerPainting3, FlowerPainting4
        }
    }
}
