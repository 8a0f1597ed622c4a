/*
 * Steps through the study start screen: code entry, five manual pages, then the world. It checks
 * that only a valid code enables the Next button and that the log starts with exactly four keys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StudyStartTests
{
    [Fact]
    public void ParticipantEntersACodeReadsTheManualAndTheCodeIsLogged()
    {
        Game.Start();
        Game.Run("click NextButton", "type InputCode AB1");
        Assert.False(Game.Object("NextButton").GetComponent<Button>().interactable);

        Game.Run("type InputCode ABC12", "type InputCode ABC123");
        // Both a three-character code and a six-character code leave Next disabled; only the
        // five-character ABC12 enables it.
        Assert.False(Game.Object("NextButton").GetComponent<Button>().interactable);
        Game.Run("click NextButton");
        // Clicking the disabled button leaves the screen in the CODE state.
        Assert.Equal(StudyStart.StudyStartState.CODE, Game.Object("StudyStart").GetComponent<StudyStart>().studyStartState);

        Game.Run("type InputCode ABC12", "click NextButton");
        Assert.Equal(StudyStart.StudyStartState.MANUAL, Game.Object("StudyStart").GetComponent<StudyStart>().studyStartState);
        for (int page = 2; page <= 6; page++)
        {
            Game.Run("click NextButton");
        }
        // After manual page 6 the scene is still studystart; the next click and three frames load
        // the world.
        Assert.Equal("studystart", Application.loadedLevelName);

        Game.Run("click NextButton", "frames 3");
        Assert.Equal("world", Application.loadedLevelName);
        Dictionary<string, string> log = Game.Log();
        // The keys are checked in order, so the log begins with date, time, study version and
        // code.
        Assert.Equal(new[] { "Date", "Time", "Studienversion", "CODE" }, log.Keys);
        Assert.Equal("Text und Mimik", log["Studienversion"]);
        Assert.Equal("ABC12", log["CODE"]);
    }
}
