/*
 * Holds the questionnaire data model: a small generic pair, a scale with end labels and a numeric
 * range, three kinds of question that each keep their own answer state, and a questionnaire that
 * lists them in order. Each question kind reports HasAnswer from its own state and can Copy
 * itself. Questionary.Copy and AllQuestionsMarked both dispatch on the exact runtime type, so a
 * question of any other type is left out of the copy and does not stop AllQuestionsMarked from
 * returning true.
 */
using System.Collections.Generic;

public class Tuple<A, B> {
	public A fst { get; set; }
	public B snd { get; set; }

	public Tuple(A fst, B snd) {
		this.fst = fst;
		this.snd = snd;
	}
}

public class Scale {

	/// <summary>Labels shown on the outside end of the scale</summary>
	public Tuple<string, string> Labels { get; set; }
	public Tuple<int, int> Range { get; set; }
	public Scale() {
	}
}

public abstract class Question {
	public      string Text     { get; set; }
	public      string Name     { get; set; }
	public      bool   Required = true;
}

public class OrdinalQuestion : Question {
	public OrdinalQuestion() {
		Scale = new Scale();
		// int.MinValue + 1 serves as the no-answer marker: HasAnswer only counts values above it,
		// and the panel writes it back when a toggle is turned off.
		SelectedAnswer = int.MinValue + 1;
	}

	public Scale         Scale          { get; set; }
	public int           SelectedAnswer { get; set; }
	public bool HasAnswer() {
		return SelectedAnswer > int.MinValue + 1;
	}
	public OrdinalQuestion Copy() {
		// The copy starts unanswered because SelectedAnswer is left at the constructor's marker,
		// and it shares the same Scale object as the original.
		return new OrdinalQuestion { Text = Text, Name = Name, Required = Required, Scale = Scale };
	}
}

public class SelectionQuestion : Question {
	public SelectionQuestion() {
		Answers			= new List<string>();
		SelectedAnswers = new List<int>();
	}

	public List<string>  Answers         { get; set; }
	public List<int>     SelectedAnswers { get; set; }
	public bool SingleSelection { get; set; }

	public bool HasAnswer() {
		return SelectedAnswers.Count >= 1;
	}

	public SelectionQuestion Copy() {
		// The constructor gives the copy its own Answers and SelectedAnswers lists, so filling
		// them leaves the original's lists untouched.
		SelectionQuestion copy = new SelectionQuestion();
		copy.Text = Text;
		copy.Name = Name;
		copy.Required = Required;
		// deep copy every String in Answers
		foreach (string s in Answers) {
			copy.Answers.Add(s);
		}
		copy.SingleSelection = SingleSelection;
		// SelectedAnswers will be overriden anyway
		return copy;
	}
}

public class TextQuestion : Question {
	public TextQuestion() {
		constraint = TextConstraint.None;

	}

	public string        Answer { get; set; }
	public TextConstraint constraint { get; set; }

	public bool HasAnswer() {
		return !string.IsNullOrEmpty(Answer);
	}
	public TextQuestion Copy() {
		// Unlike the other two kinds, the text copy carries over the current Answer.
		return new TextQuestion { Text = Text, Name = Name, Required = Required, Answer = Answer, constraint = constraint };
	}
}

public class Questionary {
	public      string           Heading { get; set; }
	public      string           Id      { get; set; }
	public      uint             NrOfInstances { get; set; }
	public List<Question> Questions;

	public Questionary() {
		Questions = new List<Question>();
		NrOfInstances = 1;
	}

	/// <summary>
	/// Returns false at the first required question of a known kind that has no answer; optional
	/// questions are never checked, and an empty list returns true.
	/// </summary>
	public bool AllQuestionsMarked() {
		foreach (var question in Questions) {
			if (question.GetType() == typeof(OrdinalQuestion) && !(question as OrdinalQuestion).HasAnswer() && question.Required) {
				return false;
			}
			else if (question.GetType() == typeof(SelectionQuestion) && question.Required && !(question as SelectionQuestion).HasAnswer()) {
				return false;
			}
			else if (question.GetType() == typeof(TextQuestion) && question.Required && !(question as TextQuestion).HasAnswer()) {
				return false;
			}
		}

		return true;
	}

	public Questionary Copy() {
		Questionary copy = new Questionary();
		copy.Id					= Id;
		copy.Heading			= Heading;
		copy.NrOfInstances		= NrOfInstances;
		foreach (Question question in Questions) {
			if (question.GetType() == typeof(OrdinalQuestion)) {
				copy.Questions.Add((question as OrdinalQuestion).Copy());
			}
			else if (question.GetType() == typeof(SelectionQuestion)) {
				copy.Questions.Add((question as SelectionQuestion).Copy());
			}
			else if (question.GetType() == typeof(TextQuestion)) {
				copy.Questions.Add((question as TextQuestion).Copy());
			}
		}
		return copy;
	}
}
