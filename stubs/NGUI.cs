// A plain stand-in for NGUI's UILabel and UISlider, not NGUI itself: the values the scripts set, nothing drawn.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    public int numberOfSteps;
    float value;

    /// <summary>0 to 1, snapped to the steps when there are more than one.</summary>
    public float sliderValue
    {
        get { return value; }
        set
        {
            this.value = Math.Clamp(value, 0, 1);
            if (numberOfSteps > 1)
                this.value = (float)Math.Round(this.value * (numberOfSteps - 1)) / (numberOfSteps - 1);
        }
    }
}
