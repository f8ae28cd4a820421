// Job tests 1-9 of issue 6: the example runs as its own process on a save folder; each test feeds it
// player commands and reads what it prints. At 1080x1920 one world unit is 100 px, world (0,0) at
// screen (540,960); boxes drop from PropSpawn at world y 6.5, a frame's fall leaves a new one at 6.49.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests1
{
    const string Row = "UpdateItem(Clone)";
    record Ent(string Name, string Sprite, double X, double Y);

    static double D(string v) => double.Parse(v, CultureInfo.InvariantCulture);
    static string Frames(int n, string cmd) => string.Concat(Enumerable.Repeat("wait 0.0333\n" + cmd + "\n", n));
    // A quick right-to-left swipe at screen height y (three points, two frames apart).
    static string Swipe(int y) => $"down 900 {y}\nwait 0.067\nmove 540 {y}\nwait 0.067\nmove 180 {y}\nwait 0.067\nup\n";
    static string[] Texts(string o, string name) =>
        Regex.Matches(o, Regex.Escape(name) + " text=\"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
    static decimal K(string text) => decimal.Parse(text.TrimEnd('K'), CultureInfo.InvariantCulture) * (text.EndsWith("K") ? 1000 : 1);
    static long Num(string text) => long.Parse(text, NumberStyles.AllowThousands, CultureInfo.GetCultureInfo("en-US"));

    // The objects under PropSpawn, one list per `screen PropSpawn` (empty while there is none).
    static List<List<Ent>> Shots(string o) =>
        Regex.Split(o, @"(?m)^(?:PropSpawn pos=.*|\[error\] no object at PropSpawn)\n").Skip(1)
            .Select(p => p.Split('\n').TakeWhile(l => l.StartsWith("  ")).Select(l => Regex.Match(l, @"^  (\w+)\(Clone\) sprite=(\d+) pos=\(([-\d.]+),([-\d.]+)\)"))
                .Where(m => m.Success).Select(m => new Ent(m.Groups[1].Value, m.Groups[2].Value, D(m.Groups[3].Value), D(m.Groups[4].Value))).ToList())
            .ToList();

    // Boxes made this frame (at 6.49, or 6.50 before a frame; pieces flying off to the coin counter pass
    // higher, at x beyond 4): a piece cut from a new box keeps its place and sprite, so it counts once.
    static int Fresh(List<Ent> shot, string name = "Box") =>
        shot.Where(e => e.Name == name && e.Y >= 6.485 && e.Y <= 6.505 && Math.Abs(e.X) <= 2.7).Select(e => (e.X, e.Sprite)).Distinct().Count();

    [Fact]
    public void Start_LoadingThenMainWindowWithGradeGoldRowsKnivesAndFallingBoxes()
    {
        string o = GameRun.RunPlaying(GameRun.NewSave("i", "LOCKLEVEL_1", "1", "s", "Gold", "250"), "wait 0.0333\nscreen UIRoot\nwait 1\nscreen\nscreen PropSpawn\n");
        string[] screens = Regex.Split(o, "(?m)^Main Camera ");
        Assert.Contains("UIRoot\n  LoadingWindow\n", screens[0]);
        Assert.Contains("sliderLoading value=", screens[0]);
        Assert.DoesNotContain("MainWindow", screens[0]);
        string main = screens[1];
        Assert.DoesNotContain("LoadingWindow", main);
        Assert.Matches("txtGrade text=\"等级: ?1\"", main);
        Assert.InRange(Num(Texts(main, "txtAcCoin")[0]), 250, 260); // a knife's coin may come in
        Assert.Equal(new[] { "Speed x2", "Speed x3", "Coin value", "Box rate", "Saw", "Gear", "Blade", "Offline", "Vibrate", "Sound", "Rank", "Remove ads", "Restore" },
            Texts(main, "txtDesc"));
        Assert.Contains("Knife0(Clone)", main);
        Assert.Contains("Knife1(Clone)", main);   // unlocked in the save
        Assert.DoesNotContain("Knife2(Clone)", main);
        Assert.Contains("PropSpawn pos=(0.00,6.50)", main);
        var shots = Shots(o);
        Assert.Contains(shots[0], e => e.Y < 6);   // dropped at 6.5, falling
        Assert.All(shots.SelectMany(s => s), e => Assert.Contains(e.Sprite, new[] { "1001", "1002" })); // grade 0's foods
    }

    [Fact]
    public void Boxes_ThreeEachCubeIntervalAtGrade10_CappedAt40_SpecialOnLevelUpAndAt30s()
    {
        // Grade 10 drops three a spawn; the cube row at level 15 drops them every 0.2 s (6-7 frames).
        string o = GameRun.RunPlaying(GameRun.NewSave("i", "Grade", "10", "s", "GradeExp", "1100", "i", "4", "15"),
            Frames(150, "screen PropSpawn") + "click btnLevelUp\nscreen PropSpawn\nwait 24.7\n" + Frames(24, "screen PropSpawn"));
        var shots = Shots(o);
        int first = shots.FindIndex(s => s.Count > 0);
        Assert.Equal(3, Fresh(shots[first]));
        Assert.All(shots[first], e => Assert.InRange(e.X, -2.7, 2.7));
        int gap = Enumerable.Range(first + 2, 10).First(i => Fresh(shots[i]) >= 3) - first;
        Assert.InRange(gap, 6, 7);
        Assert.Equal(3, Fresh(shots[first + gap]));
        // No spawn while 40 or more sit under PropSpawn (a piece knocked up to the top may look like one).
        Assert.True(shots.Take(150).Max(s => s.Count) >= 40);
        var bad = Enumerable.Range(first + 1, 149 - first).Where(i => Fresh(shots[i]) >= 3 && shots[i - 1].Count >= 40).ToList();
        Assert.True(bad.Count <= 2, string.Join(" ", bad.Select(i => i + ":" + shots[i-1].Count + ">" + shots[i].Count + "/" + Fresh(shots[i]) + " " + string.Join(",", shots[i].Where(e => e.Y > 6.48 && e.Y < 6.51)))));
        Assert.DoesNotContain(shots.Take(150).SelectMany(s => s), e => e.Name == "SpecialBox");
        Assert.Contains(shots[150], e => e.Name == "SpecialBox" && e.Y == 6.5);   // on the level-up
        Assert.Contains(shots.Skip(151), s => Fresh(s, "SpecialBox") > 0);       // 30 s after the start
    }

    [Fact]
    public void Knives_BounceInsideTheWallsAndCutBoxesIntoPieces()
    {
        string o = GameRun.RunPlaying(GameRun.NewSave(), string.Concat(Enumerable.Repeat("wait 0.5\nscreen Knife0(Clone)\n", 60)) + "screen PropSpawn\nscreen txtAcCoin\n");
        var p = Regex.Matches(o, @"Knife0\(Clone\) pos=\(([-\d.]+),([-\d.]+)\)").Select(m => (x: D(m.Groups[1].Value), y: D(m.Groups[2].Value))).ToArray();
        Assert.Equal(60, p.Length);
        Assert.All(p, k => { Assert.InRange(k.x, -4.9, 4.9); Assert.InRange(k.y, -3.6, 6.1); }); // walls -4.6/4.6, -3.3/5.8
        Assert.True(p.Min(k => k.x) < -3 && p.Max(k => k.x) > 3 && p.Min(k => k.y) < -2 && p.Max(k => k.y) > 4.5);
        // Uncut, the 30 s would leave at most 17 boxes and no gold; each cut adds a piece or a coin.
        Assert.True(Shots(o)[0].Count + Num(Texts(o, "txtAcCoin").Last()) > 17);
    }

    [Fact]
    public void Swipe_ThePointerDraggedAcrossABoxCutsIt()
    {
        // The first box, just dropped, is cut at world y 6.55 by a leftward swipe.
        string o = GameRun.RunPlaying(GameRun.NewSave(), "wait 0.1\nscreen PropSpawn\n" + Swipe(1615) + "screen PropSpawn\nwait 1.5\nscreen PropSpawn\nscreen txtAcCoin\n");
        var shots = Shots(o);
        Assert.NotEmpty(shots[0]);
        double x0 = shots[0].Min(e => e.X);
        Assert.True(shots[1].Count >= 2, "cut into pieces");
        // Pushed along the swipe: only a swipe moves a piece left (a knife pushes them up and right).
        Assert.Contains(shots[2], e => e.X < x0 - 0.5);
        Assert.True(Num(Texts(o, "txtAcCoin").Last()) >= 1, "its small piece paid a coin");
    }

    [Fact]
    public void Coins_SmallPiecesFlyOffAndPayTheYield_TwiceWithPlusTextForASpecialBox()
    {
        // Coin row at level 6 yields 7. The level-up drops a special box, which the swipe cuts near its top.
        string s = GameRun.NewSave("s", "GradeExp", "100", "i", "3", "6");
        string o = GameRun.RunPlaying(s, "wait 0.5\nclick btnLevelUp\n" + Swipe(1635) + Frames(15, "screen txtAcCoin") + "screen Pool\n" +
            Frames(15, "screen txtAcCoin") + "wait 0.2\nscreen spAdd\nscreen sliderGrade\nscreen " + Row + "[2]/txtLevel\n");
        Assert.Matches(@"Pool pos=.*\n  Gold\(Clone\) sprite=Gold", o);   // the coin flying to the counter
        Assert.Contains("txtSPAdd(Clone) text=\"+14\"", o);
        Assert.Contains("txtLevel text=\"7$/a\"", o);
        long[] gold = Texts(o, "txtAcCoin").Select(Num).ToArray();
        Assert.All(gold, g => Assert.Equal(0, g % 7));
        Assert.Contains(gold.Skip(1).Zip(gold), d => d.First - d.Second >= 14);   // the special box's coin
        Assert.True(D(Regex.Match(o, @"sliderGrade value=([\d.]+)").Groups[1].Value) > 0);
        long exp = long.Parse(GameRun.GetPref(s, "GradeExp"));
        Assert.True(exp >= 5 && exp % 5 == 0, "exp " + exp);
    }

    [Fact]
    public void Gold_CounterCountsUpShortTotalFollowsAndGoldIsKeptForTheNextStart()
    {
        // The coin row at level 99 yields 100: the swiped box's coin makes the counter count up.
        string s = GameRun.NewSave("s", "Gold", "5000", "i", "3", "99", "i", "8", "3");   // offline row costs 1,600
        string o = GameRun.RunPlaying(s, "wait 0.1\n" + Swipe(1615) + Frames(24, "screen txtCoin\nscreen txtAcCoin") +
            $"click {Row}[7]/btnUpdate\nscreen txtAcCoin\nwait 1\nscreen txtCoin\n");
        long[] coin = Texts(o, "txtCoin").Select(Num).ToArray();
        decimal[] shortTotal = Texts(o, "txtAcCoin").Select(K).ToArray();
        Assert.Equal(5000, coin[0]);
        Assert.Contains(Enumerable.Range(0, 24), i => coin[i] % 100 != 0 && coin[i] < shortTotal[i]);   // counting up to it
        Assert.Equal(shortTotal[23] - 1600, shortTotal[24]);
        long kept = long.Parse(GameRun.GetPref(s, "Gold"));
        Assert.InRange(coin[24], kept - 300, kept);
        string again = GameRun.RunPlaying(s, "wait 0.1\nscreen txtCoin\nscreen txtAcCoin\n");
        Assert.Equal(kept, Num(Texts(again, "txtCoin")[0]));
        Assert.Equal(kept / 10 * 10, K(Texts(again, "txtAcCoin")[0]));   // 1,000 up: K with two decimals
    }

    [Fact]
    public void Grade_ExperienceFillsSlider_LevelUpLights_TapRaisesGradeLabelAndBoxesASpawn()
    {
        // Grade 4 (label 5) needs 500; the swiped box's coin brings the last 5 experience.
        string o = GameRun.RunPlaying(GameRun.NewSave("i", "Grade", "4", "s", "GradeExp", "495"),
            "wait 0.1\nscreen PropSpawn\nscreen sliderGrade\nscreen btnLevelUp\n" + Swipe(1615) +
            "wait 1.5\nscreen sliderGrade\nscreen btnLevelUp\nscreen imgSliderBG\nclick btnLevelUp\nscreen sliderGrade\nscreen btnLevelUp\n" +
            Frames(64, "screen PropSpawn"));
        Assert.Matches("sliderGrade value=0.99\n  txtGrade text=\"等级: ?5\"\nbtnLevelUp sprite=midUnChoose \\[disabled\\]", o);
        Assert.Matches("sliderGrade value=1.00\n.*\nbtnLevelUp sprite=midLevel\nimgSliderBG\n  imgUpSlider", o);
        Assert.Matches("sliderGrade value=0.0\\d\n  txtGrade text=\"等级:6\"\nbtnLevelUp sprite=midUnChoose \\[disabled\\]", o);
        var shots = Shots(o);
        Assert.Equal(1, Fresh(shots[0]));
        Assert.Equal(2, shots.Skip(1).Select(s => Fresh(s)).First(n => n > 0));   // the next spawn after the tap
    }

    [Fact]
    public void Upgrades_BuyingTakesCostRaisesLevelAndValue_CubeMaxAt15_UnaffordableDoesNothing()
    {
        string s = GameRun.NewSave("s", "Gold", "30000", "i", "3", "15", "i", "4", "14");
        string[] rows = { Row + "[2]", Row + "[3]", Row + "[7]" };   // coin, cube, offline
        string show = string.Concat(rows.Select(r => "screen " + r + "\n"));
        string o = GameRun.RunPlaying(s, "wait 0.3\n" + show + $"click {rows[1]}/btnUpdate\nclick {rows[2]}/btnUpdate\nclick {rows[0]}/btnUpdate\n" +
            $"click {rows[0]}/btnUpdate\nclick {rows[1]}/btnUpdate\nscreen txtAcCoin\n" + show);
        Assert.Equal(new[] { "16$/a", "0.32s/a", "2 h", "17$/a", "0.20s/a", "3 h" }, Texts(o, "txtLevel"));
        Assert.Equal(new[] { "6.56K", "23.05K", "200", "9.85K", "Max", "400" }, Texts(o, "txtCost"));
        Assert.Contains("bottomUnChoose [disabled]\n    txtCost text=\"Max\"", o);
        Assert.Contains("[click] " + rows[1] + "/btnUpdate not clicked: button disabled", o);
        Assert.Equal(3, Regex.Matches(o, @"\[sound\] SoundUpdate").Count);   // the 9,852 coin row with 174 gold plays none
        Assert.Equal("174", Texts(o, "txtAcCoin").Single());               // 30,000 - 23,058 - 200 - 6,568
        Assert.Equal(new[] { "16", "15", "1", "3" }, new[] { "3", "4", "8", "OffLineTime" }.Select(k => GameRun.GetPref(s, k)));
    }

    [Fact]
    public void Skins_LockedShowsLevel_NextUnlocksByAdAfterThePrevious_KnifeAppears_BuyingRaisesSpeed()
    {
        string gear = Row + "[5]", blade = Row + "[6]";
        string o = GameRun.RunPlaying(GameRun.NewSave("s", "Gold", "1000"), $"wait 0.3\nscreen {gear}\nscreen {blade}\nscreen Knife\n" +
            $"click {blade}/btnUpdate\nclick {gear}/btnUpdate\nscreen {gear}\nscreen {blade}\nscreen Knife\nclick {gear}/btnUpdate\nscreen {gear}\nscreen txtAcCoin\n");
        string[] parts = Regex.Split(o, @"(?m)^Knife pos=");
        Assert.Matches("imgGoods sprite=1\n.*\n.*\n    imgAd\n", parts[0]);                // Gear: by ad, Saw is unlocked
        Assert.Matches("imgGoods sprite=2\n.*\n.*\n    txtCost text=\"5LV\"", parts[0]); // Blade: grade 5
        Assert.DoesNotContain("Knife1(Clone)", parts[1]);
        Assert.Single(Regex.Matches(o, @"\[ad\] video -2"));                               // Blade's tap showed none
        Assert.Matches("imgGoods sprite=1\n.*\n.*\n    txtCost text=\"700\"", parts[1]);
        Assert.Matches("imgGoods sprite=2\n.*\n.*\n    imgAd\n", parts[1]);
        Assert.Contains("Knife1(Clone)", parts[2]);
        Assert.Equal(new[] { "3.00", "3.00", "3.25" }, Regex.Matches(o, "sprite=1\n  txtLevel text=\"(.*) m/s").Select(m => m.Groups[1].Value));
        Assert.Equal("300", Texts(o, "txtAcCoin").Single());
    }

    [Fact]
    public void Skins_ReachingASkinsGradeUnlocksItWithoutAnAd()
    {
        // Grade 1 -> 2 opens Gear (unlock level 2): on the next gold change its knife comes, no ad.
        string s = GameRun.NewSave("i", "Grade", "1", "s", "GradeExp", "200");
        string o = GameRun.RunPlaying(s, "wait 0.1\nclick btnLevelUp\n" + Swipe(1615) + $"wait 1.5\nscreen Knife\nscreen {Row}[5]\nscreen {Row}[6]\n");
        Assert.DoesNotContain("[ad]", o);
        Assert.Contains("Knife1(Clone)", o);
        Assert.DoesNotContain("Knife2(Clone)", o);
        Assert.Matches("imgGoods sprite=1\n.*\n.*\n    txtCost text=\"700\"", o);
        Assert.Matches("imgGoods sprite=2\n.*\n.*\n    imgAd\n", o);
        Assert.Equal("1", GameRun.GetPref(s, "LOCKLEVEL_1"));
    }

    [Fact]
    public void Swipe_OnATallScreenTheCameraFollowsTheAspect()
    {
        // 1080x2400 (width/height 0.45) takes RefAnim row 2, 11.7 units half height: world y 6.55 is at 1872 px.
        string o = GameRun.RunPlaying(GameRun.NewSave(), "wait 0.1\n" + Swipe(1872) + "screen PropSpawn\nwait 1.5\nscreen txtAcCoin\n", "1080x2400");
        Assert.True(Shots(o)[0].Count >= 2, "cut into pieces");
        Assert.True(Num(Texts(o, "txtAcCoin").Last()) >= 1, "its small piece paid a coin");
    }
}
