/*
 * Turns presses on the four on-screen arrow buttons into UIManager direction flags, picking the
 * flag by this object's name. A press sets the flag and a release clears it, then tells the
 * controlled character to go idle with that name, so the flag stays true for as long as the
 * pointer is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonsScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
    Transform m_transform;

    void Start()
    {
        m_transform = transform;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_transform.name == "Up")
        {
            UIManager.manager.isUp = true;
        }
        if (m_transform.name == "Down")
        {
            UIManager.manager.isDown = true;
        }
        if (m_transform.name == "Left")
        {
            UIManager.manager.isLeft = true;
        }
        if (m_transform.name == "Right")
        {
           UIManager.manager.isRight = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (m_transform.name == "Up")
        {
            UIManager.manager.isUp = false;
        }
        if (m_transform.name == "Down")
        {
            UIManager.manager.isDown = false;
        }
        if (m_transform.name == "Left")
        {
            UIManager.manager.isLeft = false;
        }
        if (m_transform.name == "Right")
        {
            UIManager.manager.isRight = false;
        }
        // This runs for any button name, including names that set no flag.
        GameManager.manager.charactor.GetComponent<Charactor>().SetIdle(m_transform.name);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

    }
}
