/*
 * Shows a renderer only while the player is using the amulet, and feeds the spotlight's position
 * and direction to its material. When no player instance exists, the text counts as always
 * visible. The shader vectors are set only while the text is visible and a spotlight is assigned.
 */
using UnityEngine;
using Colina.Player;

namespace Colina
{
    public class RevealText : MonoBehaviour
    {
        public Light PlayerSpotLight;
        Transform lightTransform;
        Transform cTransform;

        Renderer rend;
        bool IsVisible;

        // Use this for initialization
        void Start()
        {
            if (PlayerSpotLight != null)
                lightTransform = PlayerSpotLight.transform;

            cTransform = transform;

            rend = gameObject.GetComponent<Renderer>();
        }

        void OnDrawGizmos()
        {
            // OnDrawGizmos can run in the editor before Start, so the cached transform is filled
            // here as well.
            if (cTransform == null)
                cTransform = transform;

            Color gColor = Gizmos.color;
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(cTransform.position, 0.1f);
            Gizmos.color = gColor;
        }
        
        // Update is called once per frame
        void Update()
        {

            if (rend == null)
                return;

            if (Colina_PlayerControl.Instance != null)
                IsVisible = Colina_PlayerControl.Instance.PStates.IsUsingAmulet;
            else
                IsVisible = true;

            if (IsVisible)
            {
                if (!rend.enabled)
                    rend.enabled = true;

                if (lightTransform != null)
                {
                    // Reading rend.material gives this renderer its own material instance, so
                    // these values affect only this object.
                    rend.material.SetVector("_LightPos", lightTransform.position);
                    rend.material.SetVector("_LightDir", lightTransform.forward);
                }

            }
            else if (rend.enabled)
                rend.enabled = false;


        }
    }
}
