/*
 * Animates the uncle NPC. AniToIdle turns on the drugstore's monsterTrigger, sets idle and places
 * the uncle at a fixed point. AniToRightMove sets the right move and retries every two seconds
 * while the animator is disabled.
 */
using UnityEngine;
public class UncleNpc : MonoBehaviour
{

    private Animator ani;
    // Start is called before the first frame update
    void Start()
    {
        ani = transform.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        
    }

    void Update()
    {
        
    }

    //当撞倒箱子的时候动画切换
    public void AniToIdle()
    {
        GameObject.Find("drugstore").transform.Find("monsterTrigger").gameObject.SetActive(true);
        ani.SetBool("Idle", true);
        transform.position = new Vector3(-4.88f, 1.9f, 0f);

    }

    public void AniToRightMove()
    {
        if (ani.enabled)
        {
            ani.SetBool("RightMove", true);
        }
        else
        {
            Invoke("AniToRightMove", 2f);
        }
    }


}
