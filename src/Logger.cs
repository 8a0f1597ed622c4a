using System.Collections.Generic;

public class Logger : BaseLogger<string, string> {
	private readonly string Filename;
	private CSVWriter writer;

	/// <summary> 
	/// Filename is basename of path only (without extension).
	/// </summary>
	public Logger(string filename) {
		Filename = filename;
	}

	public void WriteToFile() {
		using (var writer = new CSVWriter(Filename)) {
			writer.WriteStore(Store);
		}
	}

	public void WriteToFile(string code, string timestamp) {
		string filename = code + "_" + timestamp;
		filename = System.Text.RegularExpressions.Regex.Replace(filename, @"\s+", string.Empty);
		filename = System.Text.RegularExpressions.Regex.Replace(filename, @":", "_");
		using (var writer = new CSVWriter(filename + ".csv")) {
			writer.WriteStore(Store);
		}
	}

	/// <summary>
	/// Add entry to Logger. If value is empty, write empty field.
	/// </summary>
	public void Add(string key, string value) {
		if (string.IsNullOrEmpty(value)) {
			Store.Add(key, string.Empty);
		}
		else {
			Store.Add(key, '"' + value + '"');
		}
	}

	/// <summary>
	/// Add questionary to Logger. For now, this expects all questions to have been marked.
	/// </summary>
	public void Add(Questionary questionary) {
		if (!questionary.AllQuestionsMarked()) {
			return;
		}

		string currentKey;
		uint    index = 0;
		foreach (var question in questionary.Questions) {
			bool hasName = !string.IsNullOrEmpty(question.Name);
			if (!hasName) {
				currentKey = questionary.Id + '_' + index;
			}
			else {
				currentKey = questionary.Id + '_' + question.Name;
			}

			if (question.GetType() == typeof(OrdinalQuestion)) { // switch doesn't work on type constants, expression must be a constant value
				// Single entry
				Add(currentKey, (question as OrdinalQuestion).SelectedAnswer.ToString());
			}
			else if (question.GetType() == typeof(SelectionQuestion)) {
				// Multi word answer
				SelectionQuestion selectionQuestion = question as SelectionQuestion;
				string            selectionAnswer   = string.Empty;
				for (int i = 0; i < selectionQuestion.SelectedAnswers.Count; i++) {
					selectionAnswer += selectionQuestion.SelectedAnswers[i].ToString();
					if (i != selectionQuestion.SelectedAnswers.Count - 1) {
						selectionAnswer += ',';
					}
				}

				Add(currentKey, selectionAnswer);
			}
			else if (question.GetType() == typeof(TextQuestion)) {
				// Single entry
				Add(currentKey, (question as TextQuestion).Answer);
			}

			index++;
		}
	}

	public void Add(List<KeyValuePair<string, string>> learnTries) {
		foreach (var attempt in learnTries) {
			Add(attempt.Key, attempt.Value);
		}
	}

	public void Add(List<Tuple<string, float>> timeStamps) {
		foreach (var timestamp in timeStamps) {
			string key = "Timestamp_";
			System.TimeSpan value = new System.TimeSpan(0,0, (int)System.Math.Round(timestamp.snd, 1));
			Add(key + timestamp.fst, value.ToString());
		}
	}
}
