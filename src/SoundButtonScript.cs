/*
 * Sets one of UIManager's four volume hold flags on press, chosen by this object's name, and
 * clears all four on release. Letting go of any button therefore stops every adjustment
 * SettingPanel is making.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundButtonScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (name == "PlusMusic")
        {
            UIManager.SoundPlusMusic = true;
        }
        else if (name == "LessMusic")
        {
            UIManager.SoundLessMusic = true;
        }
        else if (name == "PlusSound")
        {
            UIManager.SoundPlusSound = true;
        }
        else if (name == "LessSound")
        {
            UIManager.SoundLessSound = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UIManager.SoundLessMusic = false;
        UIManager.SoundPlusMusic = false;
        UIManager.SoundLessSound = false;
        UIManager.SoundPlusSound = false;
    }
}
