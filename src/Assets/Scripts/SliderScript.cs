/*
 * Shows a fixed title and starting value on two labels; ValueChange rewrites the value label with
 * each number it receives.
 */
using UnityEngine;
using TMPro;

public class SliderScript: MonoBehaviour
{
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI ValueText;

    public string title;
    public float value;

    void Start()
    {
        TitleText.text = title;
        ValueText.text = value.ToString(); ;
    }

    public void ValueChange(float val)
    {
        ValueText.text = val.ToString();
    }
}
