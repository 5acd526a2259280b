/*
 * Shows player magic on a UI slider; SetMaxMagic sets the range and fills it, and SetMagic moves
 * the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicBar : MonoBehaviour
{
    public Slider slider;
    public Image fill;

    public void SetMaxMagic(int magic)
    {
        slider.maxValue = magic;
        slider.value = magic;
    }

    public void SetMagic(int magic)
    {
        slider.value = magic;
    }
}
