// Job tests 10-17 of issue 6 (with issue 5's mends): the example runs as its own process on a save
// folder; the tests feed it player commands and read what it prints.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JobTests2
{
    const string Row = "UpdateItem(Clone)";

    static double D(string v) => double.Parse(v, CultureInfo.InvariantCulture);

    static int Count(string o, string pattern) => Regex.Matches(o, pattern).Count;

    static double[] Numbers(string o, string pattern) =>
        Regex.Matches(o, pattern).Select(m => D(m.Groups[1].Value)).ToArray();

    // Distance the first knife went between the k-th and next printed positions (one frame apart).
    static double Step(string o, int k)
    {
        var p = Regex.Matches(o, @"Knife0\(Clone\) pos=\(([-\d.]+),([-\d.]+)\)").Select(m => (x: D(m.Groups[1].Value), y: D(m.Groups[2].Value))).ToArray();
        return Math.Sqrt(Math.Pow(p[k + 1].x - p[k].x, 2) + Math.Pow(p[k + 1].y - p[k].y, 2));
    }

    static readonly double Saw = 2.5 * Math.Sqrt(2) / 30; // the saw's speed over one frame
    const string KnifeFrame = "screen Knife0(Clone)\nwait 0.0333\nscreen Knife0(Clone)\n";

    [Fact]
    public void Speed_AdBoostsTheKnivesForItsTimeWithCountdownThenBackTo1()
    {
        string o = GameRun.RunPlaying(GameRun.NewSave(), "wait 4\n" + KnifeFrame +
            $"click {Row}[0]/btnUpdate\nclick {Row}[0]/btnUpdate\nwait 10\nscreen {Row}[0]/txtTime\n" + KnifeFrame +
            $"wait 51\nscreen {Row}[0]/txtTime\n" + KnifeFrame);
        Assert.Equal(1, Count(o, @"\[ad\] video -3\n")); // a second tap while it runs shows no ad
        Assert.Matches("txtTime text=\"00:50\"[\\s\\S]*txtTime text=\"01:00\"", o);
        Assert.InRange(Step(o, 0), Saw - 0.02, Saw + 0.02);
        Assert.InRange(Step(o, 2), 2 * Saw - 0.02, 2 * Saw + 0.02);
        Assert.InRange(Step(o, 4), Saw - 0.02, Saw + 0.02);
    }

    [Fact]
    public void Settings_SoundAndVibrationToggleShowAndAreKept_RankClicks_AdRowsShown()
    {
        string s = GameRun.NewSave();
        string o = GameRun.RunPlaying(s, $"wait 1\nscreen {Row}[11]\nscreen {Row}[12]\nclick {Row}[10]/btnUpdate\n" +
            $"click {Row}[8]/btnUpdate\nclick {Row}[9]/btnUpdate\nclick {Row}[10]/btnUpdate\nwait 31\nscreen {Row}[8]\nscreen {Row}[9]\n");
        Assert.DoesNotContain("[error]", o);
        Assert.Contains("txtDesc text=\"Remove ads\"\n  btnUpdate sprite=RemoveAD\n", o);
        Assert.Contains("txtDesc text=\"Restore\"\n  btnUpdate sprite=ReStoreAd\n", o);
        // rank and the vibrate tap click; once sound is off neither the rank nor anything else does
        Assert.Equal(2, Count(o, @"\[sound\] SoundClick"));
        Assert.DoesNotContain("[vibrate]", o); // the chest at 30 s no longer vibrates
        Assert.Contains("sprite=vibrate_Off", o);
        Assert.Contains("sprite=sound_Off", o);

        o = GameRun.RunPlaying(s, $"wait 1\nscreen {Row}[8]\nscreen {Row}[9]\nclick {Row}[9]/btnUpdate\nscreen {Row}[9]\nwait 31\n");
        Assert.Matches("sprite=vibrate_Off[\\s\\S]*sprite=sound_Off[\\s\\S]*SoundClick[\\s\\S]*sprite=sound_On", o);
        Assert.DoesNotContain("[vibrate]", o);
    }

    [Fact]
    public void TabsAndMenus_TabScrollsAndLights_DragLightsSectionInView_MenuBadgeAndScroll()
    {
        // 250 gold affords the saw and offline rows (skin menu), off screen, and the coin and cube rows, on screen.
        string o = GameRun.RunPlaying(GameRun.NewSave("s", "Gold", "250"),
            "wait 1\nscreen btnSkin\nscreen btnUpdate\nclick btnSkin\nscreen btnSkin\nwait 1\n" +
            "drag UpdateBtnPanel -20\nscreen TagGrade\ndrag UpdateBtnPanel 40\nscreen TagAssist\n" + // at the saw row, the grade section's first
            "click btnSetting\nwait 1\nscreen btnSetting\ndrag UpdateBtnPanel 1100\nscreen TagAssist\nscreen btnSetting\n");
        Assert.Contains("btnSkin\n  txtSkin text=\"SKIN\"\n  imgNewUpdate\nbtnUpdate\n  txtUpdate text=\"UPGRADE\"\nbtnSkin\n  txtSkin text=\"SKIN\"\nTagGrade sprite=midChoose\n  txt text=\"Grade\"\nTagAssist sprite=midChoose", o);
        Assert.Contains("btnSetting sprite=midChoose\n  txt text=\"Setting\"\n  imgSetLogo sprite=set_Choose\n", o);
        // the Setting tab brings the setting rows to the right end (row 8 of 13, 220 px a row, 1080 px
        // in view); 1100 px back is the cube row, in the assist section
        Assert.Contains("TagAssist sprite=midChoose\n  txt text=\"Assist\"\nbtnSetting sprite=midUnChoose", o);
    }

    [Fact]
    public void OfflineReward_AfterTheFirstSessionQuit_ShownCappedAndPaidOnceOrTwice()
    {
        string s = GameRun.NewSave();
        string o = GameRun.RunPlaying(s, "wait 1\nscreen CollectionPanel\n");
        Assert.Contains("[screen] CollectionPanel is inactive", o); // the first start pays nothing
        long quit = long.Parse(GameRun.GetPref(s, "LastTime") ?? "0");     // saved by the first session's quit
        Assert.InRange(quit, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 60, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1);

        string claim = "wait 1\nscreen CollectionPanel\nscreen txtAcCoin\nclick {0}\nscreen txtAcCoin\nscreen CollectionPanel\n";
        GameRun.SetPref(s, "s", "LastTime", (quit - 3600).ToString());
        o = GameRun.RunPlaying(s, string.Format(claim, "btnCollectionX2"));
        Assert.Contains("txtDesc text=\"OFFLINE EARNINGS\"\n  txtCollectionGold text=\"86\"", o); // 3600 s / 50 * 1.2
        Assert.Contains("[ad] video -1", o);
        double[] gold = Numbers(o, "txtAcCoin text=\"(\\d+)\"");
        Assert.Equal(172, gold[1] - gold[0]);
        Assert.EndsWith("[screen] CollectionPanel is inactive\n", o);

        GameRun.SetPref(s, "s", "LastTime", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 3600).ToString());
        o = GameRun.RunPlaying(s, string.Format(claim, "btnCollection"));
        Assert.Contains("txtCollectionGold text=\"172\"", o); // capped at the 2 offline hours
        gold = Numbers(o, "txtAcCoin text=\"(\\d+)\"");
        Assert.Equal(172, gold[1] - gold[0]);
    }

    [Fact]
    public void Chest_After30sCountsDown10s_TapOpensTheCollectionPanel()
    {
        string o = GameRun.RunPlaying(GameRun.NewSave(), "wait 29.5\nscreen btnOpenCollection\nwait 1\nscreen btnOpenCollection\nwait 5\n" +
            "screen btnOpenCollection\nclick btnOpenCollection\nscreen CollectionPanel\nscreen txtAcCoin\nclick btnCollection\nscreen txtAcCoin\n" +
            "wait 55\nscreen btnOpenCollection\n");
        Assert.Contains("[screen] btnOpenCollection is inactive\n[vibrate]\nbtnOpenCollection\n  imgOpenCollection fill=", o);
        double[] fill = Numbers(o, @"imgOpenCollection fill=([\d.]+)");
        Assert.InRange(fill[0], 0.9, 1);
        Assert.InRange(fill[1], 0.35, 0.55);
        Assert.Contains("CollectionPanel\n  txtCollectionGold text=\"36\"", o); // 30 s * 1.2, no offline title
        double[] gold = Numbers(o, "txtAcCoin text=\"(\\d+)\"");
        Assert.Equal(36, gold[1] - gold[0]);
        Assert.Equal(2, Count(o, @"\[vibrate\]")); // the next chest came 40-50 s later and ran out
        Assert.EndsWith("[screen] btnOpenCollection is inactive\n", o);
    }

    [Fact]
    public void Tutorial_FirstStartPausesUntilTapped_NeverAgain()
    {
        string s = GameRun.NewSave();
        string o = GameRun.Run(s, "wait 1\nscreen imgTeach\nscreen Knife0(Clone)\nwait 5\nscreen Knife0(Clone)\nclick btnTeach\nwait 1\nscreen imgTeach\nscreen Knife0(Clone)\n");
        Assert.Contains("imgTeach\n  btnTeach\n    txt text=\"SWIPE TO SLICE - TAP TO START\"", o);
        string[] pos = Regex.Matches(o, @"Knife0\(Clone\) pos=\S+").Select(m => m.Value).ToArray();
        Assert.Equal(pos[0], pos[1]);   // paused
        Assert.NotEqual(pos[1], pos[2]);
        Assert.Contains("[screen] imgTeach is inactive", o);
        Assert.Contains("[screen] imgTeach is inactive", GameRun.Run(s, "wait 1\nscreen imgTeach\n"));
    }

    [Fact]
    public void Reload_After300s_TheBattleGoesOnWithTheSameGradeGoldAndKnives()
    {
        string s = GameRun.NewSave("s", "Gold", "50000", "i", "Grade", "3", "i", "LOCKLEVEL_1", "1");
        string o = GameRun.RunPlaying(s, "wait 301\nscreen\n" + KnifeFrame);
        Assert.Equal("2", GameRun.GetPref(s, "GameTimes")); // the battle started again after the reload
        Assert.DoesNotContain("[error]", o);
        string screen = o.Substring(o.IndexOf("Launch pos="));
        Assert.Contains("txtGrade text=\"等级:4\"", screen);
        Assert.Matches("txtAcCoin text=\"[5-9][\\d.]*K\"", screen);
        Assert.Equal(1, Count(screen, @"\n  Knife0\(Clone\)"));
        Assert.Equal(1, Count(screen, @"\n  Knife1\(Clone\)"));
        Assert.Equal(1, Count(screen, @"\nMainLevel\(Clone\)"));
        Assert.InRange(Step(o, 1), Saw - 0.02, Saw + 0.02); // and the saw still moves
    }

    [Fact]
    public void Language_RowDescriptionsFollowTheSystemLanguage()
    {
        string cmds = $"wait 1\nscreen {Row}[0]/txtDesc\nscreen {Row}[2]/txtDesc\nscreen {Row}[12]/txtDesc\n";
        Assert.Contains("\"双倍速度\"\ntxtDesc text=\"金币收益\"\ntxtDesc text=\"恢复购买\"", GameRun.RunPlaying(GameRun.NewSave(), cmds, lang: "zh_CN.UTF-8"));
        Assert.Contains("\"Speed x2\"\ntxtDesc text=\"Coin value\"\ntxtDesc text=\"Restore\"", GameRun.RunPlaying(GameRun.NewSave(), cmds));
    }
}
