/*
 * Register files four builders under the scene names that Engine.LoadScene takes, and each builder
 * creates that scene's objects through the small helpers below. Go makes a named, tagged object
 * that can be parented and start inactive, Add and At build on it, Trigger adds a tagged
 * Collider2D and Art a named sprite. Loading builds the loading screen, the GameManager with its
 * sound sources and, through UI, the whole canvas; StartUpCode builds the chapter menu. Pharmacy
 * and Depot both begin with Chapter for the shared data, party, plot runner and camera, then fill
 * the PlotManager's plots and the ScenceManager's fields with the objects they make. Order inside
 * a builder matters wherever a later step looks up an earlier object, as Stairs does with the
 * child that Item names.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes, built in code as the engine would load them: just the objects that the scripts
// look up by field, name, tag or child index. Art is a blank placeholder sprite.
public static class Scenes
{
    public static void Register()
    {
        // The chapter names are the same strings that StartUpCode gives its ChapterItem objects,
        // "pharmacy" and "depot"; "Loading" is the scene Main loads first.
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("StartUpCode", StartUpCode);
        Engine.RegisterScene("pharmacy", Pharmacy);
        Engine.RegisterScene("depot", Depot);
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root, where Program's show lists it while it is
        // active.
        g.transform.parent = parent?.transform;
        // An object that starts inactive is skipped by GameObject.Find and by show until something
        // activates it.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        // Each call makes a new object named by the argument and returns only the component;
        // callers reach the object through gameObject.
        return Go(name, parent, active).AddComponent<T>();
    }

    static GameObject At(string name, float x, float y, GameObject parent = null, bool active = true)
    {
        GameObject g = Go(name, parent, active);
        // The x and y given are the world position, and z is always 0.
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static Sprite Art(string name)
    {
        // A sprite holds nothing but its name, which is what show prints in brackets.
        return new Sprite(name);
    }

    // A trigger the character can enter.
    static Collider2D Trigger(string name, GameObject parent, string tag, bool active = true)
    {
        // Program's enter and exit commands hand this collider to the character, and the tag marks
        // what kind of area it is, such as InteractionScope, Aisle or Stairs.
        return Go(name, parent, active, tag).AddComponent<Collider2D>();
    }

    static void Loading()
    {
        GameObject screen = Go("LoadingScreen");
        Loading loading = Add<Loading>("Loading", screen);
        loading.LoadingSprite = Go("LoadingSprite", screen);
        loading.FirstStart = Go("FirstStart", screen);
        loading.LoadingText = Add<Text>("LoadingText", screen);
        loading.LoadingImage = Add<Image>("LoadingImage", screen);
        // White with alpha 0, so the loading image starts fully transparent.
        loading.LoadingImage.color = new Color(1, 1, 1, 0);

        GameManager manager = Add<GameManager>("GameManager");
        manager.Music = Add<AudioSource>("MusicBase");
        // MusicBase sits on the same object as the music source; SoundBase does the same for the
        // sound source and gets its own child source for the laughter clip.
        manager.Music.gameObject.AddComponent<MusicBase>();
        manager.Sound = Add<AudioSource>("SoundBase");
        SoundBase sound = manager.Sound.gameObject.AddComponent<SoundBase>();
        sound.laughterAudio = Add<AudioSource>("Laughter", sound.gameObject);
        sound.laughter = new AudioClip("laughter");
        Add<EventSys>("EventSys");
        Add<UmengSDKManager>("UmengSDKManager");
        // The canvas is built in the Loading scene rather than in a chapter scene.
        UI();
    }

    static void UI()
    {
        GameObject canvas = Go("UIManager");
        canvas.AddComponent<Canvas>();
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.defineSprite = Art("define");
        ui.ExploreSprite = Art("explore");
        ui.TalkSprite = Art("talk");
        // One sprite per CharactorType name in declaration order, so the index is the enum value:
        // Uncle 0, Gril 1, Sir 2, select 3, Animator 4.
        ui.Avatar = Enum.GetNames(typeof(CharactorType)).Select(Art).ToArray();

        GameObject game = ui.GamePanel = Go("GamePanel", canvas);
        ui.InteractiveButton = Go("InteractiveButton", game);
        ui.InteractiveImage = ui.InteractiveButton.AddComponent<Image>();
        // The interaction image starts with the define sprite; ExploreSprite and TalkSprite are
        // set on the UIManager but on no image here.
        ui.InteractiveImage.sprite = ui.defineSprite;
        ui.InteractiveButtonImage = Go("InteractiveButtonImage", ui.InteractiveButton);
        ui.OperationButton = Go("OperationButton", game);
        foreach (string direction in new[] { "Up", "Down", "Left", "Right" })
            Add<ButtonsScript>(direction, ui.OperationButton);
        // Dialog starts inactive while its children are active, so activating Dialog alone shows
        // all of them.
        ui.Dialog = Go("Dialog", game, false);
        ui.DialogImage = Add<Image>("DialogImage", ui.Dialog);
        ui.DialogInfoText = Add<Text>("DialogInfoText", ui.Dialog);
        ui.ExploreText = Add<Text>("ExploreText", ui.Dialog);
        ui.DialogYesButton = Go("DialogYesButton", ui.Dialog);
        // Seven inactive option objects, Option0 to Option6, directly under GamePanel.
        ui.Option = Enumerable.Range(0, 7).Select(i => Go("Option" + i, game, false)).ToArray();
        ui.SelectPanel = Go("SelectPanel", game, false);
        ui.SP_Option1 = Add<Text>("SP_Option1", ui.SelectPanel);
        ui.SP_Option2 = Add<Text>("SP_Option2", ui.SelectPanel);

        // UIPanel starts hidden; inside it the ArticlePanel is active and the document, setting
        // and store panels are not, so showing UIPanel shows the article panel first.
        ui.UIPanel = Go("UIPanel", canvas, false);
        ui.ArticlePanel = Go("ArticlePanel", ui.UIPanel);
        ArticlePanel articles = ui.ArticlePanel.AddComponent<ArticlePanel>();
        articles.Article = Go("Article", ui.ArticlePanel);
        articles.Article_Avatar = Add<Image>("Article_Avatar", articles.Article);
        articles.Article_Name = Add<Text>("Article_Name", articles.Article);
        articles.Article_Description = Add<Text>("Article_Description", articles.Article);
        articles.Chara1_Avatar = Add<Image>("Chara1_Avatar", ui.ArticlePanel);
        articles.Chara1_life = Add<Text>("Chara1_life", ui.ArticlePanel);
        articles.Chara1_Spirit = Add<Text>("Chara1_Spirit", ui.ArticlePanel);
        articles.Chara2_Avatar = Add<Image>("Chara2_Avatar", ui.ArticlePanel);
        articles.Chara2_life = Add<Text>("Chara2_life", ui.ArticlePanel);
        articles.Chara2_Spirit = Add<Text>("Chara2_Spirit", ui.ArticlePanel);
        // Four empty slots, Slot0 to Slot3, each with a hidden Icon as child 0 and a hidden Select
        // as child 1; Select is held in no field, so it can be reached only by name or index.
        articles.AllItem = Enumerable.Range(0, 4).Select(i =>
        {
            AritcleItem slot = Add<AritcleItem>("Slot" + i, ui.ArticlePanel);
            slot.ThisItemIsNull = true;
            slot.AritcleImage = Add<Image>("Icon", slot.gameObject, false);
            Go("Select", slot.gameObject, false);
            return slot;
        }).ToArray();
        ui.DocumentPanel = Go("DocumentPanel", ui.UIPanel, false);
        ui.SettingPanel = Go("SettingPanel", ui.UIPanel, false);
        SettingPanel setting = ui.SettingPanel.AddComponent<SettingPanel>();
        setting.MusicImage = Add<Image>("MusicImage", ui.SettingPanel);
        setting.SoundImage = Add<Image>("SoundImage", ui.SettingPanel);
        foreach (string button in new[] { "PlusMusic", "LessMusic", "PlusSound", "LessSound" })
            Add<SoundButtonScript>(button, ui.SettingPanel);
        ui.StorePanel = Go("StorePanel", ui.UIPanel, false);

        // The pickup popup starts inactive under the canvas, and its object is also stored on
        // UIManager as getAritcle.
        GetAritcle pickup = Add<GetAritcle>("getAritcle", canvas, false);
        ui.getAritcle = pickup.gameObject;
        pickup.Avatar = Add<Image>("Avatar", ui.getAritcle);
        pickup.Label = Add<Text>("Label", ui.getAritcle);
        pickup.Info = Add<Text>("Info", ui.getAritcle);
        ui.GameOverPanel = Go("GameOverPanel", canvas, false);
        ui.gm_Occlusion = Go("gm_Occlusion", game, false);
        // A transparent black cover; the six ending parts below it start inactive and sit at child
        // indexes 0 to 5 in the listed order.
        ui.gm_Occlusion.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        ui.gm_Occlusion.AddComponent<Occlusion>();
        foreach (string part in new[] { "EndTitle", "EndText", "RestartButton", "MenuButton", "EndPicture", "NextChapter" })
            Go(part, ui.gm_Occlusion, false);
        ui.Occlusion = Go("Occlusion", canvas, false);
        ui.Occlusion.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        // The second cover differs from the first by its Aisle1Color, a dark red at 40 percent
        // opacity.
        ui.Occlusion.AddComponent<Occlusion>().Aisle1Color = new Color(0.5f, 0, 0, 0.4f);
    }

    static void StartUpCode()
    {
        StartUIManager menu = Add<StartUIManager>("StartUIManager");
        menu.MainMenu = Go("MainMenu", menu.gameObject);
        // The chapter list starts hidden behind MainMenu.
        menu.SelectChapter = Go("SelectChapter", menu.gameObject, false);
        menu.ChapterContent = Go("ChapterContent", menu.SelectChapter);
        menu.ChapterContent.AddComponent<RectTransform>();
        foreach (string chapter in new[] { "pharmacy", "depot" })
            Go("Click", Add<ChapterItem>(chapter, menu.ChapterContent).gameObject, false);
    }

    static Plot Plot(params (CharactorType, string)[] lines)
    {
        // Lines keep the order in which they are given.
        Plot plot = ScriptableObject.CreateInstance<Plot>();
        plot.plotInfo = lines.Select(l => new PlotInfo { type = l.Item1, dialogue = l.Item2 }).ToList();
        return plot;
    }

    // What every chapter holds: the data, the party, the plots' runner before the scene's, the camera.
    static (PlotManager, ScenceManager) Chapter()
    {
        GameData data = Add<GameData>("GameData");
        data.itemInfos = ScriptableObject.CreateInstance<ItemInfos>();
        foreach (ItemType type in Enum.GetValues<ItemType>())
            data.itemInfos.itemInfo.Add(new ItemInfo { type = type, description = "You look at the " + type + "." });
        data.AritcleItemInfos = ScriptableObject.CreateInstance<AritcleItemInfos>();
        // Skip(1) leaves out ArticleType.None, so five articles are made, each named and pictured
        // by its member name.
        foreach (ArticleType type in Enum.GetValues<ArticleType>().Skip(1))
            data.AritcleItemInfos.aritcleItemInfo.Add(new AritcleItemInfo { type = type, name = type.ToString(), description = "A " + type + ".", Avatar = Art(type.ToString()) });

        PlayerData party = Add<PlayerData>("PlayerData");
        // The party is Uncle, Gril and Sir in that order, each starting at 5 of 5 life and 3 of 5
        // spirit.
        party.playDefaultInfo = new[] { CharactorType.Uncle, CharactorType.Gril, CharactorType.Sir }
            .Select(t => new PlayerInfo { cType = t, Avatar = Art(t.ToString()), Life = 5, MaxLife = 5, Spirit = 3, MaxSpirit = 5 }).ToArray();

        PlotManager plots = Add<PlotManager>("PlotManager");
        ScenceManager scene = Add<ScenceManager>("ScenceManager");
        // Tagged MainCamera, the tag Unity uses for Camera.main, with a field of view of 47.
        GameObject camera = Go("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>().fieldOfView = 47;
        camera.AddComponent<CameraContorl>();
        return (plots, scene);
    }

    // A character the player can operate, tagged "Charactor".
    static Charactor Player(string name, CharactorType type, bool operate, bool active = true)
    {
        GameObject g = Go(name, null, active, "Charactor");
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<SpriteRenderer>();
        // The Animator, Rigidbody2D, SpriteRenderer and Collider2D are added before Charactor, so
        // they already exist when that script is attached.
        g.AddComponent<Collider2D>();
        Charactor charactor = g.AddComponent<Charactor>();
        charactor.type = type;
        charactor.IsOperate = operate;
        return charactor;
    }

    // An item with its interaction scope, a child the character enters.
    static Items Item(string name, ItemType type, CharactorAniType needAni, float x, string scope = null, GameObject parent = null)
    {
        GameObject g = At(name, x, 0, parent);
        g.AddComponent<SpriteRenderer>();
        Items item = g.AddComponent<Items>();
        item.type = type;
        item.NeedAni = needAni;
        // The scope child is named by scope, or by the item's name plus "Scope" when none is
        // given, e.g. "CounterInScope"; it is tagged InteractionScope.
        Trigger(scope ?? name + "Scope", g, "InteractionScope");
        return item;
    }

    static void Pharmacy()
    {
        (PlotManager plots, ScenceManager scene) = Chapter();
        plots.Drugstore_UncleWithGril1 = Plot((CharactorType.Uncle, "Help... my heart..."), (CharactorType.Gril, "Uncle! Hold on!"), (CharactorType.Uncle, "My pills... behind the counter..."));
        plots.Drugstore_UncleWithGrilToAdrenaline = Plot((CharactorType.Gril, "Here, the adrenaline."), (CharactorType.Uncle, "No... not that one..."));
        plots.Drugstore_UncleWithGrilToPHT = Plot((CharactorType.Gril, "Here, your tablets."), (CharactorType.Uncle, "Thank you... I can breathe again."));
        plots.Drugstore_UncleWithGrilToy = Plot((CharactorType.Uncle, "Stay behind me, girl."));
        // A select line carries both options split by '$', and an Animator line carries an
        // animation name instead of speech.
        plots.Drugstore_UncleWithMonster = Plot((CharactorType.Gril, "What is that thing?"), (CharactorType.Animator, "ToMonster"),
            (CharactorType.Uncle, "Run while I hold it!"), (CharactorType.select, "Stay with him$Run away"), (CharactorType.Uncle, "Together, then."));
        plots.Drugstore_UncleRunAway = Plot((CharactorType.Gril, "I ran... and left him alone."));

        scene.GirlLeftIdleImage = Art("GirlLeftIdle");
        scene.GirlRightIdleImage = Art("GirlRightIdle");
        scene.UncleNpcTalkImage = Art("UncleNpcTalk");
        // Only the girl is playable here, and she starts in the AisleNotNot aisle state.
        Player("Gril", CharactorType.Gril, true).aisleStay = AisleStay.AisleNotNot;

        GameObject drugstore = Go("drugstore");
        Go("Uncle1", drugstore);
        // The standing uncle, the monster and its trigger start inactive; Uncle1 is the one
        // present at first.
        Go("Uncle", drugstore, false);
        Go("Monster", drugstore, false).AddComponent<Animator>();
        Trigger("monsterTrigger", drugstore, "MonsterTrigger", false);
        scene.UncleItem = Item("UncleItem", ItemType.uncle, CharactorAniType.LeftMove, -3).gameObject;
        // UncleNpc shares UncleItem's x of -3 but starts inactive, with its own InteractionScope
        // child.
        scene.UncleNpc = At("UncleNpc", -3, 0, null, false);
        scene.UncleNpc.AddComponent<Animator>();
        scene.UncleNpc.AddComponent<SpriteRenderer>();
        scene.UncleNpc.AddComponent<UncleNpc>();
        Trigger("UncleNpcScope", scene.UncleNpc, "InteractionScope");
        Item("CounterIn", ItemType.CounterIn, CharactorAniType.RightMove, 3);
        Item("SafePositive", ItemType.SafePositive, CharactorAniType.UpMove, 6);

        // The door's scope child is named "Interaction" rather than "DoorScope"; of its two
        // colliders only Collider1 starts active.
        Items door = Item("Door", ItemType.OpenDoor, CharactorAniType.RightMove, 9, "Interaction");
        door.gameObject.AddComponent<Animator>();
        DoorAni doorAni = door.gameObject.AddComponent<DoorAni>();
        doorAni.Collider1 = Go("Collider1", door.gameObject);
        doorAni.Collider2 = Go("Collider2", door.gameObject, false);
        for (int i = 1; i <= 5; i++)
            Trigger("Trigger" + i, null, "Trigger" + i);
    }

    // A scripted character: the animation events that the host sends reach its script.
    static T Npc<T>(string name, bool active, GameObject parent = null) where T : Component
    {
        // The Animator and SpriteRenderer come first, then the script of type T.
        GameObject g = Go(name, parent, active);
        g.AddComponent<Animator>();
        g.AddComponent<SpriteRenderer>();
        return g.AddComponent<T>();
    }

    // A stairs item: the character enters its child "Stairs".
    static Items Stairs(string name, ItemType type, float x)
    {
        // Item first tags the "Stairs" scope InteractionScope; finding it by that name then retags
        // it "Stairs".
        Items stairs = Item(name, type, CharactorAniType.RightMove, x, "Stairs");
        stairs.transform.Find("Stairs").gameObject.tag = "Stairs";
        return stairs;
    }

    static void Depot()
    {
        (PlotManager plots, ScenceManager scene) = Chapter();
        plots.Depot_SirOnAisle = Plot((CharactorType.Sir, "This aisle never seems to end."), (CharactorType.Sir, "Somebody is laughing."));
        plots.Depot_SirLeaveAisle = Plot((CharactorType.Sir, "I am out of that aisle at last."));
        plots.Depot_SirWithGrilTalk = Plot((CharactorType.Sir, "Are you alone here?"), (CharactorType.Animator, "GrilFacingSir"),
            (CharactorType.Gril, "The uncle... he stayed behind."), (CharactorType.Sir, "Come, we climb the mountain."));
        plots.Depot_SirWithGrilTalkOnMo = Plot((CharactorType.Gril, "It is so hot up here."), (CharactorType.Animator, "MonstAppear"),
            (CharactorType.Sir, "It found us. Run!"), (CharactorType.Animator, "RunAway"), (CharactorType.Gril, "Never shown."));
        plots.Depot_SirWithGrilTalkOnSe = Plot((CharactorType.Sir, "We lost it."), (CharactorType.Animator, "SirGetIron"),
            (CharactorType.Sir, "This iron bar will do."), (CharactorType.Animator, "添加床铺"), (CharactorType.Gril, "I need to rest."),
            (CharactorType.Animator, "SirMoveToGril"), (CharactorType.Sir, "How are you?"), (CharactorType.Animator, "GirlFallDown"),
            (CharactorType.Sir, "She fainted."));
        plots.Depot_SirOnPatio = Plot((CharactorType.Sir, "A fire in the patio."), (CharactorType.Sir, "Is this the way out?"));

        // Sir is the only playable character in this chapter.
        Player("Sir", CharactorType.Sir, true);
        scene.SirNpc = Npc<SirNpc>("SirNpc", false).gameObject;
        scene.SirNpcP = Npc<SirNpc>("SirNpcP", false).gameObject;
        // Three inactive SirNpc copies are kept in separate ScenceManager fields.
        scene.SirNpcM = Npc<SirNpc>("SirNpcM", false).gameObject;
        scene.GrilNpcS = Npc<GrilNpc>("GrilNpcS", true).gameObject;
        // GrilNpcS starts active with a disabled Collider2D and its three resting sprites.
        scene.GrilNpcS.AddComponent<Collider2D>().enabled = false;
        GrilNpc rest = scene.GrilNpcS.GetComponent<GrilNpc>();
        (rest.Rest, rest.FallDown, rest.DownIdle) = (Art("GirlRest"), Art("GirlFallDown"), Art("GirlDownIdle"));
        scene.GrilNpcM = Npc<GrilNpc>("GrilNpcM", false).gameObject;
        scene.MonsterM = Npc<MonsterNpc>("MonsterM", false).gameObject;
        // Start points are plain positioned objects; RoofStart at (70, 15) lies between
        // MountainStart at (60, 10) and the second-floor points at y 20.
        scene.AisleStart = At("AisleStart", 5, 0);
        scene.BridgeStart = At("BridgeStart", 40, 0);
        scene.MountainStart = At("MountainStart", 60, 10);
        scene.GrilRestStart = At("GrilRestStart", 80, 20);
        scene.RoofStart = At("RoofStart", 70, 15);
        scene.SecondFloorStart = At("SecondFloorStart", 78, 20);
        scene.GrilRest = At("GrilRest", 82, 20);
        scene.GroStart = At("GroStart", 100, 0);
        scene.Blood = Npc<blood>("Blood", false).gameObject;
        scene.Iron = Go("Iron");
        scene.Pliers = Go("Pliers");

        Aisle aisle = Add<Aisle>("Aisle", Go("passageway"));
        // Four aisle triggers numbered 0 to 3; only AisleItem3 starts enabled, since AisleIsEnable
        // is i == 3.
        aisle.aisleItem = Enumerable.Range(0, 4).Select(i =>
        {
            AisleItem item = Trigger("AisleItem" + i, aisle.gameObject, "Aisle").gameObject.AddComponent<AisleItem>();
            (item.AisleNum, item.AisleIsEnable) = (i, i == 3);
            return item;
        }).ToArray();
        // The aisle's Blood and Blood1 are children of the aisle, separate from scene.Blood at the
        // root.
        aisle.Blood = Go("Blood", aisle.gameObject);
        aisle.Blood1 = Go("Blood1", aisle.gameObject);
        aisle.Painting = Item("Painting", ItemType.Painting, CharactorAniType.UpMove, 20, null, aisle.gameObject).gameObject;
        aisle.SirNpc = Npc<SirNpcRotate>("AisleSirNpc", false, aisle.gameObject).gameObject;
        // Index 0 is the back view, 1 the side and 2 the front.
        aisle.SirNpc.GetComponent<SirNpcRotate>().RotateImage = new[] { Art("SirBack"), Art("SirSide"), Art("SirFront") };
        aisle.Node2Position = At("Node2Position", 30, 0, aisle.gameObject);

        // A second GrilNpc, active, with an InteractionScope child the character can enter.
        Trigger("GrilNpcScope", Npc<GrilNpc>("GrilNpc", true).gameObject, "InteractionScope");
        Item("GroceryLibrary", ItemType.GroceryLibrary, CharactorAniType.UpMove, 104);
        Item("WorkTable", ItemType.WorkTable, CharactorAniType.RightMove, 106);
        Item("Gro2Cabinet", ItemType.Gro2Cabinet, CharactorAniType.LeftMove, 108);
        Items groDoor = Stairs("GroDoor", ItemType.GroDoor, 110);
        scene.GroDoor = groDoor.gameObject;
        // The door's Stairs scope starts inactive, and a separate Interaction scope is added
        // beside it.
        groDoor.transform.Find("Stairs").gameObject.SetActive(false);
        Trigger("Interaction", scene.GroDoor, "InteractionScope");
        scene.GroDoor.AddComponent<Animator>();
        scene.GroDoor.AddComponent<DoorAni>();
        // Seven stairs-type items, each named by its ItemType member, all at x 0 and each with a
        // Stairs child.
        foreach (ItemType type in new[] { ItemType.stairs1, ItemType.stairs2, ItemType.stairs3, ItemType.stairs4, ItemType.MountainPoint, ItemType.RoofPoint, ItemType.GroDoor2 })
            Stairs(type.ToString(), type, 0);
    }
}
