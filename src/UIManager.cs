/*
 * Drives the in-game dialog and interaction UI as a singleton that persists across scenes, reached
 * by other scripts through UIManager.manager. The interact button routes into exploring an item.
 * Exploring types the item's description one character at a time in a coroutine, waits for the
 * player to dismiss it, then grants any pending article through DefineInfo. Shared flags
 * (isDefine, isPlot, isLoadText, OverForIsRun, forIsOver) coordinate the button handlers with the
 * running coroutines. The Option objects form a choice panel whose buttons consume inventory
 * items, start plots or open the door. The remaining methods toggle menu panels, the fade overlay,
 * scene loads and a yes/no select panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; other scripts and this class itself (for example
    /// Option_ReturnButton) reach the UI through it.
    /// </summary>
    public static UIManager manager;

    [Header("GamePanel")]
    public GameObject InteractiveButton;                 //互动按钮
    public GameObject InteractiveButtonImage;            //交互按钮子图标
    public bool isUp;
    public bool isDown;
    public bool isLeft;
    public bool isRight;
    public string ExploreDescription;
    public Image InteractiveImage;
    public Sprite defineSprite;
    public Sprite ExploreSprite;                       //调查图片
    public Sprite TalkSprite;                          //对话图片
    public bool IsTalkWithNpc;
    /// <summary>
    /// Accumulates the characters typed so far; showDescription and DisplayOneByOne both use it and
    /// reset it to empty.
    /// </summary>
    string ItemText;

    public bool isCanExplore;                          //如果互动对象是物理还是剧情
    public bool isDefine;                              //用来判断玩家是否开启剧情 
    public bool OverForIsRun;                          //判断播放剧情时协同程序是否运行

    public bool isPlot;                                //现在的物品是否是剧情或调查
    public bool ItemIsUncle;                           //玩家点击的角色是否是UncleNpc角色
    public bool ThisTriggerIsUncle;
    public bool ThisTriggerIsGroDoor;                  //该物品是格罗斯的门
    public bool ThisTriggerIsPainting;

    public ArticleType aType;

    public GameObject Dialog;                           //对话UI    
    public GameObject OperationButton;                  //操作按钮
    public Image DialogImage;                           //对话框的图片
    public Text DialogInfoText;                         //对话内容文本
    public Text ExploreText;                            //调查文本

    public Sprite[] Avatar;

    public GameObject DialogYesButton;                  //剧情跳过按钮

    public GameObject[] Option;

    public ItemType iType;
    public DoorAni doorAni;

    public GameObject SelectPanel;//选择面板
    public Text SP_Option1;
    public Text SP_Option2;
    public bool SelectAnswerYes;
    public bool SelectAnswerNo;

    public GameObject gm_Occlusion;
    public GameObject getAritcle;

    [Header("UIPanel")]
    public GameObject UIPanel;                          //面板总UI
    public GameObject ArticlePanel;                   //主要功能UI：背包
    public GameObject DocumentPanel;                    //文档
    public GameObject SettingPanel;                     //设置UI
    public GameObject StorePanel;                       //笔记UI
    public GameObject GamePanel;                        //游戏界面UI

    [Header("SettingPanel")]
    static public bool SoundPlusMusic;
    static public bool SoundLessMusic;
    static public bool SoundPlusSound;
    static public bool SoundLessSound;

    [Header("GameOverPanel")]
    public GameObject GameOverPanel;                    //游戏结束面板
    public GameObject Occlusion;

    /// <summary>
    /// True while showDescription is typing; the interact buttons set it false to cut the typing
    /// short.
    /// </summary>
    bool isLoadText;
    /// <summary>
    /// Set by OverFor on a left mouse press to end whichever typing loop is running.
    /// </summary>
    bool forIsOver;
    void Awake()
    {
        // DontDestroyOnLoad keeps this object across scene loads, and whichever Awake runs last
        // owns the static reference.
        UIManager.manager = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        // The game panel starts hidden whenever this component starts.
        GamePanel.SetActive(false);
        SetUISize();
    }
    void Update()
    {

    }

    //设置UI大小
    public void SetUISize()
    {
    }

    //点击探索物品按钮
    public void ExploreItem()
    {
        // Option[0] is activated with every choice set in ShowOption, so exploring is ignored
        // while a choice is on screen.
        if (Option[0].activeSelf)
            return;
        // The character is told to idle before the plot or description begins.
        GameManager.manager.charactor.GetComponent<Charactor>().IdleInfo();
        if (ItemIsUncle)
        {
            PlotManager.manager.ShowPlot(PlotManager.Toy);
        }
        else
        {
            // Marks a pending confirmation, which DefineInfo consumes once the description is
            // dismissed or the interact button is pressed again.
            isDefine = true;
            if (ThisTriggerIsUncle)
                ShowOption("UncleNpc");
            if (ThisTriggerIsGroDoor)
                ShowOption("GroDoor");
            if (ThisTriggerIsPainting)
            {
                // This lookup depends on a scene object named passageway with a child named Aisle.
                GameObject.Find("passageway").transform.Find("Aisle").GetComponent<Aisle>().ExplorePainting();
                // Cleared so the painting is explored only once per trigger.
                ThisTriggerIsPainting = false;
            }
            if (iType == ItemType.OpenDoor)
            {
                doorAni.PlayAni();
            }
            else
            {
                // Stopping by name before starting restarts the description from its first
                // character, so two typing loops never run at once.
                StopCoroutine("showDescription");
                StartCoroutine("showDescription");
            }
        }
    }

    //互动按钮被按下
    public void InteractiveButtonOnClick()
    {
        // A pending article popup takes priority over every other use of the button.
        if (getAritcle.activeSelf)
            getAritcle.GetComponent<GetAritcle>().GetAritcleButton();
        else if (isLoadText)
        {
            // A press during typing only ends the typing; showDescription then shows the full
            // text.
            isLoadText = false;
        }
        else
        {
            if (isCanExplore)
            {
                if (Dialog.activeSelf)
                {
                    // OverForIsRun stays true for 0.2 s after typing ends, so a press in that
                    // window does not confirm yet.
                    if (isDefine && !OverForIsRun)
                    {
                        DefineInfo();
                    }
                }
                else
                {
                    ExploreItem();
                }
            }
            else
            {

                // For non-explorable interactions the press only confirms a pending DefineInfo.
                if (isDefine && !OverForIsRun)
                {
                    DefineInfo();
                }
            }
        }
    }
    //对话互动按钮被按下
    public void DialogInteractiveButton()
    {
        
        // While typing, or during its short wait afterwards, a press only ends the typing.
        if (isLoadText || OverForIsRun)
        {
            isLoadText = false;
        }
        else
        {
            if (isPlot)
            {
                // An open choice panel must be answered through its own buttons before the dialog
                // can close.
                if (Option[0].activeSelf)
                    return;
                // Clearing isPlot releases the WaitUntil in showDescription, which then runs
                // DefineInfo and hides the dialog.
                isPlot = false;
                foreach (GameObject g in Option)
                {
                    g.SetActive(false);
                }
            }
        }
    }

    //点击后确认信息
    public void DefineInfo()
    {
        // Cleared first, so a pending confirmation runs at most once even when it returns early.
        isDefine = false;
        if (aType != ArticleType.None)
        {
            // If the player already holds this article type, nothing is granted again and the
            // method just returns.
            foreach (ArticleType type in PlayerData.MyArticle)
            {
                if (type == aType)
                {
                    return;
                }
            }
                
            // The door key is not handed out directly; it goes through the small-key cabinet
            // choice, which is not reopened while a choice is already showing.
            if (aType == ArticleType.GroDoorKey)
            {
                if (!Option[0].activeSelf)
                {
                    ShowOption("DeoptGro2Cabinet");
                }
            }
            else
            {
                getAritcle.GetComponent<GetAritcle>().SetAritcleInfo(aType);
                // Reset so the same article is not offered again by later confirmations.
                aType = ArticleType.None;
            }
        }
    }

    //显示item的描述信息
    IEnumerator showDescription()
    {
        // Explore-text mode hides the portrait and dialog text, and hides the operation button
        // until the dialog closes.
        Dialog.SetActive(true);
        DialogImage.gameObject.SetActive(false);
        ExploreText.gameObject.SetActive(true);
        DialogInfoText.gameObject.SetActive(false);
        OperationButton.SetActive(false);
        forIsOver = false;
        isPlot = true;
        isLoadText = true;
        // OverFor runs alongside the loop to catch a mouse click that skips the typing.
        StartCoroutine("OverFor");
        OverForIsRun = true;
        // One character per 0.05 s, so a 40-character description takes about 2 s unless a click
        // (forIsOver) or a button press (isLoadText false) cuts it short.
        for (int i = 0; i < ExploreDescription.Length; i++)
        {
            ItemText += ExploreDescription[i].ToString();
            ExploreText.text = ItemText;
            if (forIsOver || !isLoadText)
            {
                forIsOver = false;
                break;
            }
            yield return new WaitForSeconds(0.05f);
        }
        isLoadText = false;
        ItemText = string.Empty;
        // Whether typing finished or was cut short, the full description ends up on screen.
        ExploreText.text = ExploreDescription;
        StopCoroutine("OverFor");
        // OverForIsRun is still true during this 0.2 s wait, so presses on either interact button
        // neither confirm nor close the dialog.
        yield return new WaitForSeconds(0.2f);
        OverForIsRun = false;
        // Waits until DialogInteractiveButton or an option handler clears isPlot.
        yield return new WaitUntil(() => { return !isPlot; });
        // InteractiveButtonOnClick may already have consumed the confirmation, in which case
        // isDefine is false here.
        if (isDefine && !OverForIsRun)
        {
            DefineInfo();
        }
        Debug.Log("隐藏dialog");
        Dialog.SetActive(false);
        OperationButton.SetActive(true);
        yield return null;
    }

    //显示界面
    public void ShowUIPanel()                                 //显示面板
    {
        // Opening the menu always lands on the article panel.
        UIPanel.SetActive(true);
        HideAllPanel();
        ArticlePanel.SetActive(true);
    }

    public void ShowArticlePanel()                            //显示包
    {
        HideAllPanel();
        ArticlePanel.SetActive(true);
    }
    public void ShowDocumentPanel()                           //显示文件夹
    {
        HideAllPanel();
        DocumentPanel.SetActive(true);
    }

    public void ShowSettingPanel()                            //显示设置
    {
        HideAllPanel();
        SettingPanel.SetActive(true);
    }

    public void ShowStorePanel()                              //显示笔记
    {
        HideAllPanel();
        StorePanel.SetActive(true);
    }

    //隐藏界面
    public void HideUIPanel()                                 //隐藏UI
    {
        UIPanel.SetActive(false);
        HideAllPanel();
    }

    //隐藏所有面板
    public void HideAllPanel()
    {
        // GamePanel and UIPanel itself are left as they are.
        ArticlePanel.SetActive(false);
        StorePanel.SetActive(false);
        DocumentPanel.SetActive(false);
        SettingPanel.SetActive(false);
    }

    public void OcclusionUpdate()
    {
        Occlusion.SetActive(true);
        Occlusion.GetComponent<Occlusion>().ShowOcclusion();
        // The overlay's info is hidden 1.5 s after it is shown.
        StartCoroutine(UpdateOcclusion());
    }
    IEnumerator UpdateOcclusion()
    {
        yield return new WaitForSeconds(1.5f);
        Occlusion.GetComponent<Occlusion>().HideOcclusionInfo();
        yield return null;
    }

    public void HideOcclusion()
    {
        Occlusion.SetActive(true);
        // Starts fully opaque black; Invoke finds InvokHideOcclusion by its name one second later,
        // so the two names must stay in sync.
        Occlusion.GetComponent<Occlusion>().OcclusionColor.color = new Color(0, 0, 0, 1);
        Invoke("InvokHideOcclusion", 1.0f);
    }
    void InvokHideOcclusion()
    {
        Occlusion.GetComponent<Occlusion>().HideOcclusionInfo();
    }

    //剧情根据优先级来使用面板，图片只加载一次
    public void SetDialog(Sprite Dialogimage, string DialogInfo)
    {
        // A null sprite keeps the portrait already shown, so consecutive lines can pass the image
        // only once.
        if (Dialogimage == null)
        {
        }
        else
        {
            DialogImage.sprite = Dialogimage;
        }
        // The portrait's visibility picks the target: with it active the text goes to
        // DialogInfoText, otherwise to ExploreText.
        if (DialogImage.gameObject.activeSelf)
            StartCoroutine(DisplayOneByOne(DialogInfoText, DialogInfo));
        else
        {
            StartCoroutine(DisplayOneByOne(ExploreText, DialogInfo));
        }
    }

    //剧情信息，逐字显示
    IEnumerator DisplayOneByOne(Text text, string Description)
    {
        // Both text fields are hidden and only the target is shown again, so the two never display
        // at once.
        DialogInfoText.gameObject.SetActive(false);
        ExploreText.gameObject.SetActive(false);
        text.gameObject.SetActive(true);
        isPlot = true;
        // The confirm button stays hidden until the whole line is shown.
        DialogYesButton.SetActive(false);
        forIsOver = false;
        ItemText = string.Empty;
        StartCoroutine("OverFor");
        // Unlike showDescription, this loop ends early only on a mouse click (forIsOver); it does
        // not check isLoadText.
        for (int i = 0; i < Description.Length; i++)
        {
            ItemText += Description[i].ToString();
            text.text = ItemText;
            if (forIsOver)
            {
                forIsOver = false;
                break;
            }
            yield return new WaitForSeconds(0.05f);
        }
        // Stopping by name also ends the click watcher when the text finished without a click.
        StopCoroutine("OverFor");
        DialogYesButton.SetActive(true);
        ItemText = string.Empty;
        text.text = Description;
        yield return null;
    }
    /// <summary>
    /// Polls once per frame and ends after the first left mouse press, setting forIsOver for the
    /// typing loop to read on its next step.
    /// </summary>
    IEnumerator OverFor()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                forIsOver = true;
                break;
            }
            yield return null;
        }
        yield return null;
    }


    //场景加载
    //返回首页
    public void LoadScenceMenu()
    {
        // Loads the StartUpCode scene asynchronously; this object survives into it.
        SceneManager.LoadSceneAsync("StartUpCode");
    }

    //显示选择--所有
    public void ShowOption(string name)
    {
        // With an empty inventory only the GroDoor case shows anything (Option[4] plus the
        // Option[0] panel); UncleNpc and DeoptGro2Cabinet show nothing.
        if(PlayerData.MyArticle.Count<1)
        {
            if (name == "GroDoor")
            {
                Debug.Log("显示选择");
                Option[4].SetActive(true);
                Option[0].SetActive(true);
            }
        }
       else if (name == "UncleNpc")
        {
            // Option[1] pairs with Adrenaline and Option[2] with the tablets; one button appears
            // per item held, and nothing appears if neither is held.
            if (PlayerData.MyArticle.Contains(ArticleType.Adrenaline) && PlayerData.MyArticle.Contains(ArticleType.PropranololHydrochlorideTablets))
            {
                Option[1].SetActive(true);
                Option[2].SetActive(true);
                Option[0].SetActive(true);
                Debug.Log("弹出选择框");
            }
            else if (PlayerData.MyArticle.Contains(ArticleType.Adrenaline))
            {
                Option[1].SetActive(true);
                Option[0].SetActive(true);
                Debug.Log("弹出肾上腺素选择框");
            }
            else if (PlayerData.MyArticle.Contains(ArticleType.PropranololHydrochlorideTablets))
            {
                Option[2].SetActive(true);
                Option[0].SetActive(true);
                Debug.Log("弹出PHT选择框");
            }
        }
        else if (name == "DeoptGro2Cabinet")//验证小钥匙
        {
            // Option[3] is offered only while the small key is held.
            if (PlayerData.MyArticle.Contains(ArticleType.SmallKey))
            {
                Option[3].SetActive(true);
                Option[0].SetActive(true);
            }
        }
        else if (name == "GroDoor")
        {
            Debug.Log("显示选择");
            // Option[4] appears in every GroDoor case; Option[5] is added when pliers are held and
            // Option[6] when the door key is held.
            if(PlayerData.MyArticle.Contains(ArticleType.Pliers)&& PlayerData.MyArticle.Contains(ArticleType.GroDoorKey))
            {
                Option[4].SetActive(true);
                Option[5].SetActive(true);
                Option[6].SetActive(true);
                Option[0].SetActive(true);
            }
            else if(PlayerData.MyArticle.Contains(ArticleType.GroDoorKey))
            {
                Option[6].SetActive(true);
                Option[4].SetActive(true);
                Option[0].SetActive(true);
            }
            else if(PlayerData.MyArticle.Contains(ArticleType.Pliers))
            {
                Option[4].SetActive(true);
                Option[5].SetActive(true);
                Option[0].SetActive(true);
            }
            else
            {
                Option[4].SetActive(true);
                Option[0].SetActive(true);
            }
        }
    }
    public void Option_AdrenButton()
    {
        foreach (GameObject g in Option)
        {
            g.SetActive(false);
        }
        // The chosen item is removed from the article panel as the choice is made.
        ArticlePanel.GetComponent<ArticlePanel>().RemoveAritcleItem(ArticleType.Adrenaline);
        // Ends the description's wait and typing, so only the plot closes the dialog.
        StopCoroutine("showDescription");
        isLoadText = false;
        OverForIsRun = false;
        PlotManager.manager.ShowPlot(PlotManager.Adrenaline);
        this.isDefine = false;
        GameData.data.ExploreButtonIsOpen = true;
    }
    public void Option_PHTButton()
    {
        foreach (GameObject g in Option)
        {
            g.SetActive(false);
        }
        ArticlePanel.GetComponent<ArticlePanel>().RemoveAritcleItem(ArticleType.PropranololHydrochlorideTablets);
        // Ends the description's wait and typing, so only the plot closes the dialog.
        StopCoroutine("showDescription");
        isLoadText = false;
        OverForIsRun = false;
        PlotManager.manager.ShowPlot(PlotManager.PHT);
        this.isDefine = false;
        GameData.data.ExploreButtonIsOpen = true;
    }
    public void Option_SmallKeyButton()
    {
        // Closes the choice and the dialog first, so the door key popup is the only thing left on
        // screen.
        Option_ReturnButton();
        getAritcle.GetComponent<GetAritcle>().SetAritcleInfo(ArticleType.GroDoorKey);
        // Together with the line above, this trades the small key for the door key.
        ArticlePanel.GetComponent<ArticlePanel>().RemoveAritcleItem(ArticleType.SmallKey);
        isDefine = false;
        isPlot = false;
        GameData.data.ExploreButtonIsOpen = true;
    }
    /// <summary>
    /// Shared ending of the three door choices: closes the choice, clears the door trigger and
    /// starts the door's Open animation.
    /// </summary>
    void OpenGroDoor()
    {
        Option_ReturnButton();
        ThisTriggerIsGroDoor = false;
        isDefine = false;
        isPlot = false;
        GameData.data.ExploreButtonIsOpen = true;
        // Depends on an object named ScenceManager whose ScenceManager component holds GroDoor,
        // with an Animator bool named Open.
        GameObject.Find("ScenceManager").GetComponent<ScenceManager>().GroDoor.GetComponent<Animator>().SetBool("Open", true);
    }
    public void Option_Attack()
    {//攻击关门
        // Opening by attack consumes no item.
        OpenGroDoor();
        
    }
    public void Option_Pliers()
    {//使用钳子
        ArticlePanel.GetComponent<ArticlePanel>().RemoveAritcleItem(ArticleType.Pliers);
        OpenGroDoor();
    }
    public void Option_GroDoorKey()
    {//使用格罗斯门钥匙
        ArticlePanel.GetComponent<ArticlePanel>().RemoveAritcleItem(ArticleType.GroDoorKey);
        OpenGroDoor();
    }
    public void Option_ReturnButton()//返回按钮
    {
        Debug.Log("隐藏选择界面");
        foreach (GameObject g in Option)
        {
            g.SetActive(false);
        }
        // Clearing isPlot also releases a waiting showDescription, which then hides the dialog
        // without granting anything because isDefine is false.
        isDefine = false;
        isPlot = false;
        manager.Dialog.SetActive(false);
        manager.OperationButton.SetActive(true);
        
    }
    //重新开始
    public void RestartButton()
    {
        // The inventory is cleared before the current scene reloads by name.
        ArticlePanel.GetComponent<ArticlePanel>().ClearAritcle();
        SceneManager.LoadSceneAsync(Application.loadedLevelName);
    }

    public void NextChapter()
    {
        // Only the pharmacy scene has a following chapter, depot; from any other scene this does
        // nothing.
        if (Application.loadedLevelName == "pharmacy")
        {
            SceneManager.LoadSceneAsync("depot");
            ArticlePanel.GetComponent<ArticlePanel>().ClearAritcle();
        }
        else
        {
        }
    }

    public void SetSelectInfo(string Text1,string Text2)
    {
        SelectPanel.SetActive(true);
        // Both answers are reset each time the panel opens; SelectYes and SelectNo then leave
        // their flag set until the next call.
        SelectAnswerYes = false;
        SelectAnswerNo = false;
        SP_Option1.text = Text1;
        SP_Option2.text = Text2;
    }
    public void SelectYes()
    {
        SelectAnswerYes = true;
    }
    public void SelectNo()
    {
        SelectAnswerNo = true;
    }
}
