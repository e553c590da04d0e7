/*
 * Plays the depot and pharmacy scenes through the static Play helpers. Each test starts a scene by
 * name and feeds scripted steps to Run: entering and leaving trigger scopes, holding keys for a
 * time, sending messages to named objects, and waiting. It then checks the game's shared state:
 * the controlled character in GameManager.manager, the items in PlayerData, animator flags, and
 * which objects are active or can be found. Opened is the common depot setup, and PickUp repeats
 * the explore-confirm-take sequence that the item tests share. Sir and Scene look their objects up
 * again on each access, so after a scene change they follow whatever the current scene holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The depot, played through the example host.
public class DepotTests
{
    static Charactor Sir
    {
        get { return Find("Sir").GetComponent<Charactor>(); }
    }

    static ScenceManager Scene
    {
        get { return Find("ScenceManager").GetComponent<ScenceManager>(); }
    }

    /// <summary>
    /// Reads a boolean animator parameter by name, the form that most assertions here take.
    /// </summary>
    static bool Bool(GameObject g, string name)
    {
        return g.GetComponent<Animator>().GetBool(name);
    }

    /// <summary>
    /// Starts the depot and advances twice. The opening test shows that this moves Sir from
    /// AisleStay.normal to MoveInAisle with no dialog open, and most depot tests begin from that
    /// point.
    /// </summary>
    static void Opened()
    {
        Start("depot");
        Next(2);
    }

    // Faces the item, explores it, confirms, and takes what the popup offers.
    static void PickUp(string item, string key)
    {
        // InteractiveButtonOnClick goes twice before the popup's DialogInteractiveButton and once
        // after it. The scope is exited at the end, so a following PickUp enters a fresh one.
        Run("enter " + item + "Scope", "hold " + key + " 0.1", "send UIManager InteractiveButtonOnClick", "send UIManager InteractiveButtonOnClick");
        Run("wait 0.3", "send UIManager DialogInteractiveButton", "wait 0.1", "send UIManager InteractiveButtonOnClick", "exit " + item + "Scope");
    }

    [Fact]
    public void Job03_DepotOpensWithSirInTheAisleAndTheParty()
    {
        Start("depot");

        Assert.Same(Find("Sir"), GameManager.manager.charactor);
        Assert.Equal(new[] { CharactorType.Sir, CharactorType.Gril }, PlayerData.data.operateChara.Select(p => p.cType));
        // Sir starts at x = 5, and Play's UI canvas must already render through the main camera on
        // the first frame.
        Assert.Equal(5, Sir.transform.position.x);
        Assert.Same(Camera.main, UI.GetComponent<Canvas>().worldCamera);
        Assert.Equal(AisleStay.normal, Sir.aisleStay);
        Next(2);
        Assert.Equal(AisleStay.MoveInAisle, Sir.aisleStay);
        Assert.False(UI.Dialog.activeSelf);
    }

    [Fact]
    public void Job05_TheGroceryGivesTheSmallKeyAndThePliersWhichLeaveTheScene()
    {
        Opened();
        PickUp("GroceryLibrary", "W");
        PickUp("WorkTable", "D");

        // The small key comes from the shelf and the pliers from the work table, in pickup order.
        // The pliers object is hidden once it is taken.
        Assert.Equal(new[] { ArticleType.SmallKey, ArticleType.Pliers }, PlayerData.MyArticle);
        Assert.False(Scene.Pliers.activeSelf);
    }

    [Fact]
    public void Job07_TheCabinetTradesTheSmallKeyForTheDoorKeyAndAttackOpensTheDoor()
    {
        Opened();
        PickUp("GroceryLibrary", "W");
        Run("enter Gro2CabinetScope", "hold A 0.1", "send UIManager InteractiveButtonOnClick", "send UIManager InteractiveButtonOnClick");
        Run("wait 0.3", "send UIManager DialogInteractiveButton", "wait 0.1");
        // After the cabinet's dialog, Option[3] must be showing before the small key is offered
        // with Option_SmallKeyButton.
        Assert.True(UI.Option[3].activeSelf);
        Run("send UIManager Option_SmallKeyButton", "send UIManager InteractiveButtonOnClick", "exit Gro2CabinetScope");
        // The trade spends the small key and leaves only the door key.
        Assert.Equal(new[] { ArticleType.GroDoorKey }, PlayerData.MyArticle);

        Run("enter GroDoor/Interaction", "send UIManager InteractiveButtonOnClick");
        // At the door, options 4 and 6 show and option 5 stays hidden. Attack then opens the door
        // without spending the door key, and the door stops being the current trigger.
        Assert.Equal(new[] { true, false, true }, new[] { 4, 5, 6 }.Select(i => UI.Option[i].activeSelf));
        Run("send UIManager Option_Attack");
        Assert.True(Bool(Scene.GroDoor, "Open"));
        Assert.Equal(new[] { ArticleType.GroDoorKey }, PlayerData.MyArticle);
        Assert.False(UI.ThisTriggerIsGroDoor);
    }

    [Theory]
    [InlineData("Option_Pliers", ArticleType.GroDoorKey)]
    [InlineData("Option_GroDoorKey", ArticleType.Pliers)]
    public void OpeningTheGroceryDoorWithAnItemUsesIt(string option, ArticleType left)
    {
        Opened();
        GameManager.manager.GetAritcle(ArticleType.Pliers);
        GameManager.manager.GetAritcle(ArticleType.GroDoorKey);

        Run("enter GroDoor/Interaction", "send UIManager InteractiveButtonOnClick", "send UIManager " + option);

        Assert.Equal(new[] { left }, PlayerData.MyArticle);
        Assert.True(Bool(Scene.GroDoor, "Open"));
        Assert.False(UI.Option[0].activeSelf);
    }

    [Fact]
    public void Job08_TheGirlsTalkTakesSirToTheMountainWhereTheMonsterAppears()
    {
        Opened();
        Run("enter GrilNpcScope");
        // Entering GrilNpcScope removes that scope object, and the next step starts the girl's
        // Talk animation.
        Assert.Null(Find("GrilNpcScope"));
        Next();
        Assert.True(Bool(Find("GrilNpc"), "Talk"));
        Next(2);
        Run("wait 1");
        Next();
        Assert.Equal(Scene.MountainStart.transform.position, Sir.transform.position);
        Assert.Same(Scene.SirNpcM, GameManager.manager.charactor);
        Assert.True(Bool(Scene.SirNpcM, "MoveOnM"));
        Assert.Null(Find("MonsterM"));

        // FinishMoveOnM, an animation event sent by hand here, returns control to the visible Sir
        // and brings MonsterM within half a second.
        Run("send SirNpcM FinishMoveOnM", "wait 0.5");
        Assert.Same(Sir.gameObject, GameManager.manager.charactor);
        Assert.True(Sir.GetComponent<SpriteRenderer>().enabled);
        Assert.NotNull(Find("MonsterM"));
        Next();
        Run("wait 1");
        Assert.True(Bool(Scene.GrilNpcM, "RunAway"));
        Assert.True(Sir.SirIsOnMon);
        Assert.False(UI.isDefine);
    }

    [Fact]
    public void OnTheSecondFloorSirFetchesTheIronAndTheGirlRestsAndFalls()
    {
        Opened();
        // The stairs place Sir at SecondFloorStart after the 1.2 second transition, and SirNpc
        // then takes control for the iron.
        Run("enter RoofPoint/Stairs", "wait 1.2");
        Assert.Equal(Scene.SecondFloorStart.transform.position, Sir.transform.position);
        Next();
        Assert.Same(Scene.SirNpc, GameManager.manager.charactor);
        // GetIron and FinishGetIron are animation events sent by hand. After them the iron is
        // hidden and SirNpc goes idle.
        Run("send SirNpc GetIron", "send SirNpc FinishGetIron");
        Assert.False(Scene.Iron.activeSelf);
        Assert.True(Bool(Scene.SirNpc, "Idle"));
        Run("wait 2");
        Next();
        Run("wait 2");
        Assert.Same(Sir.gameObject, GameManager.manager.charactor);
        Assert.Equal(Scene.GrilRestStart.transform.position, Sir.transform.position);
        Assert.Equal(Scene.GrilRest.transform.position, Scene.GrilNpcS.transform.position);
        Assert.True(Scene.GrilNpcS.GetComponent<Collider2D>().enabled);
        // Three more steps end with the girl's sprite named GirlFallDown, SirNpc heading toward
        // her, and the dialog closed.
        Next(3);
        Assert.Equal("GirlFallDown", Scene.GrilNpcS.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Bool(Scene.SirNpc, "GoToGril"));
        Assert.False(UI.Dialog.activeSelf);
    }

    [Fact]
    public void ThroughTheOpenGroceryDoorSirReachesThePatioAndTheChaptersEnd()
    {
        Opened();
        // Attack opens the door, and SetGroDoorTrigger replaces its Interaction child with Stairs,
        // as Job09 also checks.
        Run("enter GroDoor/Interaction", "send UIManager InteractiveButtonOnClick", "send UIManager Option_Attack", "send GroDoor SetGroDoorTrigger");
        Run("enter GroDoor/Stairs", "wait 1.2");
        Assert.Same(Scene.SirNpcP, GameManager.manager.charactor);
        Assert.True(Bool(Scene.SirNpcP, "GoBonfire"));
        // On the patio SirNpcP takes control and walks to the bonfire, and the operation button is
        // hidden.
        Assert.False(UI.OperationButton.activeSelf);

        Run("send SirNpcP GoBonfireMoveFinish");
        Next(2);
        Run("wait 2");
        // Once the bonfire walk ends, the camera's field of view reaches at least 70 and the sixth
        // child of the occlusion overlay shows.
        Assert.True(Camera.main.fieldOfView >= 70);
        Assert.True(UI.gm_Occlusion.transform.GetChild(5).gameObject.activeSelf);
    }

    [Fact]
    public void LeavingTheAislePlaysItsLines()
    {
        Opened();
        // SirLeaveAisle goes to ShowPlot as its argument. After 2.5 seconds its line is on screen,
        // and one Next closes the dialog.
        Run("send PlotManager ShowPlot SirLeaveAisle", "wait 2.5");
        Assert.Equal("I am out of that aisle at last.", UI.DialogInfoText.text);
        Next();
        Assert.False(UI.Dialog.activeSelf);
    }

    [Fact]
    public void Job09_DoorsOpenStairsMoveBehindTheFade()
    {
        Start("pharmacy");
        Next(3);
        // In the pharmacy, pressing the button at the door's Interaction enables its Animator. The
        // OpenDoor event then swaps Collider1 for Collider2 and removes the Interaction.
        Run("enter Interaction", "hold D 0.1", "send UIManager InteractiveButtonOnClick");
        Assert.True(Find("Door").GetComponent<Animator>().enabled);
        Run("send Door OpenDoor");
        Assert.Equal((false, true), (Find("Door/Collider1") != null, Find("Door/Collider2") != null));
        Assert.Null(Find("Door/Interaction"));
        Assert.False(UI.isDefine);

        // The same test then moves on to the depot to check the grocery door and a staircase.
        Opened();
        Run("send GroDoor SetGroDoorTrigger");
        Assert.NotNull(Find("GroDoor/Stairs"));
        Assert.Null(Find("GroDoor/Interaction"));
        // The fade covers the screen by 0.5 seconds and Sir cannot be operated. By 1.2 seconds he
        // is back under control at x = 98.8.
        Run("enter stairs1/Stairs", "wait 0.5");
        Assert.True(UI.Occlusion.activeSelf);
        Assert.False(Sir.IsOperate);
        Run("wait 0.7");
        Assert.True(Sir.IsOperate);
        Assert.Equal(98.8f, Sir.transform.position.x, 3);
    }

    [Theory]
    [InlineData("stairs2", 13, 5, 2.5f)]
    [InlineData("stairs3", -6.07f, -3.49f, 2)]
    [InlineData("stairs4", 24.03f, -2.2f, 2)]
    [InlineData("MountainPoint", 70, 15, 1)]
    [InlineData("GroDoor2", 100, 0, 2)]
    public void EachStairsPlacesAndScalesTheCharacter(string stairs, float x, float y, float scale)
    {
        Opened();
        // Sir's scale is set to 2 first, so each row proves that the stairs set a new scale
        // instead of keeping the old one; for example, MountainPoint brings it back to 1.
        Sir.transform.localScale = new Vector3(2, 2, 1);

        Run("enter " + stairs + "/Stairs", "wait 1.2");

        Assert.Equal((x, y), (Sir.transform.position.x, Sir.transform.position.y));
        Assert.Equal(scale, Sir.transform.localScale.x, 3);
        Assert.True(Sir.GetComponent<Animator>().GetBool("Idle"));
    }

    [Fact]
    public void TheOverlayFadesInOutAndTints()
    {
        // Starts without Opened, so the overlay's own opening fade has ended and the overlay is
        // inactive by 2.5 seconds.
        Start("depot");
        Occlusion overlay = UI.Occlusion.GetComponent<Occlusion>();
        Run("wait 2.5");
        Assert.False(UI.Occlusion.activeSelf);

        overlay.ShowOcclusion();
        Run("wait 1.1");
        Assert.True(overlay.OcclusionColor.color.a >= 1);
        overlay.HideOcclusionInfo();
        Run("wait 0.5");
        overlay.ShowOcclusionPlot();
        Run("wait 1");
        Assert.True(UI.Occlusion.activeSelf);
        Assert.True(overlay.OcclusionColor.color.a >= 1);

        // Aisle1ColorIE sets its colour at once and makes the overlay ignore raycasts.
        // Aisle2ColorIE instead fades toward Aisle2Color over about a second, here from alpha 0 to
        // 0.5, checked to one decimal.
        overlay.Aisle1ColorIE();
        Assert.Equal(overlay.Aisle1Color, overlay.OcclusionColor.color);
        Assert.False(overlay.OcclusionColor.raycastTarget);
        overlay.OcclusionColor.color = new Color(0, 0, 0, 0);
        overlay.Aisle2Color = 0.5f;
        overlay.Aisle2ColorIE();
        Run("wait 1");
        Assert.Equal(0.5f, overlay.OcclusionColor.color.a, 1);
    }

    [Fact]
    public void Job10_TheAisleScaresSirAndThePaintingMovesHimOn()
    {
        Opened();
        // The aisle triggers count down from AisleItem2. Item 2 shows the painting and the blood,
        // item 1 tints the overlay and starts the laughter, and item 0 swaps Blood for Blood1.
        Run("enter AisleItem2");
        Assert.NotNull(Find("passageway/Aisle/Painting"));
        Assert.NotNull(Find("passageway/Aisle/Blood"));
        Run("enter AisleItem1");
        Assert.Equal(UI.Occlusion.GetComponent<Occlusion>().Aisle1Color, UI.Occlusion.GetComponent<Occlusion>().OcclusionColor.color);
        Assert.True(SoundBase.sound.laughterAudio.isPlaying);
        Run("enter AisleItem0");
        Assert.Null(Find("passageway/Aisle/Blood"));
        Assert.NotNull(Find("passageway/Aisle/Blood1"));

        Run("wait 0.1", "enter PaintingScope", "send UIManager InteractiveButtonOnClick");
        Assert.False(Sir.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(Sir.transform.position, Find("AisleSirNpc").transform.position);
        Run("wait 3.1");
        Assert.Equal(30, Sir.transform.position.x);
        Assert.True(Sir.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(Find("AisleSirNpc"));

        // AisleItem3 stops the laughter, moves Sir to x = 40 and returns him to AisleStay.normal.
        Run("enter AisleItem3", "wait 1.1");
        Assert.False(SoundBase.sound.laughterAudio.isPlaying);
        Assert.Equal(40, Sir.transform.position.x);
        Assert.Equal(AisleStay.normal, Sir.aisleStay);
    }

    [Fact]
    public void AisleTriggersFireOnlyInTheirOrder()
    {
        Opened();
        Aisle aisle = Find("Aisle").GetComponent<Aisle>();
        // Entering AisleItem1 or AisleItem0 before AisleItem2 changes nothing. After AisleItem3
        // every item is disabled, so later entries leave the laughter off and Sir at x = 40.
        Run("enter AisleItem1", "enter AisleItem0");
        Assert.False(SoundBase.sound.laughterAudio.isPlaying);
        Assert.Null(Find("passageway/Aisle/Blood1"));

        Run("enter AisleItem2", "enter AisleItem0", "enter AisleItem2");
        Assert.Null(Find("passageway/Aisle/Blood"));
        Run("enter AisleItem3", "wait 1.1", "enter AisleItem1", "enter AisleItem3", "wait 1.1");
        Assert.All(aisle.aisleItem, a => Assert.False(a.AisleIsEnable));
        Assert.False(SoundBase.sound.laughterAudio.isPlaying);
        Assert.Equal(40, Sir.transform.position.x);

        // SetAisleStay followed by a key hold shows Blood again.
        Run("send Aisle SetAisleStay", "hold D 0.1");
        Assert.True(Scene.Blood.activeSelf);
    }

    [Fact]
    public void TheFirstMoveOnTheMountainAndOnTheRoofSendsTheMonsterOnce()
    {
        Opened();
        Animator monster = Scene.MonsterM.GetComponent<Animator>();
        // SirIsOnMon is set by hand. The first key hold sends the monster toward the girl and
        // clears the flag, and pressing the Down button on the roof does the same for SirIsOnBrd.
        Sir.SirIsOnMon = true;
        Run("hold A 0.1");
        Assert.True(monster.GetBool("MoveToGril1"));
        Assert.False(Sir.SirIsOnMon);

        Run("enter MountainPoint/Stairs", "wait 1.2");
        Assert.True(Sir.SirIsOnBrd);
        Run("send Down OnPointerDown", "wait 0.1", "send Down OnPointerUp");
        Assert.True(monster.GetBool("MoveToGril2"));
        Assert.False(Sir.SirIsOnBrd);
    }

    [Fact]
    public void Job11_TheNpcsAnimationEventsDriveTheirScenes()
    {
        Opened();
        // Each NPC object is activated by hand and fed its animation events directly, without
        // playing the story up to that point.
        GameObject girl = Find("GrilNpc");
        Assert.True(Bool(girl, "LeftIdle"));
        Scene.GrilNpcM.SetActive(true);
        Run("wait 0.1");
        Assert.True(Bool(Scene.GrilNpcM, "MoveOnM"));
        Run("send GrilNpcM FinishMoveOnM");
        Assert.True(Bool(Scene.GrilNpcM, "LeftIdle"));
        Run("send GrilNpcM RunAwayFinish");
        Assert.Null(Find("GrilNpcM"));
        Run("send GrilNpcS FacingSirInfo");
        Assert.Equal("GirlDownIdle", Scene.GrilNpcS.GetComponent<SpriteRenderer>().sprite.name);

        Scene.SirNpc.SetActive(true);
        Run("send SirNpc FinishMoveToGril", "send SirNpc GirlFacingSir");
        Assert.True(Bool(Scene.SirNpc, "FacingGril"));
        Scene.SirNpcP.SetActive(true);
        Assert.True(Bool(Scene.SirNpcP, "GoBonfire"));

        Scene.MonsterM.SetActive(true);
        Run("wait 0.1");
        Assert.True(Bool(Scene.MonsterM, "OnMon"));
        Run("send MonsterM FinishOnMon", "send MonsterM ShowMonsterGoToGril2");
        Assert.True(Bool(Scene.MonsterM, "IdleMon"));
        // ShowMonsterGoToGril2 scales the monster to 3 and hides its sprite for about a second
        // before showing it again. MonsterGoToGrilFinish then opens the game-over panel.
        Assert.Equal(3, Scene.MonsterM.transform.localScale.x);
        Assert.False(Scene.MonsterM.GetComponent<SpriteRenderer>().enabled);
        Run("wait 1.1");
        Assert.True(Scene.MonsterM.GetComponent<SpriteRenderer>().enabled);
        Run("send MonsterM MonsterGoToGrilFinish");
        Assert.True(UI.GameOverPanel.activeSelf);
    }

    [Fact]
    public void TheUncleWaitsForHisAnimatorAndTheSmallEffectsRunOut()
    {
        Start("pharmacy");
        GameObject uncle = Scene.UncleNpc;
        uncle.SetActive(true);
        Run("wait 0.1");
        // The uncle's Animator is disabled while AniToRightMove is sent, so RightMove is still
        // false right after re-enabling and turns true only within the next 1.1 seconds.
        uncle.GetComponent<Animator>().enabled = false;
        Run("send UncleNpc AniToRightMove", "wait 1");
        uncle.GetComponent<Animator>().enabled = true;
        Assert.False(Bool(uncle, "RightMove"));
        Run("wait 1.1");
        Assert.True(Bool(uncle, "RightMove"));
        // AniToIdle leaves the uncle at x = -4.88 with the drugstore's monster trigger present.
        Run("send UncleNpc AniToIdle");
        Assert.NotNull(Find("drugstore/monsterTrigger"));
        Assert.Equal(-4.88f, uncle.transform.position.x);

        Opened();
        GameObject standIn = Find("Aisle").GetComponent<Aisle>().SirNpc;
        standIn.SetActive(true);
        Run("wait 0.3");
        Assert.Equal("SirSide", standIn.GetComponent<SpriteRenderer>().sprite.name);
        Run("wait 0.5");
        Assert.Equal("SirFront", standIn.GetComponent<SpriteRenderer>().sprite.name);

        Scene.Blood.SetActive(true);
        // HideBlood fades the blood below alpha 0.6 within 1.5 seconds and deactivates it by 2.1
        // seconds.
        Run("send Blood HideBlood", "wait 1.5");
        Assert.True(Scene.Blood.GetComponent<SpriteRenderer>().color.a < 0.6f);
        Run("wait 0.6");
        Assert.False(Scene.Blood.activeSelf);
    }

    [Fact]
    public void Job14_NextChapterLeadsThePharmacyToTheDepotOnly()
    {
        Start("pharmacy");
        // From the pharmacy, NextChapter loads the depot and empties the item list. Sent again in
        // the depot, it stays there with Sir present.
        GameManager.manager.GetAritcle(ArticleType.Adrenaline);
        Run("send UIManager NextChapter", "wait 0.1");
        Assert.Equal("depot", Application.loadedLevelName);
        Assert.Empty(PlayerData.MyArticle);

        Run("send UIManager NextChapter", "wait 0.1");
        Assert.NotNull(Find("Sir"));
        Assert.Equal("depot", Application.loadedLevelName);
    }
}
