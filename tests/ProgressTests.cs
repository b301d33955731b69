/*
 * Covers which level a run loads and how the record and outfit save files are merged on boot.
 * Levels plays a number of runs and collects each loaded scene index, so the pool tests compare
 * only its lowest and highest values. The file tests write or grow Levels.dat and things.dat, then
 * boot again and check what was kept and what was added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// Returns a set, so repeated scenes collapse and only the range of drawn levels is compared.
    /// </summary>
    static HashSet<int> Levels(Game g, int runs)
    {
        HashSet<int> levels = new HashSet<int>();
        for (int i = 0; i < runs; i++)
        {
            g.Play(Player.pumpkin);
            levels.Add(Application.loadedLevel);
        }
        return levels;
    }

    [Theory]
    [InlineData(false, 3, 5)]
    [InlineData(true, 5, 13)]
    public void Runs_DrawFromTheEasyPoolUntilLongAndBigAreOwned(bool easyPassed, int min, int max)
    {
        Game g = new Game().Island(() => { if (easyPassed) { ProgressLoader.SetOpenBottle(Player.Long); ProgressLoader.SetOpenBottle(Player.Big); } });
        Assert.Equal(easyPassed, ProgressLoader.GetEasyPassed());
        // Sixty runs are assumed to draw both ends of each pool: scenes 3 to 5 before Long and Big
        // are owned, and 5 to 13 after.
        HashSet<int> levels = Levels(g, 60);
        Assert.Equal(min, levels.Min());
        Assert.Equal(max, levels.Max());
    }

    [Fact]
    public void Runs_TakeTheMapChoiceBeforeThePool()
    {
        Game g = new Game().Island();
        // With map play set, each of the five runs loads scene 11 and none is drawn from the pool.
        MagazineController.playOnMap = true;
        MagazineController.level = 11;
        Assert.Equal(new[] { 11 }, Levels(g, 5));
    }

    [Fact]
    public void LevelLoader_GrowsItsRecordsWithTheSceneCountAndKeepsTheOldOnes()
    {
        Game g = new Game().Island();
        Engine.Load(5);
        LevelLoader.NewRecord(77, Player.pumpkin);
        g = g.Restart();
        // After scene 14 is added, the reboot must keep the record of 77 at scene 5 and write
        // twelve LevelSerializable entries.
        Engine.AddScene(14, () => { });
        g.Boot();
        Assert.Equal(77, LevelLoader.RecordDistance(5));
        Assert.Equal(12, Regex.Count(g.File("Levels.dat"), "<LevelSerializable "));
    }

    [Fact]
    public void ThingLoader_MergesAShorterOrLongerSaveWithTheSceneListAndAnswersUnknownNames()
    {
        // A fresh temporary folder keeps this hand-written save apart from other tests.
        string dir = Path.Combine(Path.GetTempPath(), "bottle-test-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "things.dat"), "<ArrayOfThingSerializable><ThingSerializable><name>Default</name><open>true</open></ThingSerializable>" +
            "<ThingSerializable><name>Santa</name><open>true</open></ThingSerializable></ArrayOfThingSerializable>");
        new Game(dir).Island();
        Assert.True(ThingLoader.OpenThing(TypeThing.Hat, "Santa"));
        Assert.False(ThingLoader.OpenThing(TypeThing.Hat, "Pirate"));
        // The Suit entry is absent from the file yet open, while Pirate, also absent, stays
        // closed. The three lists hold 22 entries in all, and HatHP is written back to the file.
        Assert.True(ThingLoader.OpenThing(TypeThing.Suit, "Suit"));
        Assert.Equal(22, ThingLoader.hats.Count + ThingLoader.suits.Count + ThingLoader.penguenHats.Count);
        Assert.Contains("<name>HatHP</name>", File.ReadAllText(Path.Combine(dir, "things.dat")));
        Assert.False(ThingLoader.OpenThing(TypeThing.Hat, "Crown"));
        // An unknown name is closed, and GetThing answers it with an entry named empty.
        Assert.Equal("empty", ThingLoader.GetThing(TypeThing.Suit, "Crown").name);

        string path = Path.Combine(dir, "things.dat");
        // An extra unknown entry, Gone, is appended. The reload still gives 22 entries and keeps
        // Santa open.
        File.WriteAllText(path, File.ReadAllText(path).Replace("</ArrayOfThingSerializable>", "<ThingSerializable><name>Gone</name><open>true</open></ThingSerializable></ArrayOfThingSerializable>"));
        new Game(dir).Island();
        Assert.True(ThingLoader.OpenThing(TypeThing.Hat, "Santa"));
        Assert.Equal(22, ThingLoader.hats.Count + ThingLoader.suits.Count + ThingLoader.penguenHats.Count);
    }
}
