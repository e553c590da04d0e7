/*
 * Tests game components outside any scene. The constructor resets the engine world and clears the
 * recorded analytics reports. Each test then adds one component to a new GameObject, drives it
 * with Engine.Frame, Engine.Run or direct calls, and checks results such as PlayerData.data,
 * GameData.model, GameData.language, mesh vertices or Analytics.Reports. Party builds the stat
 * templates that SetNowOperateCharaInfo picks from by index. The assembly attribute turns off
 * parallel runs because every test shares one engine world.
 */
using System.Collections.Generic;
using Umeng;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

// The engine's world is one, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs that need no scene: each puts the game's class on a GameObject and drives it through frames.
public class StandaloneJobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one.
    /// </summary>
    public StandaloneJobTests()
    {
        Engine.Reset();
        Analytics.Reports.Clear();
    }

    /// <summary>
    /// Sets up three templates, Uncle at 0, Gril at 1 and Sir at 2. The first argument of
    /// SetNowOperateCharaInfo fills operateChara[0] and the second fills operateChara[1].
    /// </summary>
    static PlayerData Party()
    {
        PlayerData data = new GameObject("PlayerData").AddComponent<PlayerData>();
        data.playDefaultInfo = new[]
        {
            new PlayerInfo { cType = CharactorType.Uncle, Life = 5, MaxLife = 10, Spirit = 5, MaxSpirit = 10 },
            new PlayerInfo { cType = CharactorType.Gril, Life = 4, MaxLife = 6, Spirit = 3, MaxSpirit = 6 },
            new PlayerInfo { cType = CharactorType.Sir, Life = 8, MaxLife = 8, Spirit = 8, MaxSpirit = 8 }
        };
        return data;
    }

    [Fact]
    public void Job12_PartyStatsComeFromTheTemplatesAndChangeWithinBounds()
    {
        PlayerData data = Party();
        // A frame passes before the static PlayerData.data is used, and the test then checks that
        // it is this component.
        Engine.Frame();

        // Sir and Gril form the party. Gril's life goes from 4 - 1 to 3, and Sir's spirit from 8 -
        // 3 to 5.
        PlayerData.data.SetNowOperateCharaInfo(2, 1);
        PlayerData.data.AddCharaLife(1, -1);
        PlayerData.data.AddCharaSpirit(0, -3);

        Assert.Same(data, PlayerData.data);
        Assert.Equal(CharactorType.Sir, data.operateChara[0].cType);
        Assert.Equal(3, data.operateChara[1].Life);
        Assert.Equal(5, data.operateChara[0].Spirit);

        // A new game selects the party again from unchanged templates.
        data.SetNowOperateCharaInfo(2, 1);
        // Life 4 and spirit 8 are the template values again, so the earlier changes never reached
        // playDefaultInfo.
        Assert.Equal((4, 8), (data.operateChara[1].Life, data.operateChara[0].Spirit));
    }

    [Fact]
    public void PartyStatsClampAtZeroAndAtTheirMaximum()
    {
        PlayerData data = Party();
        data.SetNowOperateCharaInfo(0, 1);

        // The Uncle's life of 5 + 7 clamps to MaxLife 10, and Gril's life of 4 - 9 clamps to 0.
        // Spirit goes from 5 + 6 to 10 and from 3 - 4 to 0 in the same way.
        data.AddCharaLife(0, 7);
        data.AddCharaLife(1, -9);
        data.AddCharaSpirit(0, 6);
        data.AddCharaSpirit(1, -4);

        Assert.Equal(10, data.operateChara[0].Life);
        Assert.Equal(0, data.operateChara[1].Life);
        Assert.Equal(10, data.operateChara[0].Spirit);
        Assert.Equal(0, data.operateChara[1].Spirit);
    }

    [Fact]
    public void Job15_TheScreenGivesTheModelAndTheSystemTheLanguage()
    {
        // 1080x1920 gives Model.iphone, while EachAspectKindGivesItsModel gets Android1 from
        // 1920x1080, so orientation matters for this size.
        Screen.width = 1080;
        Screen.height = 1920;
        Application.systemLanguage = SystemLanguage.Japanese;

        new GameObject("GameData").AddComponent<GameData>();

        Assert.Equal(Model.iphone, GameData.model);
        Assert.Equal("ja", GameData.language);
    }

    /// <summary>
    /// The iphoneX size gives the same model in both orientations.
    /// </summary>
    [Theory]
    [InlineData(1536, 2048, Model.ipad)]
    [InlineData(1125, 2436, Model.iphoneX)]
    [InlineData(2436, 1125, Model.iphoneX)]
    [InlineData(1920, 1080, Model.Android1)]
    [InlineData(1000, 1900, Model.Android2)]
    public void EachAspectKindGivesItsModel(int width, int height, Model model)
    {
        Screen.width = width;
        Screen.height = height;

        new GameObject("GameData").AddComponent<GameData>();

        Assert.Equal(model, GameData.model);
    }

    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, "zh")]
    [InlineData(SystemLanguage.Korean, "ko")]
    [InlineData(SystemLanguage.Unknown, "en")]
    public void EachSystemLanguageGivesItsCode(SystemLanguage language, string code)
    {
        // A language with no code of its own, shown here with Unknown, falls back to "en".
        Application.systemLanguage = language;

        new GameObject("GameData").AddComponent<GameData>();

        Assert.Equal(code, GameData.language);
    }

    /// <summary>
    /// Builds a Text with max size 21 and a best-fit size of 19, a BestFitOutline at distance (2,
    /// 2) in opaque black, and a mesh with one white vertex at (10, 20).
    /// </summary>
    static (Mesh, BestFitOutline) Outline(bool bestFit)
    {
        GameObject label = new GameObject("Label");
        Text text = label.AddComponent<Text>();
        text.resizeTextForBestFit = bestFit;
        text.resizeTextMaxSize = 21;
        text.cachedTextGenerator.fontSizeUsedForBestFit = 19;
        BestFitOutline outline = label.AddComponent<BestFitOutline>();
        outline.effectDistance = new Vector2(2, 2);
        outline.effectColor = new Color(0, 0, 0, 1);
        Mesh mesh = new Mesh();
        mesh.vertices.Add(new UIVertex { position = new Vector3(10, 20, 0), color = new Color(1, 1, 1, 1) });
        return (mesh, outline);
    }

    [Fact]
    public void Job16_FourDiagonalOutlinesScaledByTheBestFitSizeDrawUnderTheText()
    {
        (Mesh mesh, BestFitOutline outline) = Outline(true);

        outline.ModifyMesh(mesh);

        List<UIVertex> v = mesh.vertices;
        // Four offset copies come first and the original vertex last, so the outlines draw under
        // the text.
        Assert.Equal(5, v.Count);
        // With best fit, each copy sits 1.9 off (10, 20) instead of 2. The order is (+,+), (+,-),
        // (-,+), (-,-), coloured with the effect colour.
        Assert.Equal((11.9f, 21.9f), (v[0].position.x, v[0].position.y));
        Assert.Equal((11.9f, 18.1f), (v[1].position.x, v[1].position.y));
        Assert.Equal((8.1f, 21.9f), (v[2].position.x, v[2].position.y));
        Assert.Equal((8.1f, 18.1f), (v[3].position.x, v[3].position.y));
        Assert.Equal(0, v[3].color.r);
        Assert.Equal((10f, 20f, 1f), (v[4].position.x, v[4].position.y, v[4].color.r));
    }

    [Fact]
    public void OutlineIsUnscaledWithoutBestFitAndAbsentWhenInactive()
    {
        (Mesh mesh, BestFitOutline outline) = Outline(false);
        // Without best fit, the full distance applies: 10 + 2 = 12.
        outline.ModifyMesh(mesh);
        Assert.Equal(12f, mesh.vertices[0].position.x);

        (Mesh untouched, BestFitOutline off) = Outline(true);
        // A disabled outline leaves the mesh at its single vertex.
        off.enabled = false;
        off.ModifyMesh(untouched);
        Assert.Single(untouched.vertices);
    }

    [Fact]
    public void Job17_AnalyticsSessionPagesAndReports()
    {
        UmengSDKManager umeng = new GameObject("UmengSDKManager").AddComponent<UmengSDKManager>();
        // The frame produces the session start report, the first entry in the expected list.
        Engine.Frame();

        umeng.OnOpenNewPage("MenuPage");
        // Opening a second page ends the first page before beginning the new one.
        umeng.OnOpenNewPage("GamePage");
        umeng.UmentSDK_Pay(6, 60);
        umeng.UmengSDK_Buy("Life_1", 1, 10);
        umeng.UseItems("Life_1", 1, 10);
        umeng.OnPlayerLevel(3);
        umeng.StartLevel("NormalLevel_1");
        umeng.FinishLevel("NormalLevel_1");
        umeng.FailLevel("HardLevel_1");
        umeng.EventCount("tap", "menu");
        umeng.BonusCount(5, GA.BonusSource.Game);

        Assert.Equal(new[]
        {
            "start YOUR_UMENG_APP_KEY Google Play", "page begin MenuPage", "page end MenuPage", "page begin GamePage",
            "pay 6 AppStore 60", "buy Life_1 1 10", "use Life_1 1 10", "level 3", "start level NormalLevel_1",
            "finish level NormalLevel_1", "fail level HardLevel_1", "event tap menu", "bonus 5 Game"
        }, Analytics.Reports);
    }

    [Fact]
    public void ARepeatedPageIsIgnored()
    {
        // No frame runs here, so no start report appears. The repeated page adds nothing.
        UmengSDKManager umeng = new GameObject("UmengSDKManager").AddComponent<UmengSDKManager>();

        umeng.OnOpenNewPage("MapPage");
        umeng.OnOpenNewPage("MapPage");

        Assert.Equal(new[] { "page begin MapPage" }, Analytics.Reports);
    }

    [Fact]
    public void Job18_KeysMoveTheBodyAndReleaseStopsIt()
    {
        GameObject mover = new GameObject("cha");
        Rigidbody2D body = mover.AddComponent<Rigidbody2D>();
        mover.AddComponent<cha>();

        // Holding W moves at 1.4 up, and after 1 s the body is above 1.3.
        Engine.Hold(KeyCode.W);
        Engine.Run(1);
        Assert.Equal(1.4f, body.velocity.y, 3);
        Assert.True(mover.transform.position.y > 1.3f);

        // Adding A on the next frame combines -2 in x with 1.4 in y, the same speeds Gril walks
        // at.
        Engine.Hold(KeyCode.A);
        Engine.Frame();
        Assert.Equal((-2f, 1.4f), (body.velocity.x, body.velocity.y));

        // Releasing both keys zeroes the velocity within one frame.
        Engine.Release(KeyCode.W);
        Engine.Release(KeyCode.A);
        Engine.Frame();
        Assert.Equal(Vector2.zero, body.velocity);
    }
}
