/*
 * Recognizes a hiragana from a drawing that may have several strokes. The strokes are merged into
 * one point list, quantized by StrokeTransformation, and compared with every stored template by
 * cosine distance; the closest template's key picks the symbol. The answer is a RecognitionResult,
 * which is either empty or holds a Recognition, so callers must check Ok() before calling
 * GetRecognition(). The Draw reference is used only by the debug drawing method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hiramon {
    public class Recognizer : IHiraganaRecognizer
    {
        private HiraganaData hiraganas;
		private Draw draw_ref;

        public Recognizer(Draw draw)
        {
			this.draw_ref = draw;
			hiraganas = new HiraganaData();
            //Load the hiraganas, they can be local, because they only will be loaded once
        }

        public RecognitionResult Recognize(List<List<Vector2>> points)
        {
            //I use one list of points instead of a 2 dimensional list so flatten the dimensions
            List<Vector2> flattened_points = flatten(points);

            //Point-Count of 0,1,2 are not enough therefore cancel the recognision
            if (flattened_points.Count <= 2)
            {
                return new RecognitionResult();
            }

            //Quantize the user_input
            double[] user_input = StrokeTransformation.quantize(flattened_points);

            //Determine the distances to each template
            double min = double.PositiveInfinity;
            // If no distance is below infinity, for example when there are no templates, the name
            // keeps its start value and the ContainsKey check below decides the result.
            string hiragana_name = string.Empty;
            foreach (KeyValuePair<string, double[]> template in hiraganas.data)
            {
                double tmp_distance = StrokeTransformation.cosineDistance(template.Value, user_input);
                // Strict less-than means that on a tie the template enumerated first in the
                // dictionary wins.
                if (tmp_distance < min)
                {
                    min = tmp_distance;
                    hiragana_name = template.Key;
                    
                }
            }
            if(!hiraganas.symbol.ContainsKey(hiragana_name))
            {
                //hiraganas not contains but key containt found
                return new RecognitionResult();
            }

            Debug.Log("The winner is " + hiraganas.symbol[hiragana_name]);
            Debug.Log("Probability: " + Math.Round(determineProbability (min)) + "%");
			Debug.Log("Distance: " + min);
            Hiragana result = new Hiragana(hiragana_name, hiraganas.symbol[hiragana_name]);
            // The stroke-order flag is always true here. The probability is 20 divided by the
            // winning distance.
            Recognition recognition = new Recognition(result, determineProbability(min), true);
            return new RecognitionResult(recognition);
        }

        //Flattens a 2 dimensional list into an 1 dimensional list
        private List<Vector2> flatten(List<List<Vector2>> points)
        {
            // The strokes are joined end to end in order, so the last point of one stroke is
            // followed directly by the first point of the next.
            List<Vector2> result = new List<Vector2>();
			foreach(List<Vector2> list in points)
			{
				foreach(Vector2 cur in list)
				{
					result.Add(cur);
				}
			}
            return result;
        }

        //Is used to return a "probability" for the accuracy of the recognision
        private float determineProbability(double distance)
        {
            // A distance of 0.4 gives 50 and a distance of 0.1 gives 200, so the value is not
            // capped at 100. A distance of 0 gives positive infinity.
            return (float)(20 / distance);
        }

		//Generates a c#-double-array-string from an array
		private string vectorToDoubleArrayString(double[] vec)
		{
			// For {1.5, 2} the output is "{1.5, 2};", with a separator after every element except
			// the last.
			string output = "{";
			for(int i = 0; i < vec.Length; i++)
			{
				output += vec[i].ToString();
				if(i != vec.Length-1)
					output += ", ";
			}
			output += "};";
			return output;
		}

		/// <summary>
		/// Draws a red bounding box and a blue centroid in screen space through draw_ref, and each
		/// line lasts 10 seconds. The 64 resampled points are drawn yellow; the scaled points
		/// (blue) and translated points (green) are drawn without PointToPosition. resample inserts
		/// points into the list it is given.
		/// </summary>
		private void drawDebugOutput(List<Vector2> points)
		{
			// Debug: Drawing
			BoundingBox box = StrokeTransformation.boundingBox(points);
			Vector2 start = draw_ref.PointToPosition(box.start);
			Vector2 horz = draw_ref.PointToPosition(new Vector2(box.start.x + box.width.x, box.start.y));
			Vector2 vert = draw_ref.PointToPosition(new Vector2(box.start.x, box.start.y + box.width.y));
			Vector2 end = draw_ref.PointToPosition(new Vector2(box.start.x + box.width.x, box.start.y + box.width.y));
			Debug.DrawLine(vert, end, Color.red, 10);
			Debug.DrawLine(start, horz, Color.red, 10);
			Debug.DrawLine(start, vert, Color.red, 10);
			Debug.DrawLine(horz, end, Color.red, 10);
			
			Vector2 centroid = draw_ref.PointToPosition(StrokeTransformation.centroid(points));
			Debug.DrawLine(centroid, centroid + new Vector2(.01f, .01f), Color.blue, 10);
			
			List<Vector2> resampled = StrokeTransformation.resample(points, 64);
			foreach(Vector2 cur in resampled)
			{
				Vector2 pos = draw_ref.PointToPosition(cur);
				Debug.DrawLine(pos, pos + new Vector2(.01f, .01f), Color.yellow, 10);
			}
			List<Vector2> scaled = StrokeTransformation.scale(resampled);
			foreach(Vector2 cur in scaled)
			{
				Debug.DrawLine(cur, cur + new Vector2(.01f, .01f), Color.blue, 10);
			}
			List<Vector2> translated = StrokeTransformation.translate(scaled);
			foreach(Vector2 cur in translated)
			{
				Debug.DrawLine(cur, cur + new Vector2(.01f, .01f), Color.green, 10);
			}
		}
    }

    public class Recognition
    {
        public readonly Hiragana hiragana;
        public readonly float probability;
        public readonly bool has_correct_stroke_order;

        public Recognition(Hiragana hiragana, float probability, bool has_correct_stroke_order)
        {
            this.hiragana = hiragana;
            this.probability = probability;
            this.has_correct_stroke_order = has_correct_stroke_order;
        }
    }

    public class RecognitionResult
    {
        private readonly bool ok;
        private readonly Recognition recognition;

        /// <summary>
        /// Only this constructor sets ok, so a successful result always carries the Recognition
        /// passed in.
        /// </summary>
        public RecognitionResult(Recognition r)
        {
            recognition = r;
            ok = true;
        }

        public RecognitionResult()
        {
            ok = false;
        }

        public bool Ok()
        {
            return ok;
        }

        /// <summary>
        /// Throws InvalidOperationException on an empty result, so callers check Ok() first.
        /// </summary>
        public Recognition GetRecognition()
        {
            if (!ok)
            {
                throw new InvalidOperationException();
            }
            return recognition;
        }
    }

    public class Hiragana
    {
        /// <summary>
        /// name holds the template key and symbol holds the value looked up for it.
        /// </summary>
        public string name;
        public string symbol;

        public Hiragana()
        {
            name = String.Empty;
            symbol = String.Empty;
        }

        public Hiragana(string name, string symbol)
        {
            this.name = name;
            this.symbol = symbol;
        }
    }

}
