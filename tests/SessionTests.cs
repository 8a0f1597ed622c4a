using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void ShortSessionPicksAMushroomAndEndsOnTheCreditsWithItsCsvLog()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("key LeftShift+I", "mouse 312 584", "press", "frames 40", "release", "frames 600");
        for (int press = 0; press < 6; press++)
        {
            Game.Run("key O");
        }
        Assert.Equal(1f, SoundController.Instance.volume);
        Game.Run("mouse 592 384", "press", "frames 120", "release", "frames 1");

        Assert.Equal("credits", Application.loadedLevelName);
        Dictionary<string, string> csv = Game.Csv(Assert.Single(Directory.GetFiles(".", "ABC12_*.csv")));
        Assert.Equal("ABC12", csv["CODE"]);
        Assert.Equal("Text und Mimik", csv["Studienversion"]);
        Assert.Equal("2", csv["total_Mushrooms"]);
        Assert.Equal("1", csv["collected_Mushrooms"]);
        Assert.Equal("00:00:00", csv["Timestamp_BeginneMitSpiel"]);
        Game.Run("send Credits EndGame");
        Assert.True(EngineHost.QuitRequested);
    }
}
