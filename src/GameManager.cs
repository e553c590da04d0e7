/*
 * Scene-persistent singleton that tracks the controlled character object, holds the music and
 * sound sources, and routes picked-up articles to the article panel.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager manager;
    public GameObject charactor;
    public AudioSource Music;
    public AudioSource Sound;
    #region 私有变量

    private GameObject[] charactors;
    #endregion
    private void Awake()
    {
        manager = this;
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        
    }

    
    /// <summary>
    /// Test hooks: G shows the monster plot and F re-selects the operated character.
    /// </summary>
    void Update()
    {

        //测试
        if(Input.GetKeyDown(KeyCode.G))
        {
            PlotManager.manager.ShowPlot(PlotManager.Monster);
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            FindOperateCharactor();
        }
    }
    /// <summary>
    /// 寻找当前操作角色
    /// </summary>
    public void FindOperateCharactor()
    {
        // Scans every object tagged Charactor. If several have IsOperate set, the last one found
        // wins. If none does, charactor keeps its previous value.
        charactors = GameObject.FindGameObjectsWithTag("Charactor");
        foreach (GameObject charactor in charactors)
        {
            if (charactor.GetComponent<Charactor>().IsOperate)
            {
                this.charactor = charactor;
            }
        }
    }

    /// <summary>
    /// 拾取物品
    /// </summary>
    public void GetAritcle(ArticleType type)
    {
        Debug.Log("获取任务物品:" + type);
        if (type == ArticleType.Pliers)
        {
            // Pliers are also removed from the scene before being added to the panel.
            GameObject.Find("ScenceManager").GetComponent<ScenceManager>().Pliers.SetActive(false);
        }
        UIManager.manager.ArticlePanel.GetComponent<ArticlePanel>().AddAritcleItem(type);
    }
}
