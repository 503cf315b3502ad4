/*
 * Colours a slider's fill with a shader gradient that follows the slider's value. Awake finds the
 * fill Image, gives it its own material, subscribes to value changes, and applies the current
 * value once so the fill is right before the first change. Each value becomes the material's
 * _GradientOffsets vector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Framework.Windows.Behaviours
{
    [RequireComponent(typeof(Slider))]
    public class SliderGradientHelper : MonoBehaviour
    {
        [SerializeField] private Vector4 gradientOffsets;
        [SerializeField] private float gradientScaleFactor;
        
        private Image fillImage;
        
        private void Awake()
        {
            var slider = GetComponent<Slider>();
            fillImage = slider.fillRect.GetComponent<Image>();
            // A copy of its own, so sliders whose fills share a material each show their value.
            fillImage.material = new Material(fillImage.material);
            slider.onValueChanged.AddListener(OnSliderChange);
            OnSliderChange(slider.value);
        }

        private void OnSliderChange(float value)
        {
            Vector4 gradientOffsetsToSet = gradientOffsets;
            // Below full, the offsets scale with the unfilled fraction. For example, value 0.25
            // with scale factor 2 gives 0.75 * 2 = 1.5 times gradientOffsets. At full, the raw
            // offsets are used rather than (1 - 1) = 0, which would give a zero vector.
            if (!Mathf.Approximately(value, 1f))
            {
                gradientOffsetsToSet = (1 - value) * gradientScaleFactor * gradientOffsets;
            }

            fillImage.material.SetVector("_GradientOffsets", gradientOffsetsToSet);
        }
    }
}
