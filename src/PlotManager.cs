/*
 * Plays the scripted story scenes of the drugstore and depot levels as coroutines. ShowPlot maps a
 * name constant to one coroutine. Each coroutine opens the dialog and hides the operation buttons.
 * It then feeds the entries of one Plot asset to UIManager.SetDialog, waiting for
 * UIManager.manager.isPlot to read false before the next entry, and restores the UI at the end.
 * Entries of type Animator or select act as stage cues or choices instead of lines. The coroutines
 * share the scenceManager reference, and only showUncleWithGril1 and ShowSirOnAisle look it up, so
 * one of those must run first in a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlotManager : MonoBehaviour {

    /// <summary>
    /// Static handle other scripts use to call ShowPlot; it is assigned in Start, so it is null
    /// until this component's Start has run.
    /// </summary>
    public static PlotManager manager;
    /// <summary>
    /// Plot assets whose plotInfo lists are played in order; each coroutine reads exactly one of
    /// them.
    /// </summary>
    [Header("Plot")]
    public Plot Drugstore_UncleWithGril1;
    public Plot Drugstore_UncleWithGrilToAdrenaline;
    public Plot Drugstore_UncleWithGrilToPHT;
    public Plot Drugstore_UncleWithGrilToy;
    public Plot Drugstore_UncleWithMonster;
    public Plot Drugstore_UncleRunAway;
    public Plot Depot_SirOnAisle;
    public Plot Depot_SirLeaveAisle;
    public Plot Depot_SirWithGrilTalk;
    public Plot Depot_SirWithGrilTalkOnMo;
    public Plot Depot_SirWithGrilTalkOnSe;
    public Plot Depot_SirOnPatio;

    /// <summary>
    /// Names accepted by ShowPlot; any other string starts nothing. Depot_SirWithGrilTalkOnMo has
    /// no name here and is reached only from ShowSirAndGrilTalk.
    /// </summary>
    [Header("PlotConstString")]
    public const string Adrenaline = "UncleWithGrilToAdrenaline";
    public const string PHT = "UncleWithGrilToPHT";
    public const string Toy = "UncleWithGrilToy";
    public const string Monster = "UncleWithMonster";
    public const string Gril = "UncleWithGril";
    public const string RunAway = "UncleRunAway";

    // 厂房剧情
    public const string OnAisle = "SirOnAisle";
    public const string LeaveAisle = "SirLeaveAisle";
    public const string Talk = "SirWithGrilTalk";
    public const string TalkSecond = "SirWithGrilTalkOnSe";
    public const string Patio = "SirOnPatio";

    /// <summary>
    /// Scene's ScenceManager, looked up by showUncleWithGril1 and ShowSirOnAisle and used by every
    /// other coroutine without a lookup of its own.
    /// </summary>
    private ScenceManager scenceManager;

    /// <summary>
    /// Set false when a choice opens and true by set1sAfter three seconds later, which ends the
    /// choice wait.
    /// </summary>
    private bool is1sAfter;
    void Start () {
        manager = this;
    }
    private void OnEnable()
    {
    }
    void Update () {
    }
    /// <summary>
    /// Starts at most one coroutine per call by comparing PlotInfo with the constants; e.g.
    /// "UncleWithGril" runs showUncleWithGril1. Calls are not queued, so two plots started close
    /// together run interleaved.
    /// </summary>
    public void ShowPlot(string PlotInfo)
    {
        if (PlotInfo == PlotManager.Adrenaline)
        {
            StartCoroutine(showUncleWithGrilToAdrenaline());
        }
        else if (PlotInfo == PlotManager.PHT)
        {
            StartCoroutine(showUncleWithGrilToPHT());
        }
        else if (PlotInfo == PlotManager.Toy)
        {
            StartCoroutine(showUncleWithGrilToy());
        }
        else if (PlotInfo == PlotManager.Monster)
        {
            StartCoroutine(showUncleWithMonster());
        }
        else if (PlotInfo == PlotManager.Gril)
        {
            StartCoroutine(showUncleWithGril1());
        }
        else if (PlotInfo == PlotManager.RunAway)
        {
            StartCoroutine(ShowUncleRunAway());
        }
        else if (PlotInfo == PlotManager.OnAisle)
        {
            StartCoroutine(ShowSirOnAisle());
        }
        else if (PlotInfo == PlotManager.LeaveAisle)
        {
            StartCoroutine(ShowSirLeaveAisle());
        }
        else if (PlotInfo == PlotManager.Talk)
        {
            StartCoroutine(ShowSirAndGrilTalk());
        }
        else if (PlotInfo == PlotManager.TalkSecond)
        {
            StartCoroutine(ShowSirTalkOnSecond());
        }
        else if (PlotInfo == PlotManager.Patio)
        {
            StartCoroutine(ShowSirOnPatio());
        }
    }
    /// <summary>
    /// Opening drugstore plot: finds ScenceManager, shows the game panel and applies the life
    /// change before the first line appears.
    /// </summary>
    IEnumerator showUncleWithGril1()
    {
        scenceManager = GameObject.Find("ScenceManager").GetComponent<ScenceManager>();
        UIManager.manager.HideOcclusion();
        // 打开UI和操纵按钮
        UIManager.manager.GamePanel.SetActive(true);
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        PlayerData.data.AddCharaLife(0, -3);
        // 关闭女孩的Animator
        GameManager.manager.charactor.GetComponent<Animator>().enabled = false;
        // 设置女孩的图，左右方向有不同的可能性
        GameManager.manager.charactor.GetComponent<SpriteRenderer>().sprite = scenceManager.GirlRightIdleImage;
        // The girl's Animator is off during the loop so the sprites set by hand stay visible, and
        // it is switched back on after the last line. The uncle swap and left-facing sprite run
        // after every line, so only the first pass changes anything.
        foreach (PlotInfo plotInfo in Drugstore_UncleWithGril1.plotInfo)
        {
            // Avatar is indexed by the entry's CharactorType value, so the Avatar array order must
            // follow that enum.
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            // The lambda is re-evaluated every frame, so each line holds the coroutine until
            // isPlot reads false.
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
            //播放药店里发生的事情
            GameObject.Find("drugstore").transform.Find("Uncle1").gameObject.SetActive(false);
            GameObject.Find("drugstore").transform.Find("Uncle").gameObject.SetActive(true);
            // 设置女孩的图，左右方向有不同的可能性
            GameManager.manager.charactor.GetComponent<SpriteRenderer>().sprite = scenceManager.GirlLeftIdleImage;
        }
        //女孩的Animator接管人物
        GameManager.manager.charactor.GetComponent<Animator>().enabled = true;
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        yield return null;
    }
    /// <summary>
    /// Losing branch: after the lines it fades out the uncle's item sprite, changes life and
    /// spirit, waits one second and shows the game over panel.
    /// </summary>
    IEnumerator showUncleWithGrilToAdrenaline()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        foreach (PlotInfo plotInfo in Drugstore_UncleWithGrilToAdrenaline.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        //关闭大叔拿注射器的图片的显示,瞬间关闭,分20块,等待1秒
        while (scenceManager.UncleItem.GetComponent<SpriteRenderer>().color.a > 0)
        {
            // Alpha drops by Time.deltaTime per step, so from 1 it reaches 0 once the step times
            // add up to about one second; RGB is reset to white on every step.
            scenceManager.UncleItem.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, scenceManager.UncleItem.GetComponent<SpriteRenderer>().color.a - Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
        //减少生命值2
        PlayerData.data.AddCharaLife(0, -2);
        //精神力降为0 游戏结束
        PlayerData.data.AddCharaSpirit(1, -3);
        yield return new WaitForSeconds(1f);
        UIManager.manager.GameOverPanel.SetActive(true);
        UIManager.manager.GamePanel.SetActive(false);
        Debug.Log("大叔死亡,小女孩精神力为0,游戏结束");
        yield return null;
    }
    /// <summary>
    /// Healing branch: ShowUncleNpc and UncleNpcMove are scheduled with Invoke by method name, so
    /// renaming either method stops it from running.
    /// </summary>
    IEnumerator showUncleWithGrilToPHT()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        //出现受惊大叔npc
        Invoke("ShowUncleNpc", 5f);
        // ShowUncleNpc fires five seconds after this plot starts, however far the dialogue has got
        // by then.
        foreach (PlotInfo plotInfo in Drugstore_UncleWithGrilToPHT.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        // The uncle starts moving five seconds after the last line closes, by which time this
        // coroutine has already finished.
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        //增加生命值2
        PlayerData.data.AddCharaLife(0, 2);
        //大叔移动
        Invoke("UncleNpcMove", 5f);
        yield return null;
    }
    /// <summary>
    /// Swaps the uncle's item object for the uncle NPC; called by name through Invoke.
    /// </summary>
    private void ShowUncleNpc()
    {
        scenceManager.UncleItem.SetActive(false);
        scenceManager.UncleNpc.SetActive(true);
    }
    private void UncleNpcMove()
    {
        scenceManager.UncleNpc.GetComponent<UncleNpc>().AniToRightMove();
    }
    /// <summary>
    /// The uncle's Animator is disabled so UncleNpcTalkImage stays shown while the lines play, and
    /// it is re-enabled afterwards.
    /// </summary>
    IEnumerator showUncleWithGrilToy()
    {
        scenceManager.UncleNpc.GetComponent<Animator>().enabled = false;
        scenceManager.UncleNpc.GetComponent<SpriteRenderer>().sprite = scenceManager.UncleNpcTalkImage;
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        foreach (PlotInfo plotInfo in Drugstore_UncleWithGrilToy.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        scenceManager.UncleNpc.GetComponent<Animator>().enabled = true;
        yield return null;
    }
    /// <summary>
    /// Monster scene: locks player control, zooms in, shows the monster, then plays the plot with a
    /// timed choice and an Animator cue; answering No hands over to ShowUncleRunAway.
    /// </summary>
    IEnumerator showUncleWithMonster()
    {
        UIManager.manager.OperationButton.SetActive(false);
        GameObject monster = GameObject.Find("drugstore").transform.Find("Monster").gameObject;
        GameManager.manager.charactor.GetComponent<Charactor>().IdleInfo();
        GameManager.manager.charactor.GetComponent<Charactor>().IsOperate = false;
        // 镜头先拉近
        while (Camera.main.fieldOfView > 30)
        {
            // At 50 degrees per second, a field of view of 60 reaches 30 in 0.6 s.
            Camera.main.fieldOfView -= Time.deltaTime * 50f;
            yield return new WaitForFixedUpdate();
        }
        // Snaps to exactly 30, because the last step usually passes it.
        Camera.main.fieldOfView = 30;
        // 开始出现怪物
        monster.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        scenceManager.UncleNpc.GetComponent<Animator>().SetBool("RightIdle", true);
        //掉血
        PlayerData.data.AddCharaLife(1, -2);
        //女生发出尖叫,镜头拉远,瞬间拉远,显示黑幕,分为20块,需要1秒
        GameManager.manager.charactor.GetComponent<Animator>().SetBool("Lie", true);
        // The girl lies down, and after one second the camera zooms back out.
        yield return new WaitForSeconds(1f);
        while (Camera.main.fieldOfView < 47f)
        {
            Camera.main.fieldOfView += Time.deltaTime * 50f;
            yield return new WaitForFixedUpdate();
        }
        // Snaps to exactly 47 after the zoom out.
        Camera.main.fieldOfView = 47f;
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        foreach (PlotInfo plotInfo in Drugstore_UncleWithMonster.plotInfo)
        {
            // A select entry holds both option texts separated by "$"; e.g. "Stay$Run" gives
            // "Stay" and "Run". Empty parts are dropped, so the entry needs at least two non-empty
            // texts.
            if (plotInfo.type == CharactorType.select)
            {
                string[] SP_Option = plotInfo.dialogue.Split(new string[] { "$" }, System.StringSplitOptions.RemoveEmptyEntries);
                UIManager.manager.SetSelectInfo(SP_Option[0], SP_Option[1]);
                is1sAfter = false;
                Invoke("set1sAfter", 3);
                // The choice waits at most three seconds. Yes leaves the wait, and No starts
                // ShowUncleRunAway and ends this coroutine. A timeout with no answer continues the
                // same way as Yes.
                while (!is1sAfter)
                {
                    if (UIManager.manager.SelectAnswerYes)
                    {
                        Debug.Log("跳出YES");
                        break;
                    }
                    if (UIManager.manager.SelectAnswerNo)
                    {
                        Debug.Log("跳出NO");
                        ShowPlot(PlotManager.RunAway);
                        yield break;
                    }
                    yield return new WaitForFixedUpdate();
                }
                // Reached on Yes or on timeout; the panel closes and the next entry plays.
                UIManager.manager.SelectPanel.SetActive(false);
                continue;
            }
            // An Animator entry plays the uncle's gesture and the monster's retreat with a
            // blackout instead of a line; its dialogue text is not read here.
            if (plotInfo.type == CharactorType.Animator)
            {
                UIManager.manager.Dialog.SetActive(false);
                Debug.Log("播放怪物与大叔动画");
                //大叔播放动画,伸手指着天花板,镜头拉远,瞬间暗下来.显示选项
                scenceManager.UncleNpc.GetComponent<Animator>().SetBool("ToMonster", true);
                PlayerData.data.AddCharaLife(0, -1);
                yield return new WaitForSeconds(0.5f);
                monster.GetComponent<Animator>().SetBool("Retreat", true);
                yield return new WaitForSeconds(0.5f);
                // Blacks the screen for one second with the dialog image hidden, then reopens the
                // dialog for the next entry.
                UIManager.manager.gm_Occlusion.GetComponent<Occlusion>().ShowOcclusionPlot();
                UIManager.manager.DialogImage.gameObject.SetActive(false);
                yield return new WaitForSeconds(1f);
                UIManager.manager.Dialog.SetActive(true);
                UIManager.manager.DialogImage.gameObject.SetActive(true);
                continue;
            }
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        // Enables six children of gm_Occlusion by index, so this depends on that object's child
        // order.
        UIManager.manager.gm_Occlusion.transform.GetChild(0).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(4).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(1).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(2).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(3).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(5).gameObject.SetActive(true);
        UIManager.manager.Dialog.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Timer target for the choice in showUncleWithMonster, called by name through Invoke.
    /// </summary>
    private void set1sAfter()
    {
        is1sAfter = true;
    }
    /// <summary>
    /// Ending for the No choice: closes the choice and dialog, plays the uncle's RunAway animation
    /// and shows gm_Occlusion. It then plays the lines and shows the game over panel.
    /// </summary>
    IEnumerator ShowUncleRunAway()
    {
        UIManager.manager.SelectPanel.SetActive(false);
        UIManager.manager.Dialog.SetActive(false);
        scenceManager.UncleNpc.GetComponent<Animator>().SetBool("RunAway", true);
        yield return new WaitForSeconds(1.5f);
        UIManager.manager.gm_Occlusion.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.manager.DialogImage.gameObject.SetActive(false);
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        foreach (PlotInfo plotInfo in Drugstore_UncleRunAway.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.GameOverPanel.SetActive(true);
        yield return null;
    }
    /// <summary>
    /// 主角在过道上剧情
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowSirOnAisle()
    {
        //在游戏开始前先显示图片,而不是遮罩开始
        UIManager.manager.gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
        // First depot plot: the canvas is pointed at this scene's main camera before the
        // ScenceManager lookup, and the character is placed at AisleStart before the lines play.
        scenceManager = GameObject.Find("ScenceManager").GetComponent<ScenceManager>();
        UIManager.manager.HideOcclusion();
        // 打开UI和操纵按钮
        UIManager.manager.GamePanel.SetActive(true);
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        GameManager.manager.charactor.transform.position = scenceManager.AisleStart.transform.position;
        //播放剧情
        foreach (PlotInfo plotInfo in Depot_SirOnAisle.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        // Set only once the lines are done, so the aisle movement mode starts after the dialogue.
        GameManager.manager.charactor.GetComponent<Charactor>().aisleStay = AisleStay.MoveInAisle;
        yield return null;
    }
    /// <summary>
    /// Plain dialogue plot with no stage cues.
    /// </summary>
    IEnumerator ShowSirLeaveAisle()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        //播放剧情
        foreach (PlotInfo plotInfo in Depot_SirLeaveAisle.plotInfo)
        {
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        yield return null;
    }
    /// <summary>
    /// isDefine stays true from here until ShowSirWithGrilTalk clears it at its end. After the
    /// lines, the screen is blacked out and the current character is moved and hidden.
    /// GameManager.manager.charactor is then replaced by SirNpcM before the next part starts.
    /// </summary>
    IEnumerator ShowSirAndGrilTalk()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        GameManager.manager.charactor.GetComponent<Charactor>().IdleInfo();
        //播放剧情
        UIManager.manager.isDefine = true;
        foreach (PlotInfo plotInfo in Depot_SirWithGrilTalk.plotInfo)
        {
            // The GrilFacingSir cue triggers the girl NPC's turn animation and pauses 0.5 s
            // instead of showing a line.
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "GrilFacingSir")
            {
                GameObject.Find("GrilNpc").GetComponent<GrilNpc>().ShowTalkWithSirAni();
                yield return new WaitForSeconds(0.5f);
                continue;
            }
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        UIManager.manager.Occlusion.GetComponent<Occlusion>().ShowOcclusion();
        yield return new WaitForSeconds(0.8f);
        // 屏幕变黑,切换主角,送上第二屏幕
        GameManager.manager.charactor.transform.position = scenceManager.MountainStart.transform.position;
        // The old character keeps animating with its sprite hidden; LeftMove is held for 0.5 s and
        // then swapped for Idle before control passes to SirNpcM.
        GameManager.manager.charactor.GetComponent<SpriteRenderer>().enabled = false;
        GameManager.manager.charactor.GetComponent<Animator>().SetBool("LeftMove", true);
        yield return new WaitForSeconds(0.5f);
        GameManager.manager.charactor.GetComponent<Animator>().SetBool("LeftMove", false);
        GameManager.manager.charactor.GetComponent<Animator>().SetBool("Idle", true);
        // From here on, GameManager.manager.charactor refers to SirNpcM, including in
        // ShowSirWithGrilTalk and ShowSirTalkOnSecond.
        GameManager.manager.charactor = scenceManager.SirNpcM;
        GameManager.manager.charactor.SetActive(true);
        scenceManager.GrilNpcM.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.manager.Occlusion.GetComponent<Occlusion>().HideOcclusionInfo();
        //继续剧情
        StartCoroutine(ShowSirWithGrilTalk());
        yield return null;
    }

    /// <summary>
    /// Plays Depot_SirWithGrilTalkOnMo. The "RunAway" cue ends the loop early, so entries after it
    /// are never shown. SirIsOnMon is set on whichever object GameManager.manager.charactor holds
    /// at the end.
    /// </summary>
    IEnumerator ShowSirWithGrilTalk()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        //播放剧情
        foreach (PlotInfo plotInfo in Depot_SirWithGrilTalkOnMo.plotInfo)
        {
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "MonstAppear")
            {
                // The lambda reads charactor every frame, so the wait ends once the current
                // character object is named "Sir", whether through a rename or a reassignment.
                yield return new WaitUntil(() => GameManager.manager.charactor.name == "Sir");
                Debug.Log("怪物出现动画");
                scenceManager.MonsterM.SetActive(true);
                UIManager.manager.Dialog.SetActive(false);
                yield return new WaitForSeconds(1.5f);
                UIManager.manager.Dialog.SetActive(true);
                UIManager.manager.DialogImage.gameObject.SetActive(true);
                continue;
            }
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "RunAway")
            {
                // The girl runs off, and after one second the loop is left without waiting for
                // input.
                scenceManager.GrilNpcM.GetComponent<Animator>().SetBool("RunAway", true);
                yield return new WaitForSeconds(1f);
                break;
            }
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        GameManager.manager.charactor.GetComponent<Charactor>().SirIsOnMon = true;
        UIManager.manager.isDefine = false;
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        yield return null;
    }
    /// <summary>
    /// Second-floor talk: hides MonsterM, then handles four Animator cues between lines, two of
    /// which change which object is the current character.
    /// </summary>
    IEnumerator ShowSirTalkOnSecond()
    {
        // 打开UI和操纵按钮
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        //播放剧情
        scenceManager.MonsterM.SetActive(false);
        foreach (PlotInfo plotInfo in Depot_SirWithGrilTalkOnSe.plotInfo)
        {
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "SirGetIron")
            {
                Debug.Log("主角跑去拿铁板");
                GameManager.manager.charactor.SetActive(false);
                scenceManager.SirNpc.SetActive(true);
                // The previous character is kept in scenceManager.Charactor so a later cue can
                // reactivate it, and SirNpc becomes the current character.
                scenceManager.Charactor = GameManager.manager.charactor;
                GameManager.manager.charactor = scenceManager.SirNpc;
                yield return new WaitForSeconds(2f);
                continue;
            }
            // This cue blacks out the screen, brings back the character saved by SirGetIron and
            // moves it to GrilRestStart. It then shows the girl resting before the blackout lifts.
            // It relies on SirGetIron having run earlier to fill scenceManager.Charactor.
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "添加床铺")
            {
                UIManager.manager.Occlusion.GetComponent<Occlusion>().ShowOcclusion();
                yield return new WaitForSeconds(1f);
                // 切换回主角,主角往右走到女生静坐状态,主角左移到右移状态后停留,遮罩解除,女生移动到主角位置显示坐下状态,主角发呆,
                scenceManager.Charactor.SetActive(true);
                // The following lines act on whatever GameManager.manager.charactor holds after
                // this call, not on scenceManager.Charactor directly.
                GameManager.manager.FindOperateCharactor();
                GameManager.manager.charactor.transform.position = scenceManager.GrilRestStart.transform.position;
                GameManager.manager.charactor.GetComponent<Animator>().SetBool("RightMove", true);
                scenceManager.SirNpc.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                GameManager.manager.charactor.GetComponent<Animator>().SetBool("RightMove", false);
                GameManager.manager.charactor.GetComponent<Animator>().SetBool("Idle", true);
                scenceManager.GrilNpcS.GetComponent<GrilNpc>().ShowRest();
                yield return new WaitForSeconds(0.5f);
                UIManager.manager.Occlusion.GetComponent<Occlusion>().HideOcclusionInfo();
                yield return new WaitForSeconds(0.5f);
                continue;
            }
            // SirMoveToGril and GirlFallDown only trigger animations and continue at once, so the
            // next line appears while they play.
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "SirMoveToGril")
            {
                scenceManager.SirNpc.GetComponent<Animator>().SetBool("GoToGril", true);
                continue;
            }
            if (plotInfo.type == CharactorType.Animator && plotInfo.dialogue == "GirlFallDown")
            {
                scenceManager.GrilNpcS.GetComponent<GrilNpc>().FallDownInfo();
                continue;
            }
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        UIManager.manager.Dialog.SetActive(false);
        UIManager.manager.OperationButton.SetActive(true);
        yield return null;
    }
    /// <summary>
    /// Final patio plot: plays the lines, then zooms the camera out and blacks the screen using the
    /// gm_Occlusion children.
    /// </summary>
    IEnumerator ShowSirOnPatio()
    {
        UIManager.manager.Dialog.SetActive(true);
        UIManager.manager.DialogImage.gameObject.SetActive(true);
        UIManager.manager.OperationButton.SetActive(false);
        //播放剧情
        foreach (PlotInfo plotInfo in Depot_SirOnPatio.plotInfo)
        {
            // Rechecked before every line, so the dialog is reopened and the buttons are hidden
            // again if anything changed them between lines.
            if(!UIManager.manager.Dialog.activeSelf)
            {
                UIManager.manager.Dialog.SetActive(true);
                UIManager.manager.DialogImage.gameObject.SetActive(true);
            }
            if(UIManager.manager.OperationButton.activeSelf)
            {
                UIManager.manager.OperationButton.SetActive(false);
            }
            UIManager.manager.SetDialog(UIManager.manager.Avatar[(int)plotInfo.type], plotInfo.dialogue);
            yield return new WaitUntil(() => !UIManager.manager.isPlot);
        }
        //镜头拉远,停止剧情,显示黑幕
        Debug.Log("镜头拉远");
        UIManager.manager.Dialog.SetActive(false);
        // No clamp follows, so the field of view ends slightly above 70; from 47 at 50 degrees per
        // second this takes about 0.46 s.
        while (Camera.main.fieldOfView < 70)
        {
            Camera.main.fieldOfView += Time.deltaTime * 50f;
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(1f);
        UIManager.manager.gm_Occlusion.GetComponent<Occlusion>().ShowOcclusionPlot();
        // Same six gm_Occlusion children, enabled by index, as at the end of showUncleWithMonster.
        UIManager.manager.gm_Occlusion.transform.GetChild(0).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(4).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(1).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(2).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(3).gameObject.SetActive(true);
        UIManager.manager.gm_Occlusion.transform.GetChild(5).gameObject.SetActive(true);
    }
}
