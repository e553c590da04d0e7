/*
 * Drives whole scenes through the Play helpers. Each test calls Start to build a fresh world with
 * Loading's persistent objects and the target scene, sends host commands through Run (enter, send,
 * hold, wait, click, show), then checks GameObjects, UIManager fields and the static PlayerData.
 * Next waits 2.5 seconds for a line to finish typing before pressing the dialog button, so plot
 * steps are counted in Next calls. Opened and ToTheMonsterChoice replay fixed openings of the
 * pharmacy plot, so their scripted waits must stay in step with the scene's timings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The loading screen, the start menu and the pharmacy, played through the example host.
public class PharmacyTests
{
    /// <summary>
    /// Looked up by name on each access, so after a scene reload it refers to the new Gril object
    /// rather than the old one.
    /// </summary>
    static Charactor Girl
    {
        get { return Find("Gril").GetComponent<Charactor>(); }
    }

    /// <summary>
    /// Holds the inventory slots in AllItem, the selected article's labels and the party stat
    /// labels.
    /// </summary>
    static ArticlePanel Articles
    {
        get { return UI.ArticlePanel.GetComponent<ArticlePanel>(); }
    }

    /// <summary>
    /// Returns the indexes of the active objects among the first seven UI.Option entries, in
    /// ascending order; an empty array means no option popup is showing. For example, with only
    /// Option[0] and Option[3] active it returns {0, 3}.
    /// </summary>
    static int[] OptionsShown()
    {
        return Enumerable.Range(0, 7).Where(i => UI.Option[i].activeSelf).ToArray();
    }

    // Explores the uncle, lets the description finish and picks the option.
    static void GiveUncle(string option)
    {
        // The first press starts exploring and the second skips the typing. The 0.3 s wait lets
        // the options appear before one is picked.
        Run("enter UncleItemScope", "send UIManager InteractiveButtonOnClick", "send UIManager InteractiveButtonOnClick", "wait 0.3");
        // The option is a UIManager handler name, such as Option_AdrenButton.
        Run("send UIManager " + option);
    }

    // The pharmacy after its opening plot, with control handed to the girl.
    static void Opened()
    {
        Start("pharmacy");
        // Job03 shows that these three lines close the opening dialog and enable Gril's animator.
        Next(3);
    }

    [Fact]
    public void Job01_LoadingShowsTheFirstStartNoticeOnceAnimatesAndLoadsTheStartMenu()
    {
        // A new prefs file makes this run the first start; reusing it at the second Start checks
        // that the notice shows only once.
        string prefs = TempFile();
        Start("Loading", prefs);
        Text text = Find("LoadingText").GetComponent<Text>();
        Image image = Find("LoadingImage").GetComponent<Image>();

        // On the first start LoadingSprite is absent and FirstStartGame=1 is written to the prefs
        // file.
        Assert.Null(Find("LoadingSprite"));
        Assert.Contains("FirstStartGame=1", File.ReadAllText(prefs));
        // Array elements are evaluated left to right, so the samples fall at 0, 0.6, 1.1 and 1.6
        // s. The dots grow from one to three and then wrap back to one.
        string[] texts = new[] { text.text, Wait(0.6f, text), Wait(0.5f, text), Wait(0.5f, text) };
        Assert.Equal(new[] { "loading.", "loading..", "loading...", "loading." }, texts);
        // Reading alpha twice 0.2 s apart shows the image is fading.
        float falling = image.color.a;
        Run("wait 0.2");
        Assert.True(image.color.a < falling);
        // About 4.3 s after the start, the start menu scene has replaced Loading.
        Run("wait 2.5");
        Assert.Equal("StartUpCode", Application.loadedLevelName);

        // The second start with the same prefs file sees the flag, so LoadingSprite shows and no
        // FirstStart object exists.
        Start("Loading", prefs);
        Assert.NotNull(Find("LoadingSprite"));
        Assert.Null(Find("FirstStart"));
    }

    /// <summary>
    /// Advances the engine by the given seconds, then samples the label.
    /// </summary>
    static string Wait(float seconds, Text text)
    {
        Engine.Run(seconds);
        return text.text;
    }

    [Fact]
    public void Job02_StartMenuOpensTheChapterListAndLoadsAChapterWithAnEmptyInventory()
    {
        Start("StartUpCode");
        Assert.False(UI.GamePanel.activeSelf);
        Assert.False(UI.GameOverPanel.activeSelf);
        Assert.NotNull(Find("MainMenu"));

        // The click leaves the main menu, and ClickThisItem on the pharmacy entry opens the
        // chapter list, slid to offsetMin.x 500 with that chapter's Click child present.
        Run("click", "send pharmacy ClickThisItem");
        Assert.Null(Find("MainMenu"));
        Assert.Equal(500, Find("ChapterContent").GetComponent<RectTransform>().offsetMin.x);
        Assert.NotNull(Find("StartUIManager/SelectChapter/ChapterContent/pharmacy/Click"));

        // Slot 0 and MyArticle are filled by hand so that loading the chapter has something to
        // clear.
        AritcleItem slot = Articles.AllItem[0];
        (slot.Type, slot.ThisItemIsNull) = (ArticleType.Pliers, false);
        PlayerData.MyArticle.Add(ArticleType.Pliers);
        // LoadScence empties MyArticle and marks the slot empty again before the chapter scene is
        // running.
        Run("send StartUIManager LoadScence pharmacy", "wait 0.1");
        Assert.Equal("pharmacy", Application.loadedLevelName);
        Assert.Empty(PlayerData.MyArticle);
        Assert.True(slot.ThisItemIsNull);
    }

    [Fact]
    public void Job03_PharmacyOpensWithTheGirlThePartyAndTheUnclesPlot()
    {
        // No Next here, so the opening dialog is still showing.
        Start("pharmacy");

        Assert.Same(Find("Gril"), GameManager.manager.charactor);
        Assert.False(UI.GameOverPanel.activeSelf);
        Assert.False(UI.gm_Occlusion.activeSelf);
        // Uncle sits at index 0 and Gril at index 1. Later tests index operateChara in this order.
        Assert.Equal(new[] { CharactorType.Uncle, CharactorType.Gril }, PlayerData.data.operateChara.Select(p => p.cType));
        Assert.True(UI.Dialog.activeSelf);
        // After the first line, Uncle1 is gone and drugstore/Uncle stands in its place.
        Next();
        Assert.Null(Find("drugstore/Uncle1"));
        Assert.NotNull(Find("drugstore/Uncle"));
        Next(2);
        Assert.False(UI.Dialog.activeSelf);
        Assert.True(Girl.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void Job04_KeysAndButtonsWalkTheGirlTheCameraFollowsAndTriggersSortHer()
    {
        // Unlike Start alone, Opened gets past the opening dialog, so the girl accepts movement
        // input.
        Opened();
        Animator ani = Girl.GetComponent<Animator>();
        Rigidbody2D body = Girl.GetComponent<Rigidbody2D>();

        // Holding D for 0.5 s walks right at 2 units per second with RightMove set. The camera x
        // matches Gril's to one decimal place.
        Engine.Hold(KeyCode.D);
        Run("wait 0.5");
        Assert.Equal(2, body.velocity.x);
        Assert.True(ani.GetBool("RightMove"));
        Assert.Equal(Girl.transform.position.x, Camera.main.transform.position.x, 1);
        // 0.02 s after release, the velocity is zero and Idle is set.
        Engine.Release(KeyCode.D);
        Run("wait 0.02");
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(ani.GetBool("Idle"));

        // The on-screen Up button moves at 1.4 vertically, slower than the 2 of walking sideways.
        Run("send Up OnPointerDown", "wait 0.1");
        Assert.Equal(1.4f, body.velocity.y, 3);
        Run("send Up OnPointerUp");
        Assert.Equal(Vector2.zero, body.velocity);

        // Entering Trigger4 puts Gril's sprite at sortingOrder 13.
        Run("enter Trigger4");
        Assert.Equal(13, Girl.GetComponent<SpriteRenderer>().sortingOrder);

        // With charactor cleared, pressing F assigns Gril's object to it again.
        GameManager.manager.charactor = null;
        Run("hold F 0.02");
        Assert.Same(Girl.gameObject, GameManager.manager.charactor);
        // G, which Job08 shows starts the monster scene, takes control from Gril, so IsOperate is
        // false.
        Run("hold G 0.1");
        Assert.False(Girl.IsOperate);
    }

    [Fact]
    public void ShowReadsTheCameraByItsWholeNameAndTheEnabledFlagsAndAnimatorParameters()
    {
        Opened();
        // The console is restored before the asserts run, so a failed assert does not leave output
        // redirected.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // "show Main Camera" finds the camera by its name, which contains a space. The earlier
        // hold D sets RightMove, and the show output prints it as False by then.
        Run("hold D 0.1", "show Main Camera", "show Gril");
        Console.SetOut(console);

        // 47 is the resting fieldOfView that Job08 sees restored after the zoom.
        Assert.Contains("fieldOfView = 47", output.ToString());
        Assert.Contains("[RightMove, False]", output.ToString());
        Assert.Contains("    enabled = True", output.ToString());
    }

    [Fact]
    public void WalkingIsBlockedBehindPopupsAndVerticalOnlyInTheOpenAisleState()
    {
        Opened();
        Rigidbody2D body = Girl.GetComponent<Rigidbody2D>();

        // An active option popup blocks walking even while A is held.
        UI.Option[0].SetActive(true);
        Engine.Hold(KeyCode.A);
        Run("wait 0.1");
        Assert.Equal(Vector2.zero, body.velocity);
        UI.Option[0].SetActive(false);
        // UI.isDefine blocks walking in the same way.
        UI.isDefine = true;
        Run("wait 0.1");
        Assert.Equal(Vector2.zero, body.velocity);
        // Once both are cleared, the A key that is still held walks left at -2.
        UI.isDefine = false;
        Run("wait 0.1");
        Assert.Equal(-2, body.velocity.x);
        Engine.Release(KeyCode.A);

        // In AisleStay.normal, S does not move Gril vertically, so y stays at 0.
        Girl.aisleStay = AisleStay.normal;
        Run("hold S 0.1");
        Assert.Equal(0, Girl.transform.position.y);
        // Pressing Right and then releasing a different button, Down, still ends the walk in Idle.
        Run("send Right OnPointerDown", "wait 0.1", "send Down OnPointerUp");
        Assert.True(Girl.GetComponent<Animator>().GetBool("Idle"));
    }

    [Fact]
    public void Job05_FacingTheCounterExploresItAndConfirmingPicksUpTheAdrenaline()
    {
        Opened();

        // Exploring needs both the scope and facing: entering CounterInScope and then walking
        // right arms exploration with Adrenaline and puts the explore sprite on the interactive
        // button.
        Run("enter CounterInScope", "hold D 0.1");
        Assert.True(UI.isCanExplore);
        Assert.Equal(ArticleType.Adrenaline, UI.aType);
        Assert.Same(UI.ExploreSprite, UI.InteractiveImage.sprite);
        // The first press starts typing, and after 0.1 s only the start of the text shows.
        Run("send UIManager InteractiveButtonOnClick", "wait 0.1");
        Assert.Equal("Yo", UI.ExploreText.text.Substring(0, 2));
        // The second press shows the whole description.
        Run("send UIManager InteractiveButtonOnClick", "wait 0.3");
        Assert.Equal("You look at the CounterIn.", UI.ExploreText.text);
        // DialogInteractiveButton confirms the description and opens the getAritcle popup labelled
        // Adrenaline.
        Run("send UIManager DialogInteractiveButton", "wait 0.1");
        Assert.Equal("Adrenaline", UI.getAritcle.GetComponent<GetAritcle>().Label.text);

        // This press takes the article: it enters MyArticle and slot 0, and the popup closes.
        Run("send UIManager InteractiveButtonOnClick");
        Assert.Equal(new[] { ArticleType.Adrenaline }, PlayerData.MyArticle);
        Assert.Equal(ArticleType.Adrenaline, Articles.AllItem[0].Type);
        Assert.False(UI.getAritcle.activeSelf);
        Run("exit CounterInScope");
        Assert.False(UI.isCanExplore);
    }

    [Fact]
    public void ExploringNeedsTheItemsFacingAndEatingItemsKeepTheirOwnDescription()
    {
        Opened();
        // In this scope, facing right arms nothing; facing up with W selects the tablets.
        Run("enter SafePositiveScope", "hold D 0.1");
        Assert.False(UI.isCanExplore);
        Run("hold W 0.1");
        Assert.Equal(ArticleType.PropranololHydrochlorideTablets, UI.aType);

        // The object is built inactive so that type and description are set before its component
        // wakes. After a frame, an eating item still reads "Bread.".
        GameObject snack = new GameObject("Snack");
        snack.SetActive(false);
        Items item = snack.AddComponent<Items>();
        (item.type, item.ItemDescription) = (ItemType.eating, "Bread.");
        snack.SetActive(true);
        Run("wait 0.02");
        Assert.Equal("Bread.", item.ItemDescription);
    }

    [Fact]
    public void TypingIsSkippedByTheButtonOrByAClick()
    {
        Opened();
        UI.ExploreDescription = "A long shelf of medicine boxes.";
        // The coroutine is started by name with a description set directly. One button press then
        // shows the whole text.
        UI.StartCoroutine("showDescription");
        Run("send UIManager InteractiveButtonOnClick", "wait 0.1");
        Assert.Equal(UI.ExploreDescription, UI.ExploreText.text);

        // With the dialog image active, a line passed to SetDialog with a null first argument
        // types out. A click finishes it and shows the yes button.
        UI.DialogImage.gameObject.SetActive(true);
        UI.SetDialog(null, "A line long enough to be cut short.");
        Run("click", "wait 0.1");
        Assert.Equal("A line long enough to be cut short.", UI.DialogInfoText.text);
        Assert.True(UI.DialogYesButton.activeSelf);
    }

    [Fact]
    public void DefiningAnOwnedArticleGrantsNothingAndTheDoorKeyOnlyComesByTrade()
    {
        Opened();
        // Defining an article that is already held shows no popup and leaves aType as it was.
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);
        UI.aType = ArticleType.Adrenaline;
        UI.DefineInfo();
        Assert.False(UI.getAritcle.activeSelf);
        Assert.Equal(ArticleType.Adrenaline, UI.aType);

        // Holding SmallKey and defining GroDoorKey also grants nothing. Options 0 and 3 appear
        // instead, so the key has to come through those options.
        GameManager.manager.GetAritcle(ArticleType.SmallKey);
        UI.aType = ArticleType.GroDoorKey;
        UI.DefineInfo();
        Assert.False(UI.getAritcle.activeSelf);
        Assert.Equal(new[] { 0, 3 }, OptionsShown());
    }

    [Fact]
    public void Job06_InventoryPanelShowsSlotsTheSelectedArticleAndTheParty()
    {
        // Start alone is enough here, because the inventory panel does not wait for the opening
        // plot.
        Start("pharmacy");
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);
        GameManager.manager.GetAritcle(ArticleType.PropranololHydrochlorideTablets);

        Run("send UIManager ShowUIPanel");
        Assert.Equal("Adrenaline", Articles.AllItem[0].AritcleImage.sprite.name);
        Assert.True(Articles.AllItem[1].AritcleImage.gameObject.activeSelf);
        // The four stat labels read as value over 5, life then spirit for each of the two party
        // members.
        Assert.Equal(new[] { "2/5", "3/5", "5/5", "3/5" }, new[] { Articles.Chara1_life, Articles.Chara1_Spirit, Articles.Chara2_life, Articles.Chara2_Spirit }.Select(t => t.text));
        // Selecting Slot1 shows the name, a description of "A " + name + ".", and moves the Select
        // marker from slot 0 to slot 1.
        Run("send ArticlePanel SelectItem Slot1");
        Assert.Equal("PropranololHydrochlorideTablets", Articles.Article_Name.text);
        Assert.Equal("A PropranololHydrochlorideTablets.", Articles.Article_Description.text);
        Assert.Equal(new[] { false, true }, Articles.AllItem.Take(2).Select(s => s.transform.Find("Select").gameObject.activeSelf));

        // Panels replace each other: settings hides articles, and documents followed by store
        // leaves only store showing.
        Run("send UIManager ShowSettingPanel");
        Assert.Equal((false, true), (UI.ArticlePanel.activeSelf, UI.SettingPanel.activeSelf));
        Run("send UIManager ShowDocumentPanel", "send UIManager ShowStorePanel");
        Assert.Equal((false, true), (UI.DocumentPanel.activeSelf, UI.StorePanel.activeSelf));
        Run("send UIManager HideUIPanel");
        Assert.False(UI.UIPanel.activeSelf);

        // Removing an article hides its slot image. ClearAritcle empties MyArticle and marks every
        // slot empty.
        Articles.RemoveAritcleItem(ArticleType.Adrenaline);
        Assert.False(Articles.AllItem[0].AritcleImage.gameObject.activeSelf);
        Articles.ClearAritcle();
        Assert.Empty(PlayerData.MyArticle);
        Assert.All(Articles.AllItem, s => Assert.True(s.ThisItemIsNull));
    }

    [Fact]
    public void AddingNoneOrToAFullInventoryAddsNothing()
    {
        Start("pharmacy");
        // ArticleType.None is not added.
        Articles.AddAritcleItem(ArticleType.None);
        Assert.Empty(PlayerData.MyArticle);

        // Five articles are added, but only the first four are kept, so the inventory is full at
        // four and the tablets are dropped.
        foreach (ArticleType type in new[] { ArticleType.Adrenaline, ArticleType.SmallKey, ArticleType.Pliers, ArticleType.GroDoorKey, ArticleType.PropranololHydrochlorideTablets })
            Articles.AddAritcleItem(type);
        Assert.Equal(4, PlayerData.MyArticle.Count);
        Assert.DoesNotContain(ArticleType.PropranololHydrochlorideTablets, PlayerData.MyArticle);
    }

    [Fact]
    public void Job07_TheUncleIsOfferedTheMedicineHeldAndTheChosenOneIsUsed()
    {
        Opened();
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);
        GameManager.manager.GetAritcle(ArticleType.PropranololHydrochlorideTablets);

        // With both medicines held, exploring the uncle offers options 0, 1 and 2.
        Run("enter UncleItemScope", "send UIManager InteractiveButtonOnClick");
        Assert.Equal(new[] { 0, 1, 2 }, OptionsShown());
        // Choosing the pills closes every option, uses up only the pills and starts the uncle's
        // line that begins with "Here".
        Run("send UIManager InteractiveButtonOnClick", "wait 0.3", "send UIManager Option_PHTButton", "wait 0.5");
        Assert.Empty(OptionsShown());
        Assert.Equal(new[] { ArticleType.Adrenaline }, PlayerData.MyArticle);
        Assert.StartsWith("Here", UI.DialogInfoText.text);
    }

    /// <summary>
    /// Each row gives the object name, the articles held and the expected option indexes. For
    /// UncleNpc, 1 goes with Adrenaline and 2 with the pills. GroDoor always shows 0 and 4, adds 5
    /// for Pliers and 6 for GroDoorKey, and ignores SmallKey. The cabinet shows nothing with
    /// Pliers.
    /// </summary>
    [Theory]
    [InlineData("UncleNpc", new ArticleType[0], new int[0])]
    [InlineData("UncleNpc", new[] { ArticleType.Adrenaline }, new[] { 0, 1 })]
    [InlineData("UncleNpc", new[] { ArticleType.PropranololHydrochlorideTablets }, new[] { 0, 2 })]
    [InlineData("DeoptGro2Cabinet", new[] { ArticleType.Pliers }, new int[0])]
    [InlineData("GroDoor", new ArticleType[0], new[] { 0, 4 })]
    [InlineData("GroDoor", new[] { ArticleType.SmallKey }, new[] { 0, 4 })]
    [InlineData("GroDoor", new[] { ArticleType.Pliers }, new[] { 0, 4, 5 })]
    [InlineData("GroDoor", new[] { ArticleType.GroDoorKey }, new[] { 0, 4, 6 })]
    [InlineData("GroDoor", new[] { ArticleType.Pliers, ArticleType.GroDoorKey }, new[] { 0, 4, 5, 6 })]
    public void OptionsFollowTheInventoryAndReturnClosesThem(string name, ArticleType[] held, int[] shown)
    {
        Start("pharmacy");
        // The articles go straight into MyArticle, not into the slots, so ShowOption reads only
        // that list.
        PlayerData.MyArticle.AddRange(held);

        UI.ShowOption(name);
        Assert.Equal(shown, OptionsShown());
        // The return button closes every option that is showing.
        UI.Option_ReturnButton();
        Assert.Empty(OptionsShown());
    }

    [Fact]
    public void Job08_TheMonsterScenesTimedChoiceRunsOutAndTheSceneEndsOnItsPanels()
    {
        Opened();
        // G starts the monster scene, and 0.5 s later the camera has zoomed to fieldOfView 30.
        Run("hold G 0.02", "wait 0.5");
        Assert.Equal(30, Camera.main.fieldOfView);
        // By 2.3 s, Gril at index 1 has lost life down to 3 and the view is back at 47.
        Run("wait 1.8");
        Assert.Equal(3, PlayerData.data.operateChara[1].Life);
        Assert.Equal(47, Camera.main.fieldOfView);
        // Gril's avatar shows while the line is still typing, with 1 to 5 characters and no yes
        // button yet.
        Assert.Same(UI.Avatar[(int)CharactorType.Gril], UI.DialogImage.sprite);
        Assert.InRange(UI.DialogInfoText.text.Length, 1, 5);
        Assert.False(UI.DialogYesButton.activeSelf);
        Run("wait 1.2");
        Assert.Equal("What is that thing?", UI.DialogInfoText.text);
        // One more line plus 2 s leaves the uncle at index 0 with life 1, and the occlusion
        // overlay is up.
        Next();
        Run("wait 2");
        Assert.Equal(1, PlayerData.data.operateChara[0].Life);
        Assert.True(UI.gm_Occlusion.activeSelf);
        Next();
        Assert.Equal("Stay with him", UI.SP_Option1.text);
        // After 3.1 s with no answer, the timed choice closes itself.
        Run("wait 3.1");
        Assert.False(UI.SelectPanel.activeSelf);
        Next();
        // The next line shows child 5 of the occlusion overlay and closes the dialog.
        Assert.True(UI.gm_Occlusion.transform.GetChild(5).gameObject.activeSelf);
        Assert.False(UI.Dialog.activeSelf);
        // Going to the menu hides the overlay.
        Run("send UIManager LoadScenceMenu", "wait 0.1");
        Assert.False(UI.gm_Occlusion.activeInHierarchy);
    }

    // Plays the monster scene up to its timed choice.
    static void ToTheMonsterChoice()
    {
        Opened();
        // Waits 2.1 s, then two lines, which reach the timed choice panel.
        Run("hold G 0.02", "wait 2.1");
        Next(2);
    }

    [Fact]
    public void AnsweringTheMonsterSceneYesGoesOnAndNoRunsAwayToGameOver()
    {
        ToTheMonsterChoice();
        // Answering Yes after 1 s closes the panel, and the dialog goes on with a line that begins
        // with "To".
        Run("wait 1", "send UIManager SelectYes", "wait 0.1");
        Assert.False(UI.SelectPanel.activeSelf);
        Assert.StartsWith("To", UI.DialogInfoText.text);

        // Opened restarts the world, so the second run does not inherit the Yes branch.
        ToTheMonsterChoice();
        // Answering No makes UncleNpc's animator run away, and one line later the game-over panel
        // shows.
        Run("send UIManager SelectNo", "wait 2.1");
        Assert.True(Find("ScenceManager").GetComponent<ScenceManager>().UncleNpc.GetComponent<Animator>().GetBool("RunAway"));
        Next();
        Assert.True(UI.GameOverPanel.activeSelf);
    }

    [Fact]
    public void TheAdrenalineKillsTheUncleAndEndsTheGame()
    {
        Opened();
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);
        // After two lines and 2.5 s, UncleItem has faded to alpha near 0.
        GiveUncle("Option_AdrenButton");
        Next();
        Assert.True(UI.Dialog.activeSelf);
        Next();
        Run("wait 2.5");

        Assert.Equal(0, Find("UncleItem").GetComponent<SpriteRenderer>().color.a, 1);
        // The uncle's life and Gril's spirit are both 0, and the game-over panel replaces the game
        // panel.
        Assert.Equal((0, 0), (PlayerData.data.operateChara[0].Life, PlayerData.data.operateChara[1].Spirit));
        Assert.True(UI.GameOverPanel.activeSelf);
        Assert.False(UI.GamePanel.activeSelf);
    }

    [Fact]
    public void ThePillsSaveTheUncleWhoThenTalksAndWalksIntoTheMonster()
    {
        Opened();
        GameManager.manager.GetAritcle(ArticleType.PropranololHydrochlorideTablets);
        // Chosen while the description is still typing.
        Run("enter UncleItemScope", "send UIManager InteractiveButtonOnClick", "send UIManager Option_PHTButton", "wait 0.2");
        Assert.StartsWith("Here", UI.DialogInfoText.text);
        Next();
        Run("wait 2.5");
        Assert.Equal("Thank you... I can breathe again.", UI.DialogInfoText.text);
        Next();
        // Saving the uncle sets his life at index 0 to 4.
        Assert.Equal(4, PlayerData.data.operateChara[0].Life);
        // After 6 s, UncleItem is gone and UncleNpc walks right.
        Run("wait 6");
        Assert.NotNull(Find("UncleNpc"));
        Assert.Null(Find("UncleItem"));
        Assert.True(Find("UncleNpc").GetComponent<Animator>().GetBool("RightMove"));

        // Talking to UncleNpc swaps its sprite to UncleNpcTalkImage.
        Run("enter UncleNpcScope", "send UIManager InteractiveButtonOnClick");
        Assert.Same(Find("ScenceManager").GetComponent<ScenceManager>().UncleNpcTalkImage, Find("UncleNpc").GetComponent<SpriteRenderer>().sprite);
        Next();
        Assert.True(Find("UncleNpc").GetComponent<Animator>().enabled);
        // After AniToIdle, entering monsterTrigger makes drugstore/Monster findable within 0.5 s.
        Run("send UncleNpc AniToIdle", "enter monsterTrigger", "wait 0.5");
        Assert.NotNull(Find("drugstore/Monster"));
    }

    [Fact]
    public void Job13_HeldVolumeButtonsMoveTheBarsAndTheSavedVolumesComeBack()
    {
        string prefs = TempFile();
        Start("pharmacy", prefs);
        Run("send UIManager ShowUIPanel", "send UIManager ShowSettingPanel");
        // Volumes start at 1 and change by 1 per second of holding. Music goes from 1 to 1 - 0.5 =
        // 0.5, and sound from 1 - 0.3 + 0.1 = 0.8.
        Run("send LessMusic OnPointerDown", "wait 0.5", "send LessMusic OnPointerUp", "send LessSound OnPointerDown", "wait 0.3", "send LessSound OnPointerUp");
        Run("send PlusSound OnPointerDown", "wait 0.1", "send PlusSound OnPointerUp", "wait 0.1");
        SettingPanel setting = UI.SettingPanel.GetComponent<SettingPanel>();

        Assert.Equal(0.5f, setting.MusicImage.fillAmount, 3);
        Assert.Equal(0.5f, GameManager.manager.Music.volume, 3);
        Assert.Equal(0.8f, GameManager.manager.Sound.volume, 3);
        // The laughter source follows the sound volume.
        Assert.Equal(0.8f, SoundBase.sound.laughterAudio.volume, 3);
        // Holding Plus for 1 s from 0.5 stops at 1.
        Run("send PlusMusic OnPointerDown", "wait 1", "send PlusMusic OnPointerUp");
        Assert.Equal(1, GameManager.manager.Music.volume);
        SoundBase.sound.PlayOneShotAudio(SoundBase.sound.laughter);
        Assert.True(GameManager.manager.Sound.isPlaying);

        // Music goes from 1 to 0.8 and is saved to the same prefs file that the next Start reads.
        Run("send LessMusic OnPointerDown", "wait 0.2", "send LessMusic OnPointerUp");
        Start("Loading", prefs);
        Assert.Equal(0.8f, GameManager.manager.Music.volume, 3);
        Assert.Equal(0.8f, SoundBase.sound.laughterAudio.volume, 3);
        // Holding for 0.02 s lowers the restored 0.8 to 0.78, and the bar's fillAmount matches it.
        Run("send UIManager ShowUIPanel", "send UIManager ShowSettingPanel", "send LessSound OnPointerDown", "wait 0.02", "send LessSound OnPointerUp");
        Assert.Equal(0.78f, UI.SettingPanel.GetComponent<SettingPanel>().SoundImage.fillAmount, 3);
        Assert.Equal(0.78f, GameManager.manager.Sound.volume, 3);
    }

    [Fact]
    public void Job14_RestartReloadsTheChapterEmptyAndTheMenuIsReachedWithThePersistentObjects()
    {
        Start("pharmacy");
        GameObject girl = Find("Gril");
        // The objects are captured before restart, so the final check compares instances rather
        // than names.
        GameObject[] kept = new[] { "GameManager", "UIManager", "SoundBase", "MusicBase", "EventSys", "UmengSDKManager" }.Select(Find).ToArray();
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);

        // Restart reloads the chapter with an empty inventory and a new Gril object.
        Run("send UIManager RestartButton", "wait 0.1");
        Assert.Equal("pharmacy", Application.loadedLevelName);
        Assert.Empty(PlayerData.MyArticle);
        Assert.NotSame(girl, Find("Gril"));
        Run("send UIManager LoadScenceMenu", "wait 0.1");
        Assert.Equal("StartUpCode", Application.loadedLevelName);
        // After the menu loads, all six persistent objects are the same instances as before.
        Assert.Equal(kept, new[] { "GameManager", "UIManager", "SoundBase", "MusicBase", "EventSys", "UmengSDKManager" }.Select(Find));
    }
}
