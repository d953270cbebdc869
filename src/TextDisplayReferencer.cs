/*
 * Implements IDisplayTextSetter by writing the given string into the assigned UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextDisplayReferencer : MonoBehaviour, IDisplayTextSetter
{
    public Text TextDisplay;

    public void SetDisplay(string text)
    {
        TextDisplay.text = text;
    }
}
