/*
 * Keeps the spawned copy under Stage. Each render destroys Stage's children, instantiates the
 * prefab if one is given, and sets Stage's visibility. Clear empties Stage and hides it.
 */
using UnityEngine;

namespace Colina.IGUI
{
    /// <summary>Shows a copy of an inspected object.</summary>
    public class Colina_UI3DItem : MonoBehaviour
    {
        public static Colina_UI3DItem Instance;

        public Transform Stage;

        void Awake() => Instance = this;

        public void RenderCollectedObject(GameObject prefab, bool show)
        {
            clearStage();
            if (prefab != null)
            {
                Instantiate(prefab, Stage);
            }
            Stage.gameObject.SetActive(show);
        }

        public void Clear()
        {
            clearStage();
            Stage.gameObject.SetActive(false);
        }

        void clearStage()
        {
            // Destroy takes effect at the end of the frame, so the removed children still count in
            // childCount until then.
            for (int i = Stage.childCount - 1; i >= 0; i--)
            {
                Destroy(Stage.GetChild(i).gameObject);
            }
        }
    }
}
