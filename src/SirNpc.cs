/*
 * Drives the boy NPC. Each time it is enabled, its GameObject name sets the animator: SirNpcP gets
 * GoBonfire and SirNpcM gets MoveOnM. Public methods hide the Iron object, set idle or facing
 * states, start the Patio plot, make the girl face it, or hand control to the character
 * GameManager finds.
 */
using UnityEngine;

public class SirNpc : MonoBehaviour
{
    private Animator ani;

    private void Awake()
    {
        ani = transform.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
      
    }


    private void OnEnable()
    {
        
        if(this.name=="SirNpcP")
        {
            ani.SetBool("GoBonfire", true);
        }
        else if(this.name == "SirNpcM")
        {
            
            ani.SetBool("MoveOnM", true);
        }
    }

    public void GetIron()
    {
        GameObject.Find("ScenceManager").GetComponent<ScenceManager>().Iron.SetActive(false);
    }


    //拿铁条动画结束
    public void FinishGetIron()
    {
        ani.SetBool("Idle", true);

    }


    //去往摇曳的火动画
    public void GoBonfireMoveFinish()
    {
        ani.SetBool("Idle", true);
        PlotManager.manager.ShowPlot(PlotManager.Patio);
    }


    //刺刀男孩走向刺刀动画
    public void FinishMoveOnM()
    {
        

        //男孩动画结束，角色切换
        GameManager.manager.FindOperateCharactor();
        // FindOperateCharactor runs first so that charactor refers to the new character before its
        // sprite is shown and this NPC is deactivated.
        GameManager.manager.charactor.GetComponent<SpriteRenderer>().enabled = true;
        ani.gameObject.SetActive(false);

        
    }

    //男孩到达岩浆边动画
    public void FinishMoveToGril()
    {
        ani.SetBool("FacingGril", true);

    }

    public void GirlFacingSir()
    {
        GameObject.Find("ScenceManager").GetComponent<ScenceManager>().GrilNpcS.GetComponent<GrilNpc>().FacingSirInfo();

    }

}
