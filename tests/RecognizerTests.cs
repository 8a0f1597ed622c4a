/*
 * Feeds the recognizer template strokes and a two-point line and checks which symbol, if any, it
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RecognizerTests
{
    [Fact]
    public void StrokeShapedLikeAHiraganaIsRecognisedAsIt()
    {
        Hiramon.RecognitionResult result = new Hiramon.Recognizer(null).Recognize(new List<List<Vector2>> { Strokes.Template("U") });

        Assert.True(result.Ok());
        Assert.Equal("う", result.GetRecognition().hiragana.symbol);

        // The same template turned by -40 degrees is still read as A.
        result = new Hiramon.Recognizer(null).Recognize(new List<List<Vector2>> { Strokes.Template("A", -40) });
        Assert.Equal("あ", result.GetRecognition().hiragana.symbol);
    }

    [Fact]
    public void StrokeOfTwoPointsIsRefused()
    {
        List<Vector2> stroke = new List<Vector2> { new Vector2(100, 100), new Vector2(200, 200) };

        Assert.False(new Hiramon.Recognizer(null).Recognize(new List<List<Vector2>> { stroke }).Ok());
    }
}
