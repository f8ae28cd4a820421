// Rule tests, in process. Singletons and the bus are process-wide: own callbacks, ids 96xx, and
// each test reads the state it starts from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class RuleTests
{
    class Row : RefBase { }

    class Probe
    {
        public List<string> log; public string name;
        public void On(params object[] o) { log.Add(name + ":" + o[0]); }
    }

    // The messages of these types sent while act runs, in order.
    static List<(SendType type, object[] objs)> Catch(Action act, params SendType[] types)
    {
        var got = new List<(SendType, object[])>();
        var cbs = new List<(SendType, BroadcastCallBack)>();
        foreach (SendType t in types)
        {
            BroadcastCallBack cb = o => got.Add((t, o));
            cbs.Add((t, cb));
            Send.RegisterMsg(t, cb);
        }
        try { act(); }
        finally { foreach (var (t, cb) in cbs) Send.UnregisterMsg(t, cb); }
        return got;
    }

    static UpdateBtnInfo Info(int id, int level, float baseValue = 0, float multiply = 0, int baseCoin = 0, float coinMultiple = 1, int prefab = 0)
    {
        var info = new UpdateBtnInfo(new RefBtn { ID = id, BtnType = BtnType.Skin, BaseCoin = baseCoin, CoinMultiple = coinMultiple, BaseValue = baseValue, MultiplyValue = multiply, PrefabID = prefab });
        info.ItemLevel = level;
        info.CostFunction();
        return info;
    }

    // Experience and what the grade needs, from a gain of 0.
    static (long exp, long need) Exp()
    {
        var got = Catch(() => Send.SendMsg(SendType.AddGradeExp, 0), SendType.ExpChange);
        return ((long)got[0].objs[1], (long)got[0].objs[2]);
    }

    // Runs act under a culture writing 1.5 as "1,5".
    static void WithCommaCulture(Action act)
    {
        CultureInfo before = CultureInfo.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        try { CultureInfo.CurrentCulture = comma; act(); }
        finally { CultureInfo.CurrentCulture = before; }
    }

    static void LevelUp()
    {
        var (exp, need) = Exp();
        Send.SendMsg(SendType.AddGradeExp, (int)Math.Max(0, need - exp));
        Send.SendMsg(SendType.LevelUpClick);
    }

    [Fact]
    public void CostValueAndCollectionFormulas()
    {
        // Cost ⌊100 × 1.5^(level+1)⌋, the power not cut first: 150, 225, 337 (not 100, 200, 300).
        long[] costs = { 150, 225, 337 };
        for (int level = 0; level < 3; level++)
            Assert.Equal(costs[level], Info(9601, level, baseCoin: 100, coinMultiple: 1.5f).costCoin);

        GlobalValueMgr g = Singleton<GlobalValueMgr>.Instance;
        g.Init();
        long coins = g.addcoinCount; float cube = g.createcubeTime; int hours = g.OffLineTime;
        float seen = -1;
        BroadcastCallBack onSpeed = o => { if ((int)o[0] == 9614) seen = g.skinSpeedDic[9614]; };
        try
        {
            // Values base + multiply × level. Coins 2.8 round to 3, 2.2 to 2.
            Send.SendMsg(SendType.UpdateCoin, Info(9611, 3, 1, 0.6f));
            Assert.Equal(3, g.addcoinCount);
            Send.SendMsg(SendType.UpdateCoin, Info(9611, 2, 1, 0.6f));
            Assert.Equal(2, g.addcoinCount);
            // Box interval 2 − 0.12 × 5 = 1.4 s as is.
            Send.SendMsg(SendType.UpdateCube, Info(9612, 5, 2, -0.12f));
            Assert.Equal(1.4, g.createcubeTime, 4);
            // Offline 2.9 hours cut to 2, and kept.
            Send.SendMsg(SendType.OffLineUpdate, Info(9613, 3, 2, 0.3f));
            Assert.Equal(2, g.OffLineTime);
            Assert.Equal(2, LocalSave.GetInt("OffLineTime", -1));
            // Skin speed under its prefab id, overwritten by a later level, stored before SpeedChange
            // with that id: 2.9, then 3.3.
            Send.RegisterMsg(SendType.SpeedChange, onSpeed);
            Send.SendMsg(SendType.UpdateSkin, Info(9614, 2, 2.5f, 0.2f, prefab: 9614));
            Assert.Equal(2.9, seen, 4);
            Send.SendMsg(SendType.UpdateSkin, Info(9614, 4, 2.5f, 0.2f, prefab: 9614));
            Assert.Equal(3.3, seen, 4);
        }
        finally
        {
            Send.UnregisterMsg(SendType.SpeedChange, onSpeed);
            g.skinSpeedDic.Remove(9614);
            g.addcoinCount = coins; g.createcubeTime = cube; g.OffLineTime = hours;
        }

        // Collection 10.5 s × 1.2 × 2.5^grade, cut, a long: 12.6 → 12, 31.5 → 31, 78.75 → 78.
        GradeMgr m = Singleton<GradeMgr>.Instance;
        m.Init();
        for (int step = 0; step < 2; step++, LevelUp())
        {
            var got = Catch(() => Send.SendMsg(SendType.CollectionOpen, 10.5f), SendType.OpenCollectionBtn);
            Assert.Single(got);
            Assert.Equal<object>((long)(12.6 * Math.Pow(2.5, m.CurGrade)), got[0].objs[0]);
        }
    }

    [Fact]
    public void ShortCoinForm()
    {
        ToolMgr t = Singleton<ToolMgr>.Instance;
        var cases = new (long coin, string text)[]
        {
            (0, "0"), (999, "999"), (1000, "1K"), (1500, "1.5K"), (1999, "1.99K"), (999999, "999.99K"),
            (1000000, "1M"), (2340000, "2.34M"), (1000000000, "1B"), (1000000000000, "1T"),
            (1000000000000000, "1000T"), (long.MaxValue, "9223372.03T"),
        };
        WithCommaCulture(() =>
        {
            foreach (var (coin, text) in cases) Assert.Equal(text, t.AcCoin(coin));
        });
    }

    [Fact]
    public void TableColumnsListsAndLoadedTables()
    {
        var row = new Row();
        row.LoadByLine(new Dictionary<string, string>
        {
            { "N", "42" }, { "F", "-0.12" }, { "E", "OffLineUpdateBtn" }, { "L", "5.8|-3.3|4" }, { "I", "3|0|7" }, { "Empty", "" },
        }, 1);
        WithCommaCulture(() =>
        {
            Assert.Equal(42, row.GetInt("N"));
            Assert.Equal(-0.12f, row.GetFloat("F"));
            Assert.Equal(0, row.GetInt("Empty"));
            Assert.Equal(0f, row.GetFloat("Missing"));
            Assert.Equal("", row.GetString("Missing"));
            Assert.Equal(BtnType.OffLineUpdateBtn, row.GetEnum("E", typeof(BtnType)));
            Assert.Equal(new List<float> { 5.8f, -3.3f, 4f }, row.GetList<float>("L", typeof(float)));
            Assert.Equal(new List<int> { 3, 0, 7 }, row.GetList<int>("I", typeof(int)));
            Assert.Empty(row.GetList<float>("Empty", typeof(float)));
        });

        // Loaded tables: every row, keyed by the table's first-key column.
        static int Rows(string table) =>
            File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", table + ".txt")).Count(l => l.Trim().Length > 0) - 1;
        var btns = new Dictionary<int, RefBtn>();
        var anims = new Dictionary<int, RefAnim>();
        var langs = new Dictionary<string, RefLanguage>();
        WithCommaCulture(() =>
        {
            RefDataMgr.Instance.LoadGeneric(btns);
            RefDataMgr.Instance.LoadGeneric(anims);
            RefDataMgr.Instance.LoadGeneric(langs);
        });
        Assert.Equal(Rows("RefBtn"), btns.Count);
        Assert.All(btns, p => Assert.Equal(p.Key, p.Value.ID));
        RefBtn cube = btns[4];
        Assert.Equal((BtnType.CubeUpdateBtn, "BtnCube", 20, 1.6f, 2f, -0.12f), (cube.BtnType, cube.BtnDesc, cube.BaseCoin, cube.CoinMultiple, cube.BaseValue, cube.MultiplyValue));
        Assert.Equal((2, 1, 60), (btns[6].UnLockLevel, btns[6].PrefabID, btns[1].SpeedUpTime));

        // RefAnim is keyed by its AnimID column.
        Assert.Equal(Rows("RefAnim"), anims.Count);
        Assert.All(anims, p => Assert.Equal(p.Key, p.Value.ID));
        Assert.Equal((10.24f, 0.5f), (anims[3].Scale, anims[3].MovePos));
        Assert.Equal(new List<float> { 4, 0, 7, 8.9f }, anims[3].CoinPos);

        // RefLanguage is keyed by its Key column, a string.
        Assert.Equal(Rows("RefLanguage"), langs.Count);
        Assert.All(langs, p => Assert.Equal(p.Key, p.Value.Key));
        Assert.Equal(("金币收益", "Coin value"), (langs["BtnCoin"].CN, langs["BtnCoin"].EN));
    }

    [Fact]
    public void BusOrderDuplicatesAndChangesMidMessage()
    {
        const SendType t = SendType.CompleteGrade, u = SendType.JumpTag;
        var log = new List<string>();
        Probe a = new Probe { log = log, name = "a" }, b = new Probe { log = log, name = "b" }, c = new Probe { log = log, name = "c" }, late = new Probe { log = log, name = "late" };
        BroadcastCallBack once = null;
        once = o => { log.Add("once"); Send.UnregisterMsg(u, once); Send.RegisterMsg(u, late.On); };
        try
        {
            Send.RegisterMsg(t, b.On);
            Send.RegisterMsg(t, a.On);
            Send.RegisterMsg(t, c.On);
            Send.RegisterMsg(t, a.On); // a new delegate of the same method and object
            Send.SendMsg(t, 5);
            Assert.Equal(new[] { "b:5", "a:5", "c:5" }, log);
            log.Clear();
            Send.UnregisterMsg(t, a.On);
            Send.SendMsg(t, 6);
            log.Clear();
            // One that unregisters itself and registers another mid-message: the one after it still
            // hears this message, the newcomer the next.
            Send.UnregisterMsg(t, b.On);
            Send.RegisterMsg(u, once);
            Send.RegisterMsg(u, c.On);
            Send.SendMsg(u, 1);
            Assert.Equal(new[] { "once", "c:1" }, log);
            log.Clear();
            Send.SendMsg(u, 2);
            Assert.Equal(new[] { "c:2", "late:2" }, log);
        }
        finally
        {
            foreach (Probe p in new[] { a, b, c, late }) { Send.UnregisterMsg(t, p.On); Send.UnregisterMsg(u, p.On); }
            Send.UnregisterMsg(u, once);
        }
    }

    [Fact]
    public void GradeLevelUpRule()
    {
        GradeMgr m = Singleton<GradeMgr>.Instance;
        m.Init();
        // Up one grade first, so the grade (≥ 1) and the change (1) differ.
        long exp, need;
        do { LevelUp(); (exp, need) = Exp(); } while (exp >= need);
        int grade = m.CurGrade;
        Assert.Equal(100L * (grade + 1), need);
        SendType[] kinds = { SendType.GradeChange, SendType.ExpChange, SendType.CanLevelUp };

        // One short of the need: the change, then the totals (longs), and no CanLevelUp.
        long gain = need - 1 - exp;
        var got = Catch(() => Send.SendMsg(SendType.AddGradeExp, (int)gain), kinds);
        Assert.Equal(new[] { SendType.ExpChange }, got.Select(x => x.type));
        Assert.Equal(new object[] { gain, need - 1, need }, got[0].objs);
        // At the need, and above it: CanLevelUp after each ExpChange.
        foreach (int step in new[] { 1, 7 })
        {
            got = Catch(() => Send.SendMsg(SendType.AddGradeExp, step), kinds);
            Assert.Equal(new[] { SendType.ExpChange, SendType.CanLevelUp }, got.Select(x => x.type));
        }
        Assert.Equal(new object[] { 7L, need + 7, need }, got[0].objs);

        // The level-up: grade + 1, the need spent, the 7 over kept, the next grade's need.
        got = Catch(() => Send.SendMsg(SendType.LevelUpClick), kinds);
        Assert.Equal(new[] { SendType.GradeChange, SendType.ExpChange }, got.Select(x => x.type));
        Assert.Equal(new object[] { 1, grade + 1 }, got[0].objs);
        Assert.Equal(new object[] { -need, 7L, need + 100 }, got[1].objs);
        Assert.Equal(grade + 1, m.CurGrade);
        // Both are kept: a new start reads them back.
        m.Init();
        Assert.Equal(grade + 1, m.CurGrade);
        Assert.Equal((7L, need + 100), Exp());
    }
}
