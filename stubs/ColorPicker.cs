// Stand-in for the colour-picker UI control (ColorPicker), not the control itself: it holds the
// colour that the player picked; nothing is drawn.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    public Color CurrentColor { get; set; } = Color.white;
}
