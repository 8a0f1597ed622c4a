/*
 * Reads the shipped questionary resource, then answers questionaries through the running scene
 * with the host's toggle, type and click commands. It checks what the submit callback receives,
 * what reaches the log, and how the game pauses while a questionary is open.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class QuestionaryTests
{
    [Fact]
    public void ShippedQuestionaryReadsWithAllItsQuestionsAsTwoCopiesWithTheirOwnAnswers()
    {
        Dictionary<string, Questionary> questionaries = new Dictionary<string, Questionary>();
        QuestionariesReader.ParseQuestionaries(((TextAsset)Resources.Load("questionaries")).text, questionaries);

        Assert.Equal(new[] { "Spiel1", "Spiel2" }, questionaries.Keys);
        List<Question> questions = questionaries["Spiel1"].Questions;
        Assert.Equal(new[] { typeof(OrdinalQuestion), typeof(SelectionQuestion), typeof(SelectionQuestion), typeof(TextQuestion) }, questions.ConvertAll(q => q.GetType()));
        Assert.Equal(new[] { "Spass", "Zeichen", "Vorwissen", "Alter" }, questions.ConvertAll(q => q.Name));
        Assert.Equal(new[] { "Ja", "Nein" }, ((SelectionQuestion)questions[2]).Answers);
        Assert.False(questions[3].Required);
        Assert.Equal(TextConstraint.Numbers, ((TextQuestion)questions[3]).constraint);

        ((OrdinalQuestion)questions[0]).SelectedAnswer = 3;
        ((SelectionQuestion)questions[1]).SelectedAnswers.Add(0);
        // Answers given to Spiel1 leave Spiel2 unanswered, so the two hold separate question
        // objects.
        Assert.False(((OrdinalQuestion)questionaries["Spiel2"].Questions[0]).HasAnswer());
        Assert.False(((SelectionQuestion)questionaries["Spiel2"].Questions[1]).HasAnswer());
    }

    [Fact]
    public void ChainedQuestionariesAreSubmittedOnlyWhenCompleteHandedOnAndLogged()
    {
        Game.Start();
        List<Questionary> answered = new List<Questionary>();
        SceneManager.GetInstance().questionaryController.StartQuestionariesAndDoAlways(new List<string> { "Spiel1", "Spiel2" }, questionary =>
        {
            answered.Add(questionary);
            SceneManager.GetInstance().logger.Add(questionary);
            return questionary;
        });
        // While a questionary is open, the game's time scale is 0.
        Assert.Equal(0, Time.timeScale);

        // Going by the logged values, toggles 0–5 are the Spass scale, 6–11 the Zeichen answers
        // and 12–13 the Vorwissen answers. Toggle 2 therefore logs Spass 2 and toggle 6 logs
        // Zeichen 0. Vorwissen is still unanswered, so the click submits nothing.
        Game.Run("frames 1", "toggle 2", "toggle 6", "frames 1", "click Button");
        Assert.Empty(answered);
        Game.Run("toggle 13", "type Input 42", "frames 1", "click Button");
        Assert.Single(answered);
        // On Spiel2, toggle 5 gives Spass 5, toggle 11 gives Zeichen 5 and toggle 12 gives
        // Vorwissen 0. The optional Alter stays empty.
        Game.Run("frames 1", "toggle 5", "toggle 11", "toggle 12", "frames 1", "click Button");

        Assert.Equal(new[] { "Spiel1", "Spiel2" }, answered.ConvertAll(q => q.Id));
        // Once the last questionary is submitted, the time scale returns to 1 and the canvas is
        // hidden.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Object("QuestionaryCanvas").GetComponent<Canvas>().enabled);
        Dictionary<string, string> log = Game.Log();
        Assert.Equal(new[] { "2", "0", "1", "42" }, new[] { log["Spiel1_Spass"], log["Spiel1_Zeichen"], log["Spiel1_Vorwissen"], log["Spiel1_Alter"] });
        Assert.Equal(new[] { "5", "5", "0", "" }, new[] { log["Spiel2_Spass"], log["Spiel2_Zeichen"], log["Spiel2_Vorwissen"], log["Spiel2_Alter"] });
    }

    [Fact]
    public void ChangedChoiceKeepsOnlyTheLastOneOnAScaleAndInASingleSelection()
    {
        Game.Start();
        Questionary answered = null;
        SceneManager.GetInstance().questionaryController.StartQuestionaryAndDo("Spiel1", questionary => answered = questionary);

        // The toggles are interleaved across questions. On the scale, 4 replaces 2. Zeichen keeps
        // both 6 and 8 as answers 0 and 2. In Vorwissen, 13 replaces 12.
        Game.Run("toggle 2", "toggle 4", "toggle 12", "toggle 13", "toggle 6", "toggle 8", "frames 1", "click Button");

        Assert.Equal(4, ((OrdinalQuestion)answered.Questions[0]).SelectedAnswer);
        Assert.Equal(new[] { 0, 2 }, ((SelectionQuestion)answered.Questions[1]).SelectedAnswers);
        Assert.Equal(new[] { 1 }, ((SelectionQuestion)answered.Questions[2]).SelectedAnswers);

        answered = null;
        SceneManager.GetInstance().questionaryController.StartQuestionaryAndDo("Spiel1", questionary => answered = questionary);
        // With nothing answered, the click never reaches the callback.
        Game.Run("frames 1", "click Button");
        Assert.Null(answered);
    }
}
