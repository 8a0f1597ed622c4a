using System.Collections.Generic;
using UnityEngine;

namespace Hiramon
{
	// A recognizer interface that has a Recognize method to map the input strokes to Hirangana strings.
	public interface IHiraganaRecognizer
	{
		RecognitionResult Recognize(List<List<Vector2>> points);
	}
}
