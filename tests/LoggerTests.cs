/*
 * Drives Logger directly and compares the written CSV lines exactly: a header row of keys, then
 * one row of values.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void LogFileIsNamedAfterCodeAndTimeAndHoldsQuotedValuesEmptyFieldsAndTimestamps()
    {
        Game.Start();
        Logger logger = new Logger("log.csv");
        logger.Add("CODE", "ABC12");
        logger.Add("Leer", string.Empty);
        logger.Add(new List<Tuple<string, float>> { new Tuple<string, float>("Ende", 75.2f) });

        // "10:04 AM" becomes "10_04AM" in the file name: the colon turns into an underscore and
        // the space is dropped.
        logger.WriteToFile("ABC12", "10:04 AM");

        // Text values are quoted and the empty one is left as a bare field. The tuple gets a
        // Timestamp_ prefix, and 75.2 seconds is written as 00:01:15, with the fraction dropped.
        Assert.Equal(new[] { "CODE,Leer,Timestamp_Ende", "\"ABC12\",,\"00:01:15\"" }, File.ReadAllLines("ABC12_10_04AM.csv"));
    }

    [Fact]
    public void QuestionaryIsLoggedOnlyOnceCompleteUnderItsIdAndTheQuestionNameOrIndex()
    {
        Game.Start();
        Questionary questionary = new Questionary { Id = "Q" };
        SelectionQuestion selection = new SelectionQuestion { Name = "Zeichen" };
        selection.Answers.AddRange(new[] { "A", "I", "U" });
        questionary.Questions.Add(selection);
        TextQuestion age = new TextQuestion { Required = false };
        questionary.Questions.Add(age);
        Logger logger = new Logger("log.csv");

        // The questionary has no answers yet, so this Add writes nothing.
        logger.Add(questionary);
        selection.SelectedAnswers.AddRange(new[] { 0, 2 });
        age.Answer = "35";
        logger.Add(questionary);
        logger.WriteToFile();

        // The unnamed question is keyed by its index 1. The selection's indices are joined with a
        // comma inside one quoted field.
        Assert.Equal(new[] { "Q_Zeichen,Q_1", "\"0,2\",\"35\"" }, File.ReadAllLines("log.csv"));
    }
}
