/*
 * Gives a gradient Image its own material copy and keeps its four corner colours drifting. Awake
 * clones the shared material and records its corner colours as the base. A coroutine started on
 * enable repeatedly picks a random offset per corner and blends from the current colours toward
 * the base scaled by that offset over animationTime seconds. Disabling stops the coroutine,
 * re-enabling starts a fresh cycle from whatever colours remain, and destroying the component
 * destroys the copy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Animations
{
    [RequireComponent(typeof(Image))]
    public class WindowGradientAnimator : MonoBehaviour
    {
        /// <summary>
        /// Largest fractional change per corner: with 0.2, each RGB channel is multiplied by a
        /// random factor from 0.8 to 1.2 of its base value, then clamped to 0..1.
        /// </summary>
        [SerializeField] private float colorRange;
        [SerializeField] private float animationTime;

        private Coroutine animationCoroutine;
        private Color[] startingColors;
        private readonly string[] colorsFields =
        {
            "_BottomLeftColor",
            "_BottomRightColor",
            "_TopLeftColor",
            "_TopRightColor",
        };

        private void Awake()
        {
            var image = GetComponent<Image>();
            var commonMaterial = image.material;
            // Without a copy, changing colours would change every Image that shares the material.
            CopyMaterial(image, commonMaterial);

            startingColors = new Color[colorsFields.Length];
            // Read from the shared material, which matches the copy at this point, so every target
            // varies around the original colours instead of drifting further each cycle.
            SaveCurrentColors(commonMaterial, ref startingColors);
        }

        private void CopyMaterial(Image image, Material material)
        {
            // Only the four corner colours and the two vectors are carried over; any other shader
            // properties keep the shader's defaults.
            image.material = new Material(material.shader);

            image.material.SetColor("_BottomLeftColor", material.GetColor("_BottomLeftColor"));
            image.material.SetColor("_BottomRightColor", material.GetColor("_BottomRightColor"));
            image.material.SetColor("_TopLeftColor", material.GetColor("_TopLeftColor"));
            image.material.SetColor("_TopRightColor", material.GetColor("_TopRightColor"));

            image.material.SetVector("_GradientOffsets", material.GetVector("_GradientOffsets"));
            image.material.SetVector("_UVRanges", material.GetVector("_UVRanges"));
        }

        private void SaveCurrentColors(Material material, ref Color[] currentColors)
        {
            for (int i = 0; i < colorsFields.Length; i++)
            {
                currentColors[i] = material.GetColor(colorsFields[i]);
            }
        }

        private void OnEnable()
        {
            if (animationCoroutine == null)
            {
                animationCoroutine = StartCoroutine(AnimateColors());
            }
        }

        private IEnumerator AnimateColors()
        {
            var material = GetComponent<Image>().material;

            var currentColors = new Color[colorsFields.Length];
            var currentColorOffset = new float[colorsFields.Length];

            while (true)
            {
                for (int i = 0; i < currentColorOffset.Length; i++)
                {
                    currentColorOffset[i] = Random.Range(-colorRange, colorRange);
                }

                float currentTime = 0;
                // Each cycle starts from the colours actually on the material, so a cycle cut
                // short by disabling resumes without a jump.
                SaveCurrentColors(material, ref currentColors);

                var targetColors = new Color[colorsFields.Length];

                for (int i = 0; i < colorsFields.Length; i++)
                {
                    // Example: a base red of 0.5 with an offset of 0.3 gives 0.65; alpha is always
                    // forced to 1.
                    targetColors[i] = new Color(
                        Mathf.Clamp01(startingColors[i].r * (1f + currentColorOffset[i])),
                        Mathf.Clamp01(startingColors[i].g * (1f + currentColorOffset[i])),
                        Mathf.Clamp01(startingColors[i].b * (1f + currentColorOffset[i])),
                        1f
                    );
                }

                while (currentTime < animationTime)
                {
                    for (int i = 0; i < colorsFields.Length; i++)
                    {
                        material.SetColor(
                            colorsFields[i],
                            Color.Lerp(
                                currentColors[i], 
                                targetColors[i], 
                                currentTime / animationTime
                            )
                        );
                    }

                    // Advances by scaled frame time, so the blend follows Time.timeScale; the Min
                    // clamp keeps currentTime from passing animationTime.
                    currentTime = Mathf.Min(animationTime, currentTime + Time.deltaTime);
                    yield return null;
                }
            }
        }

        private void OnDisable()
        {
            StopCoroutine(animationCoroutine);
            animationCoroutine = null;
        }

        private void OnDestroy()
        {
            // The per-instance copy made in Awake is not freed with the object.
            Destroy(GetComponent<Image>().material);
        }
    }
}
