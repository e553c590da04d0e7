/*
 * Controls the monster's animator. The object named MonsterM starts in the OnMon state, and public
 * methods move it to idle, play the move toward the girl, or open the game-over panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterNpc : MonoBehaviour
{

    private Animator ani;


    private void Awake()
    {
        ani = transform.GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        if(this.name== "MonsterM")
        {
            ani.SetBool("OnMon", true);
        }

    }

    private void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


   public void FinishOnMon()
    {
        ani.SetBool("IdleMon", true);

    }



    public void ShowMonsterGoToGril2()
    {
        transform.localScale = new Vector3(3, 3, 1);
        ani.SetBool("MoveToGrilIdle", true);
        // The sprite is hidden now and shown again by GoToGril2 one second later, so the enlarged
        // monster appears after a delay.
        Invoke("GoToGril2", 1f);
        transform.GetComponent<SpriteRenderer>().enabled = false;

    }

    private void GoToGril2()
    {
        transform.GetComponent<SpriteRenderer>().enabled = true;
    }



    public void MonsterGoToGrilFinish()
    {
        UIManager.manager.GameOverPanel.SetActive(true);
    }


}
