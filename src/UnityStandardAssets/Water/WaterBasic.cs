/*
 * Each frame, in the editor as well, scrolls a water material's wave offset from time, wave speed
 * and wave scale, and wraps each component into the range 0 to 1.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        void Update()
        {
            Renderer renderer = GetComponent<Renderer>();
            // Returns without effect when there is no renderer or no shared material.
            if (!renderer)
            {
                return;
            }
            // Because this is the shared material, the offset written here applies to every
            // renderer that uses it.
            Material material = renderer.sharedMaterial;
            if (!material)
            {
                return;
            }


            Vector4 waveSpeed = material.GetVector("WaveSpeed");
            float waveScale = material.GetFloat("_WaveScale");
            // Time is divided by 20, so at Time.time 40, t is 2.
            float t = (Time.time / 20);

            Vector4 offset4 = waveSpeed * (t * waveScale);
            // Repeat wraps each part into [0,1): a speed of 0.3 with scale 2 and t 2 gives 1.2,
            // which is stored as 0.2.
            Vector4 offsetClamped = new Vector4(Mathf.Repeat(offset4.x, 1.0f), Mathf.Repeat(offset4.y, 1.0f), Mathf.Repeat(offset4.z, 1.0f), Mathf.Repeat(offset4.w, 1.0f));
            material.SetVector("_WaveOffset", offsetClamped);
        }
    }
}
