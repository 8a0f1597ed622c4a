using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Hiramon
{
    public class BoundingBox
    {
        public readonly Vector2 start;
        public readonly Vector2 width;

        public BoundingBox(Vector2 start, Vector2 width)
        {
            this.start = start;
            this.width = width;
        }
    }

    public static class StrokeTransformation
    {
        public static float pathLength(List<Vector2> stroke)
        {
            float distance = 0.0f;
            for (int i = 1; i < stroke.Count; i++)
            {  //for all points
                distance += Vector2.Distance(stroke[i - 1], stroke[i]);
            }
            return distance;
        }
        /// <summary>
        /// Calculates and returns the centroid of a stroke
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <returns>The centroid of the statke as a vector 2 value</returns>
        public static Vector2 centroid(List<Vector2> stroke)
        {
            Vector2 start = Vector2.zero;
            foreach (Vector2 cur in stroke)
            {
                start += cur;
            }
            return start / stroke.Count;
        }

        /// <summary>
        /// Calucaltes an returns a boundung box of a given stroke
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <returns>The bounding box in a BoundingBox class instance</returns>
        public static BoundingBox boundingBox(List<Vector2> stroke)
        {
            Vector2 start = new Vector2(int.MaxValue, int.MaxValue);
            Vector2 end = new Vector2(int.MinValue, int.MinValue);
            foreach (Vector2 cur in stroke)
            {
                if (cur.x < start.x) start.x = cur.x;
                if (cur.x > end.x) end.x = cur.x;
                if (cur.y < start.y) start.y = cur.y;
                if (cur.y > end.y) end.y = cur.y;
            }
            return new BoundingBox(start, end - start);
        }

        /// <summary>
        /// Resample the number of points to n with linear interpolation
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <param name="n">The number of points that it is going to be</param>
        /// <returns>List with the resampled points</returns>
        public static List<Vector2> resample(List<Vector2> stroke, uint n)
        {
            List<Vector2> newPoints = new List<Vector2>();
            newPoints.Add(stroke[0]);

            float interval = pathLength(stroke) / (n - 1);
            float D = 0.0f;
            for (int i = 1; i < stroke.Count; i++)
            {  //for all points
                float d = Vector2.Distance(stroke[i - 1], stroke[i]);
                if ((D + d) >= interval)
                {
                    float tmp_float = (interval - D) / d;
                    Vector2 tmp = Vector2.Lerp(stroke[i - 1], stroke[i], tmp_float);
                    newPoints.Add(tmp);
                    stroke.Insert(i, tmp);
                    D = 0.0f;
                }
                else
                {
                    D += d;
                }
            }

            // sometimes we fall a rounding-error short of adding the last point, so add it if so
            if (newPoints.Count == n - 1)
            {
                newPoints.Add(stroke[stroke.Count - 1]);
            }

            return newPoints;
        }

        /// <summary>
        /// Scale a Stroke in to a square
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <returns>A stroke resized to an square</returns>
        public static List<Vector2> scale(List<Vector2> stroke)
        {
            List<Vector2> points = new List<Vector2>();
            BoundingBox box = boundingBox(stroke);
            float size = System.Math.Max(box.width.x, box.width.y);
            foreach (Vector2 cur in stroke)
            {
                Vector2 tmp = cur - box.start;
                tmp.x /= size;
                tmp.y /= size;
                points.Add(tmp);
            }
            return points;
        }

        /// <summary>
        /// Translates the point (XY average) to (0,0)
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <returns>The stroke with its average translated to (0,0)</returns>
        public static List<Vector2> translate(List<Vector2> stroke)
        {
            List<Vector2> points = new List<Vector2>();
            Vector2 center = centroid(stroke);
            foreach (Vector2 cur in stroke)
            {
                points.Add(cur - center);
            }
            return points;
        }

        /// <summary>
        /// Quantizes the user_input to a specific format
        /// </summary>
        /// <param name="stroke">The stroke with all points, that have been drawn</param>
        /// <returns>The quantized points as a one-dimensional array with values of type double</returns>
        public static double[] quantize(List<Vector2> stroke)
        {
            List<Vector2> resampled = StrokeTransformation.resample(stroke, 16);
            List<Vector2> translated = StrokeTransformation.translate(resampled);
            double[] result = new double[32];
            double denominator = 0;
            uint index = 0;
            for (int i = 0; i < translated.Count; i++)
            {
                Vector2 cur = translated[i];
                result[index++] = cur.x;
                result[index++] = cur.y;
                denominator += cur.x * cur.x + cur.y * cur.y;
            }
            double normalize = System.Math.Sqrt(denominator);
            for (int i = 0; i < result.Length; i++)
            {
                result[i] /= normalize;
            }
            return result;
        }

        /// <summary>
        ///  Calculate the Cosine Distrance of two given values
        ///  https://en.wikipedia.org/wiki/Cosine_similarity
        /// </summary>
        /// <param name="user_input">Value 1</param>
        /// <param name="template">Value 2</param>
        /// <returns>The distance of the both given values as an double value</returns>
        public static double cosineDistance(double[] user_input, double[] template)
        {
            double a = 0.0;
            double b = 0.0;
            for (int i = 0; i < user_input.Length; i += 2)
            {
                a += (user_input[i] * template[i]) + (user_input[i + 1] * template[i + 1]);
                b += (user_input[i] * template[i + 1]) - (user_input[i + 1] * template[i]);
            }
            double theta = System.Math.Atan(b / a);
            double tmp = (a * System.Math.Cos(theta)) + (b * System.Math.Sin(theta));
            tmp = tmp < -1.0 ? -1.0 : tmp > 1.0 ? 1.0 : tmp;
            return System.Math.Acos(tmp);
        }
    }
}
