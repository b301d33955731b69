/*
 * Checks the daily quests: which ones are offered, how three are drawn, saved and paid, and how
 * each quest kind counts progress during runs. Quest swaps in a quest of one type by disabling the
 * three drawn quests and placing the new one as DQLoader.quest1, with N 10, M 5, the chosen need
 * and reward 7. Run plays one run in which the bottle is placed 5 behind the camera, so an
 * obstacle ends it near the given x. Assertions read current, passed and giveReward on the quest,
 * the coin balance, and the DQ.dat save.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class QuestTests
{
    /// <summary>The island with the three drawn quests paused, and a quest of that type in their place.</summary>
    static DailyQuestPattern Quest(Game g, Type type, int need = 2)
    {
        // The drawn quests are disabled, so only the swapped-in quest can count progress or pay.
        foreach (DailyQuestPattern drawn in new[] { DQLoader.quest1, DQLoader.quest2, DQLoader.quest3 }) drawn.enabled = false;
        GameObject go = new GameObject(type.Name);
        // AddComponent is called through reflection because the quest type is known only at run
        // time.
        DailyQuestPattern q = (DailyQuestPattern)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        q.N = 10;
        q.M = 5;
        q.need = need;
        q.reward = 7;
        // The quest object must outlive scene loads, since every run loads a new level.
        UnityEngine.Object.DontDestroyOnLoad(go);
        DQLoader.quest1 = q;
        return q;
    }

    /// <summary>A run with that bottle that ends when an obstacle pushes the bottle back at x.</summary>
    static void Run(Game g, Player bottle, float x)
    {
        g.Play(bottle);
        g.Run("put \"Main Camera\" " + (x + 5) + " 0", "put Bottle " + x + " 0");
        // The wait is capped at 10 one-second steps; the final 0.1 s lets game-over handlers run.
        for (int i = 0; i < 10 && StaticVariables.screen != Screen.GameOver; i++) g.Wait(1);
        g.Wait(0.1f);
    }

    [Fact]
    public void Job15_QuestsAreFilteredDrawnSavedPaidOnceAndRestoredByName()
    {
        Game g = new Game().Island();
        string[] offered = g.Get<DQManager>("DQManager").allDQs.Select(q => q.dqName).ToArray();
        Assert.Contains("MissCase", offered);
        foreach (string dropped in new[] { "CrossNmetersTV", "CrossNmetersRadio", "CrossNmetersDuck", "CrossNmetersMine", "SeeUFO", "PlayOnMap" })
            Assert.DoesNotContain(dropped, offered);
        string[] drawn = { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName };
        Assert.Equal(3, drawn.Distinct().Count());
        Assert.All(drawn, n => Assert.Contains(n, offered));
        Assert.All(drawn, n => Assert.Contains("<dqName>" + n + "</dqName>", g.File("DQ.dat")));

        int coins = DQLoader.MyMoney, reward = DQLoader.quest1.reward;
        DQLoader.quest1.passed = true;
        g.Wait(0.1f);
        Assert.Equal(coins + reward, DQLoader.MyMoney);
        // A paid quest is destroyed, so it compares equal to null through Unity's overloaded ==.
        Assert.True(DQLoader.quest1 == null);

        g = g.Restart().Island();
        Assert.Equal(drawn, new[] { DQLoader.dqs.quest1.dqName, DQLoader.dqs.quest2.dqName, DQLoader.dqs.quest3.dqName });
        // After the restart the save still lists all three names, slot 1 is restored as passed,
        // and the balance shows it was not paid again.
        Assert.Equal(drawn.Skip(1), new[] { DQLoader.Q2.dqName, DQLoader.Q3.dqName });
        g.Wait(0.1f);
        Assert.True(DQLoader.Q1.passed);
        Assert.Equal(coins + reward, DQLoader.MyMoney);
    }

    [Fact]
    public void DQManager_KeepsTheQuestsWhoseBottlesAndMapAreOwned()
    {
        Player[] owned = { Player.TV, Player.Radio, Player.Duck, Player.Mine, Player.DiscoBall, Player.BeachBall, Player.Fridge, Player.OldOldWine };
        Game g = new Game().Island(() => { foreach (Player p in owned) ProgressLoader.SetOpenBottle(p); ProgressLoader.OpenMap = true; });
        string[] offered = g.Get<DQManager>("DQManager").allDQs.Select(q => q.dqName).ToArray();
        Assert.DoesNotContain("MissCase", offered);
        // With these eight bottles and the map owned, 14 quests are offered and MissCase is
        // dropped.
        Assert.Equal(14, offered.Length);
    }

    [Theory]
    [InlineData(typeof(CrossNmeters))]
    [InlineData(typeof(CrossNmetersSpecHero))]
    [InlineData(typeof(DropOut))]
    [InlineData(typeof(MissCase))]
    [InlineData(typeof(PlayOnMap))]
    public void RunQuests_CountOncePerRunOnlyDuringTheRunOfALevel(Type type)
    {
        Game g = new Game().Island();
        DailyQuestPattern q = Quest(g, type);
        if (q is CrossNmetersSpecHero hero) hero.player = Player.pumpkin;
        // The map quest counts only runs on the chosen map scene 6, which map play also selects.
        if (q is PlayOnMap map) { map.map = 6; MagazineController.playOnMap = true; MagazineController.level = 6; }
        StaticVariables.dropOut = true;
        StaticVariables.screen = Screen.Play;
        // These flags set on the island must not count, since progress counts only during a level
        // run.
        g.Wait(0.1f);
        Assert.Equal(0, q.current);

        int coins = DQLoader.MyMoney;
        for (int run = 1; run <= 2; run++)
        {
            g.Play(Player.pumpkin);
            // Each run gets a case (Block1's transform) that has not been opened.
            StaticVariables.myCase = g.Get("Block1").transform;
            StaticVariables.openNewObject = false;
            g.Run("put \"Main Camera\" 14 0");
            g.Wait(0.5f);
            Assert.Equal(run, q.current);
            // Ending the run with a gap of 6 must not add a second count for the same run.
            g.Run("put Bottle 8 0");
            g.Wait(0.5f);
            Assert.Equal(run, q.current);
        }
        // Two runs meet need 2, so the quest passes, pays its 7 coins once and is destroyed.
        Assert.True(q.passed && q.giveReward);
        Assert.Equal(coins + 7, DQLoader.MyMoney);
        Assert.True(q == null);
    }

    [Theory]
    [InlineData(typeof(CrossNmetersRow), Player.pumpkin)]
    [InlineData(typeof(DieBeforeN), Player.pumpkin)]
    [InlineData(typeof(DieBetween), Player.pumpkin)]
    [InlineData(typeof(DieFromSeagull), Player.pumpkin)]
    [InlineData(typeof(SeeUFO), Player.DiscoBall)]
    public void EndQuests_CountOnceAtGameOverOfALevel(Type type, Player bottle)
    {
        Game g = new Game().Island();
        DailyQuestPattern q = Quest(g, type);
        // N is lowered to 5 so that a run ending near x 7 meets the row quest's distance.
        if (q is CrossNmetersRow) q.N = 5;
        StaticVariables.killWithSeagull = true;
        StaticVariables.screen = Screen.GameOver;
        // Game over set on the island must not count, since progress counts only at a level's game
        // over.
        g.Wait(0.1f);
        Assert.Equal(0, q.current);

        int coins = DQLoader.MyMoney;
        Run(g, bottle, 7);
        Assert.Equal(1, q.current);
        Run(g, bottle, 7);
        Assert.True(q.passed && q.giveReward);
        Assert.Equal(coins + 7, DQLoader.MyMoney);
    }

    [Fact]
    public void CrossNmetersRow_AShortRunEndsTheStreak()
    {
        Game g = new Game().Island();
        DailyQuestPattern q = Quest(g, typeof(CrossNmetersRow), need: 3);
        Run(g, Player.pumpkin, 12);
        Run(g, Player.pumpkin, 12);
        // With N 10, two runs ending near 12 make a streak of 2, and a run ending near 8 resets it
        // to 0.
        Assert.Equal(2, q.current);
        Run(g, Player.pumpkin, 8);
        Assert.Equal(0, q.current);
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(5, 1)]
    [InlineData(10, 1)]
    [InlineData(11, 0)]
    public void DieBetween_CountsOnlyBetweenMAndN(float x, int count)
    {
        Game g = new Game().Island();
        DailyQuestPattern q = Quest(g, typeof(DieBetween));
        Run(g, Player.pumpkin, x);
        Assert.Equal(count, q.current);
    }

    [Fact]
    public void PlayDifferentHero_CountsOnlyBottlesNotPlayedBefore()
    {
        Game g = new Game().Island(() => ProgressLoader.SetOpenBottle(Player.Standart));
        DailyQuestPattern q = Quest(g, typeof(PlayDifferentHero), need: 3);
        q.N = 3;
        Run(g, Player.pumpkin, 7);
        Run(g, Player.pumpkin, 7);
        Run(g, Player.Standart, 7);
        // Pumpkin twice and Standart once gives 2, because the repeated pumpkin run does not
        // count.
        Assert.Equal(2, q.current);
    }

    [Theory]
    [InlineData(100, 350)]
    [InlineData(449, 1)]
    [InlineData(451, 0)]
    [InlineData(86400, 0)]
    public void Lost_CountsDownFromTheSaveWithinTheDay(int secondsAgo, int left)
    {
        new Game().Island();
        DQLoader.dqs.date = DateTime.Now.AddSeconds(-secondsAgo);
        Assert.InRange(DQLoader.Lost(), Math.Max(0, left - 1), left);
    }

    [Fact]
    public void NewQuests_ComeOnlyOnceAllThreePassedAndTheWindowEnded()
    {
        Game g = new Game().Island();
        string[] drawn = { DQLoader.Q1.dqName, DQLoader.Q2.dqName, DQLoader.Q3.dqName };
        DQLoader.quest1.passed = DQLoader.quest2.passed = true;
        g.Wait(0.1f);
        DQLoader.dqs.date = DateTime.Now.AddHours(-1);
        g.Wait(0.1f);
        // With only two quests passed, an ended window does not redraw, and Q3 keeps its name.
        Assert.Equal(drawn[2], DQLoader.Q3.dqName);
        DQLoader.quest3.passed = true;
        g.Wait(0.1f);
        Assert.True(DQLoader.Q3.passed);
        DQLoader.dqs.date = DateTime.Now.AddHours(-1);
        g.Wait(0.1f);
        // Once all three are passed and the window has ended, a fresh set is drawn with none
        // passed.
        Assert.False(DQLoader.Q1.passed || DQLoader.Q2.passed || DQLoader.Q3.passed);
    }

    [Fact]
    public void FirstLaunch_OnlyTheThreeSavedQuestsLiveAndEachPaysOnce()
    {
        Game g = new Game().Island();
        // Only the three saved quests have live components among the scene objects.
        DailyQuestPattern[] live = Engine.Objects.Select(o => o.GetComponent<DailyQuestPattern>()).Where(q => q != null).ToArray();
        Assert.Equal(new[] { DQLoader.quest1, DQLoader.quest2, DQLoader.quest3 }, live);
        foreach (DailyQuestPattern q in live) q.passed = true;
        g.Wait(0.1f);
        // The first-launch balance is 3, so passing all three must add each reward exactly once.
        Assert.Equal(3 + live.Sum(q => q.reward), DQLoader.MyMoney);
    }

    [Fact]
    public void IconDQ_PlaysOnlyAtTheLevelWhereAQuestPassed()
    {
        Game g = new Game().Island();
        g.Play(Player.pumpkin);
        DQLoader.quest1.passed = true;
        g.Wait(0.1f);
        Assert.True(g.Get<Animator>("IconDQ").GetBool("play"));
        g.Play(Player.pumpkin);
        g.Wait(0.1f);
        // The icon plays in the run where a quest passed, and it is off again in the next run.
        Assert.False(g.Get<Animator>("IconDQ").GetBool("play"));
    }

    [Fact]
    public void Save_KeepsTheRecordOfALeftOutQuestAndAPassPaysOnce()
    {
        Game g = new Game().Island();
        DQSerializable saved = DQLoader.dqs;
        saved.quest1.dqName = "SeeUFO";
        saved.quest2.dqName = "PlayOnMap";
        saved.quest3 = new DailyQuestPatternSerializable { dqName = "CrossNmeters", current = 2 };
        saved.myMoney = 20;
        // DQ.dat is written by hand before the restart, so the boot loads these names, the count
        // of 2 and the 20 coins.
        using (Stream file = System.IO.File.Create(Path.Combine(g.Dir, "DQ.dat"))) new XmlSerializer(typeof(DQSerializable)).Serialize(file, saved);

        g = g.Restart().Island();
        Run(g, Player.pumpkin, 31);
        // The restored CrossNmeters quest reaches 3 in a run ending near 31, passes and pays once,
        // taking 20 to 25. SeeUFO stays in the save though it is not offered. Whitespace is
        // stripped before matching the saved fields.
        Assert.Equal(25, DQLoader.MyMoney);
        Assert.Contains("<dqName>SeeUFO</dqName>", g.File("DQ.dat"));
        Assert.Contains("<dqName>CrossNmeters</dqName><giveReward>true</giveReward><current>3</current><passed>true</passed>", Regex.Replace(g.File("DQ.dat"), "\\s", ""));
    }
}
