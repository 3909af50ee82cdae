/*
 * Plays the game through the Play helpers, holding keys for counted frames and asserting on the
 * texts, music, positions and velocities that result, from the title screen through the game scene
 * to the endings. GameData is static and outlives scene loads, so tests set its fields directly to
 * stand for endings or traits already gained, and reload a scene when its Start must read them
 * again. The endings test builds each step on the counters left by the one before, so its steps
 * must keep their order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class TitleAndEndingTests
{
    static readonly Color32 Black = new Color32(0, 0, 0, 255);

    // The button's scene counts a frame a percent, then gives way to the next one; a second click
    // on the way changes nothing.
    static void ClickLoadsThroughTheCounter(string button, string next)
    {
        // Worked through: 50 frames give 50%, the second click is ignored, 49 more give 99%, and
        // the 100th frame after the first click swaps the scene; a count restarted by the second
        // click would read 49% here.
        string scene = Scene;
        Get<Button>(button).onClick.Invoke();
        Frames(50);
        Get<Button>(button).onClick.Invoke();
        Frames(49);
        Assert.Equal((scene, "Loading...99%"), (Scene, Text("loadingText")));
        Frames(1);
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void StartButton_LoadsGameSceneThroughTheCounter()
    {
        Begin("EntryScene");
        ClickLoadsThroughTheCounter("btnStartGame", "GameScene");
    }

    [Fact]
    public void TitleScreen_LightsALetterForEachEndingReached()
    {
        Begin("EntryScene");
        GameData.finishEnd1Count = 1;
        // Reloading runs the title's Start again, which reads the counts.
        Load("EntryScene");
        Assert.Equal(Black, Get<Text>("L").color);
        Assert.NotEqual(Black, Get<Text>("I").color);
        // The tip stays invisible until all three common endings are reached.
        Assert.Equal(0, Get<Text>("finalEndingTips").color.a);

        GameData.finishEnd2Count = GameData.finishEnd3Count = 1;
        Load("EntryScene");
        Assert.Equal(new[] { Black, Black, Black }, new[] { "L", "I", "F" }.Select(n => Get<Text>(n).color));
        Assert.NotEqual(Black, Get<Text>("E").color);
        Assert.Equal((Black, "?"), (Get<Text>("finalEndingTips").color, Text("finalEndingTips")));

        GameData.finishEnd4Count = 1;
        Load("EntryScene");
        Assert.Equal(Black, Get<Text>("E").color);
        // After the fourth ending the tip explains the letters in place of the question mark.
        Assert.StartsWith("L = Lost\n", Text("finalEndingTips"));
    }

    [Fact]
    public void RetryButton_LoadsTitleThroughTheCounter()
    {
        Begin("Ending");
        // Opened with no round played, the ending scene shows the first ending.
        Assert.Equal(("结局1", "ending1"), (Text("title"), Music.clip.name));
        ClickLoadsThroughTheCounter("btnRetry", "EntryScene");
    }

    // A new round: near the end the LIFE keys raise the jump, Space is held for the frames given,
    // then the player walks on into the ending at the height reached.
    static void JumpIntoTheEndings(int holdFrames)
    {
        Load("GameScene");
        // 300 stops short of x = 329, where the player's edge reaches the ending boxes, so the
        // jump is made before them.
        WalkTo(300);
        Frames(1, Life);
        Frames(holdFrames, KeyCode.Space);
        WalkTo(1000);
    }

    [Fact]
    public void Endings_FollowTheJumpHeightThenTheHiddenRules()
    {
        Begin("GameScene");
        WalkTo(1000);
        // Without a jump the player's centre stays at 2, below 4, so End3 is the ending met.
        Assert.Equal(("Ending", 1, 3), (Scene, GameData.finishEnd3Count, GameData.currentEnd));
        Assert.Equal(("结局3", "ending3", true), (Text("title"), Music.clip.name, Music.isPlaying));
        Assert.StartsWith("大家都觉得你混得很差", Text("content"));

        JumpIntoTheEndings(3);
        Assert.Equal((1, 2, "结局2", "ending2"), (GameData.finishEnd2Count, GameData.currentEnd, Text("title"), Music.clip.name));

        // The third ending is the first time all three are reached: it still shows as it is.
        JumpIntoTheEndings(10);
        Assert.Equal((1, 1, "结局1", "ending1"), (GameData.finishEnd1Count, GameData.currentEnd, Text("title"), Music.clip.name));
        Assert.StartsWith("你过着不错的日子", Text("content"));

        // A round after the third ending leads to a hint with no music, pointing back to the
        // start.
        Load("GameScene");
        WalkTo(1000);
        Assert.Equal(("提示", null), (Text("title"), Music.clip));
        Assert.EndsWith("在一切的开始回头看看?", Text("content"));

        Load("GameScene");
        // Walking back is allowed now, so the player can reach the final item at x = -20 before
        // heading to the end.
        WalkTo(Scenes.FinalItemX + 1);
        WalkTo(1000);
        Assert.Equal(("这不是结局", "ending4", true, 1), (Text("title"), Music.clip.name, Music.isPlaying, GameData.finishEnd4Count));
    }
}

public class GameSceneTests
{
    static void BeginOnGround(int seed = 1)
    {
        Begin("GameScene", seed);
        Frames(2);
    }

    [Fact]
    public void Platform_MovesLeftFirstAndTurnsEveryTwoSeconds()
    {
        Begin("GameScene");
        Rigidbody2D platform = Get<Rigidbody2D>("block");
        float start = InPanel(platform).x;
        // At 0.02 s a frame, 100 frames make two seconds: after 99 the platform still goes left,
        // after 102 it has turned, having moved about 30 × 2 = 60 left, and by frame 212 it has
        // turned back.
        Frames(99);
        Assert.Equal(-30, platform.velocity.x);
        Frames(3);
        Assert.Equal(30, platform.velocity.x);
        Assert.InRange(InPanel(platform).x - start, -61, -59);
        Frames(110);
        Assert.Equal(-30, platform.velocity.x);
    }

    [Fact]
    public void GameStart_PlaysYouthMusicAndRollsCodesByBand()
    {
        BeginOnGround();
        Assert.Equal(("shaonian", true), (Music.clip.name, Music.isPlaying));
        // Career codes run 13 to 17, the range by which Careers below is indexed.
        Assert.All(Items("careerList"), career => Assert.InRange(career.itemFunc, 13, 17));
        Item[] left = Items("itemArr");
        int[] early = { 1, 2, 3, 4, 10, 11, 12 }, late = { 3, 4, 5, 6, 7 };
        // Some of the 30 items are gone once the scene starts, yet at least one remains.
        Assert.InRange(left.Length, 1, 29);
        // Items before x = 210, the first setback, take the early codes; those from there on take
        // the late ones.
        Assert.All(left, item => Assert.Contains(item.itemFunc, InPanel(item).x < Scenes.ItemX(19) ? early : late));
        Assert.Contains(left, item => InPanel(item).x >= Scenes.ItemX(19));
    }

    [Fact]
    public void Walking_ScrollsThePanelAndGoesBackOnlyAfterThreeEndings()
    {
        BeginOnGround();
        Frames(5, KeyCode.A);
        // Going left from the start is refused with a tip, and the player stays at x = 0.
        Assert.Equal(("人生没有回头路", 0f), (Tips, Player.x));
        Frames(10, KeyCode.D);
        Assert.InRange(Player.x, 8, 10);
        // The panel moves opposite to the player, so the player keeps its place on screen.
        Assert.Equal(-Player.x, GameObject.Find("mainPanel").transform.position.x, 3);

        GameData.finishEnd1Count = GameData.finishEnd2Count = GameData.finishEnd3Count = 1;
        float x = Player.x;
        Frames(10, KeyCode.A);
        // With three endings reached, the same key walks back more than 5 in 10 frames.
        Assert.True(Player.x < x - 5);
    }

    [Fact]
    public void Jumping_RisesForHalfASecondOfHoldThenFalls()
    {
        BeginOnGround();
        Rigidbody2D body = Get<Rigidbody2D>("player");
        Frames(24, KeyCode.Space);
        Assert.True(body.velocity.y > 0);
        // The rise ends between 24 and 26 frames of holding: after 24 the player still climbs,
        // after 26 it falls at -50.
        Frames(2, KeyCode.Space);
        Assert.Equal(-50, body.velocity.y);
        Assert.True(Player.y > 10);
        Frames(60);
        Assert.True(Jump(20) > Jump(5));
    }

    [Fact]
    public void LifeKeys_RaiseTheWalkingSpeed()
    {
        BeginOnGround();
        Frames(2, KeyCode.D);
        float x = Player.x;
        Frames(5, KeyCode.D);
        float step = Player.x - x;
        Frames(1, Life.Append(KeyCode.D).ToArray());
        x = Player.x;
        Frames(5, KeyCode.D);
        // After the LIFE keys are pressed together with D, 5 frames cover more than three times
        // the distance that 5 frames covered before.
        Assert.True(Player.x - x > 3 * step);
    }

    [Fact]
    public void Animation_RunsOnKeysAndFallsBackToIdle()
    {
        BeginOnGround();
        Assert.Equal("ani_idle", Animation);
        foreach (KeyCode key in new[] { KeyCode.A, KeyCode.S, KeyCode.D })
        {
            Frames(1, key);
            Assert.Equal("ani_run", Animation);
            Frames(30, key);
            Assert.Equal("ani_run", Animation);
            Frames(30);
            Assert.Equal("ani_idle", Animation);
            // Only D leaves the player at 0; A and S turn it to 180.
            Assert.Equal(key == KeyCode.D ? 0 : 180, GameObject.Find("player").transform.eulerAngles.y);
        }
        Frames(1, KeyCode.Space);
        Assert.Equal("ani_jump_full", Animation);
    }

    [Fact]
    public void TakingAnItem_AppliesItsTrait()
    {
        BeginOnGround();
        Frames(1, KeyCode.L);
        Assert.Equal(("", null, false), (Tips, Get<Image>("itemBox").sprite, GameData.isLikeSporting));

        float before = Jump(25);
        Item sport = Items("itemArr").First(item => item.itemFunc == 1);
        string name = sport.gameObject.name;
        WalkTo(InPanel(sport).x - 1);
        // Standing just left of the item shows its prompt with the name hidden.
        Assert.Equal("按L获得\"？？？\n？？？", Tips);
        Frames(1, KeyCode.L);
        Assert.Equal(("获得\"热爱体育\n你将跳的更高", name, true), (Tips, Get<Image>("itemBox").sprite.name, GameData.isLikeSporting));
        Frames(1);
        Assert.Null(GameObject.Find(name));
        Assert.True(Jump(25) > before);
    }

    /// <summary>
    /// Indexed by career code minus 13, each row sets the trait its career needs and gives the tips
    /// shown with and without it.
    /// </summary>
    static readonly (Action trait, string success, string failure)[] Careers =
    {
        (() => GameData.isLikeReading = true, "自小喜欢文学的你，成为了一个好的语文老师", "尽管有了稳定的工作\n但是一无所长的你并不顺利"),
        (() => GameData.isLikeMath = true, "你数学很好,业绩蒸蒸日上", "你的数学一团糟\n你受尽了同事的白眼和老板的责骂"),
        (() => GameData.isLikeSporting = true, "你成为了明星运动员，人生顺利", "因为以前不爱运动\n你连温饱都成了问题"),
        (() => GameData.isLikeSinging = true, "你在人生娱乐公司成为了最受追捧的歌手", "唱歌太难听\n在各种网络暴力下你举步维艰"),
        (() => GameData.isLikeDrawing = true, "你成为了读者天天催更的知名漫画家", "你的漫画第一话就被强制叫停\n收入没了来源"),
    };

    [Fact]
    public void Careers_PayOffOnlyWithTheMatchingTrait()
    {
        BeginOnGround();
        float before = Jump(25);
        Item[] careers = Items("careerList");
        var (_, _, failure) = Careers[careers[0].itemFunc - 13];
        WalkTo(InPanel(careers[0]).x - 1);
        Frames(1, KeyCode.L);
        Assert.Equal(failure, Tips);
        float lower = Jump(25);
        Assert.True(lower < before);

        var (trait, success, _) = Careers[careers[1].itemFunc - 13];
        // The trait is set directly in GameData, as if its item had been taken.
        trait();
        WalkTo(InPanel(careers[1]).x - 1);
        Frames(1, KeyCode.L);
        Assert.Equal(success, Tips);
        Assert.True(Jump(25) > lower);
    }

    [Fact]
    public void FinalItem_TurnsItemsIntoCommentsAndKeepsTheJump()
    {
        BeginOnGround();
        GameData.finishEnd1Count = GameData.finishEnd2Count = GameData.finishEnd3Count = 1;
        WalkTo(Scenes.FinalItemX + 1);
        Assert.Equal("按L获得\"赢在起跑线\n你将自由选择任何你要的人生起点", Tips);
        Frames(1, KeyCode.L);
        // Once the final item is taken, every remaining item is a comment: code 999 or 0 with 指责,
        // or 999 with 理解.
        Assert.All(Items("itemArr"), item => Assert.Contains((item.itemFunc, item.itemName), new[] { (999, "指责"), (0, "指责"), (999, "理解") }));

        float before = Jump(25);
        WalkTo(Scenes.ItemX(23) + 7);
        Assert.Equal("你 已步入老年", Tips);
        // With the final item taken, reaching old age leaves the jump as it was.
        Assert.Equal(before, Jump(25), 3);
    }

    [Fact]
    public void AgeLinesAndSetbacks_ChangeTextMusicAndJump()
    {
        BeginOnGround();
        float youth = Jump(25);
        // ItemX(9) + 7 = 117 lies just past the youth line at 115; each later WalkTo target sits 2
        // past its line in the same way.
        WalkTo(Scenes.ItemX(9) + 7);
        Assert.Equal(("你 已步入青年", "qingnian", true), (Tips, Music.clip.name, Music.isPlaying));
        WalkTo(Scenes.ItemX(18) + 7);
        Assert.Equal(("你 已步入中年", "zhongnian"), (Tips, Music.clip.name));
        float middle = Jump(25);
        Assert.True(middle < youth);
        WalkTo(Scenes.ItemX(19) + 7);
        Assert.Contains(Tips, new[] { "你 投资失败\n陷入低谷", "你 中年丧偶\n痛苦不堪", "公司裁员\n失去经济来源" });
        WalkTo(Scenes.ItemX(23) + 7);
        Assert.Equal(("你 已步入老年", "laonian"), (Tips, Music.clip.name));
        Assert.True(Jump(25) < middle);

        GameData.isGetFinalItem = true;
        WalkTo(Scenes.ItemX(24) + 7);
        // With the final item held, the second setback box gives only a light remark.
        Assert.Equal("小挫折罢了没啥事儿", Tips);
    }
}
