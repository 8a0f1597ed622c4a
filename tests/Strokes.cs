using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Strokes made from the recognizer's own templates, scaled to screen pixels.
static class Strokes
{
    /// <summary>The template, turned by the given degrees as a tilted drawing would be.</summary>
    public static List<Vector2> Template(string name, double degrees = 0)
    {
        double[] data = new Hiramon.HiraganaData().data[name];
        double cos = System.Math.Cos(degrees * System.Math.PI / 180), sin = System.Math.Sin(degrees * System.Math.PI / 180);
        List<Vector2> points = new List<Vector2>();
        for (int i = 0; i < data.Length; i += 2)
        {
            points.Add(new Vector2((float)(512 + 300 * (cos * data[i] - sin * data[i + 1])), (float)(384 + 300 * (sin * data[i] + cos * data[i + 1]))));
        }
        return points;
    }

    /// <summary>The host command that draws the template.</summary>
    public static string Command(string name)
    {
        return "stroke " + string.Join(" ", Template(name).Select(p => ((int)p.x).ToString(CultureInfo.InvariantCulture) + " " + ((int)p.y).ToString(CultureInfo.InvariantCulture)));
    }
}
