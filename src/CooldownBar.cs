/*
 * Drives a UI slider for the magic cooldown and tints its fill from a gradient by how full the
 * slider is.
 */
using UnityEngine;
using UnityEngine.UI;
public class CooldownBar : MonoBehaviour
{
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void SetMaxCooldown(int delay)
    {
        slider.maxValue = delay;
        slider.value = delay;

        fill.color = gradient.Evaluate(1f);
    }

    public void SetCooldown(int delay)
    {
        slider.value = delay;

        fill.color = gradient.Evaluate(slider.normalizedValue);
    }
}
