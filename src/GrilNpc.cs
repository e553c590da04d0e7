/*
 * Sets the girl NPC's starting animator bool from its GameObject name (GrilNpcM or GrilNpc).
 * Public methods swap its sprite, move it to the GrilRest marker, advance its animator or destroy
 * it.
 */
using UnityEngine;

public class GrilNpc : MonoBehaviour
{
    private Animator ani;
    public Sprite Rest;
    public Sprite FallDown;
    public Sprite DownIdle;

    // Start is called before the first frame update
    void Start()
    {
        // ani is cached only here, so the methods that use it must not run before Start.
        ani = transform.GetComponent<Animator>();

        if(this.name== "GrilNpcM")
        {
            ani.SetBool("MoveOnM", true);
        }
        else if(this.name== "GrilNpc")
        {
            ani.SetBool("LeftIdle", true);
        }

    }

    // Update is called once per frame
    void Update()
    {

       

    }


    //男孩走到女孩旁边，女孩显示对话动画
    public void ShowTalkWithSirAni()
    {
        ani.SetBool("Talk", true);
        
    }

    //女孩跑动动画结束
    public void RunAwayFinish()
    {
        // Destroys the whole GameObject; references held elsewhere compare equal to null
        // afterwards.
        Destroy(this.gameObject);
    }

    public void ShowRest()
    {
        transform.GetComponent<SpriteRenderer>().sprite = Rest;
        this.transform.position = GameObject.Find("ScenceManager").GetComponent<ScenceManager>().GrilRest.transform.position;
        // Re-enabling the collider makes it take part in trigger and collision checks again at the
        // rest position.
        transform.GetComponent<Collider2D>().enabled=true;
    }

    public void FallDownInfo()
    {
        transform.GetComponent<SpriteRenderer>().sprite = FallDown;
    }

    public void FacingSirInfo()
    {
        transform.GetComponent<SpriteRenderer>().sprite = DownIdle;
    }


    //女孩到达岩浆边动画
    public void FinishMoveOnM()
    {
        ani.SetBool("LeftIdle", true);
    }

}
