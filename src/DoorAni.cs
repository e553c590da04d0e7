/*
 * Drives a door: the Animator starts disabled except on "GroDoor", PlayAni turns it on, and
 * OpenDoor swaps which collider object is active and hides the "Interaction" child.
 */
using UnityEngine;

public class DoorAni : MonoBehaviour
{
    public GameObject Collider1;
    public GameObject Collider2;

    //문 애니메이션
    private Animator ani;

    void Start()
    {
        // PlayAni and SetGroDoorTrigger use ani, so they depend on Start having run first.
        ani = transform.GetComponent<Animator>();
        if(this.name != "GroDoor")
            ani.enabled = false;
    }

    void Update()
    {
        
    }
    public void PlayAni()
    {
        ani.enabled = true;

    }
    public void OpenDoor()
    {
        Collider1.SetActive(false);
        Collider2.SetActive(true);
        UIManager.manager.isDefine = false;
        transform.Find("Interaction").gameObject.SetActive(false);
    }
    public void SetGroDoorTrigger()
    {
        transform.Find("Interaction").gameObject.SetActive(false);
        transform.Find("Stairs").gameObject.SetActive(true);
        ani.SetBool("OpenIdle", true);
    }
}
