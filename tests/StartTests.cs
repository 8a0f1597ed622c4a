using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStartsInTheWorldAndThePlayerWalksOnceTheIntroductionIsGone()
    {
        Game.Start();
        Game.EnterWorld();
        Game.Run("frames 40", "mouse 512 700", "press", "frames 30");
        Assert.Equal("world", Application.loadedLevelName);
        Assert.Equal(0f, Game.Object("Player").transform.position.z);

        Game.Run("release", "send Introduction DestroyIntroduction", "frames 2", "press", "frames 30", "release");

        Assert.True(Game.Object("Player").transform.position.z > 2);
        Assert.False(Game.Object("Introduction").activeSelf);
    }

    [Fact]
    public void ShippedQuestionariesReadWithAllTheirQuestions()
    {
        Dictionary<string, Questionary> questionaries = new Dictionary<string, Questionary>();
        QuestionariesReader.ParseQuestionaries(((TextAsset)Resources.Load("questionaries")).text, questionaries);

        Assert.Equal(new[] { "Spiel1", "Spiel2" }, questionaries.Keys);
        List<Question> questions = questionaries["Spiel1"].Questions;
        Assert.Equal(new[] { typeof(OrdinalQuestion), typeof(SelectionQuestion), typeof(SelectionQuestion), typeof(TextQuestion) }, questions.ConvertAll(q => q.GetType()));
        Assert.Equal(new[] { "Spass", "Zeichen", "Vorwissen", "Alter" }, questions.ConvertAll(q => q.Name));
        Assert.Equal(new[] { "Ja", "Nein" }, ((SelectionQuestion)questions[2]).Answers);
        Assert.False(questions[3].Required);
    }
}
