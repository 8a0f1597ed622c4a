/*
 * Builds and runs the on-screen questionnaire form. SetupQuestionary pauses the game through
 * Time.timeScale, fills the canvas with one instantiated prefab per question, and wires each
 * toggle or input field so edits write straight into the question objects. Update polls
 * AllQuestionsMarked each frame to enable the submit button. Submit hides the form, resumes time
 * and clears it, then runs the callback the controller installed. Start must have run first,
 * because it finds the heading, container and button and creates the panel list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionaryPanel : MonoBehaviour {

	public GameObject questionaryCanvas;
	public bool shown;

	private GameObject h1;
	private Button submitButton;
	private GameObject questionsContainer;
	private List<GameObject> questionPanels;
	private Questionary questionary;
	/// <summary>
	/// Mirrors the button's interactable state from Update, so Submit skips the hide-and-reset step
	/// until every required question is answered.
	/// </summary>
	private bool allowSubmit;
	private Action submitFunction;

	public void Show() {
		Enabled(true);
		shown = true;
		Time.timeScale = 0;
	}

	public void Submit() {
		if (allowSubmit) {
			shown = false;
			Enabled(false);
			Time.timeScale = 1;
			ResetAll();
		}
		// The callback runs whether or not submission was allowed.
		if (submitFunction != null) {
			submitFunction();
		}
	}

	public void ResetAll() {
		// Children are walked from the end and detached before Destroy, since Destroy only takes
		// effect later in the frame; detaching empties the container at once, so panels for a
		// questionnaire set up in the same frame are not mixed with the old ones.
		for(int i = questionsContainer.transform.childCount-1; i >= 0; i--) {
			Transform child = questionsContainer.transform.GetChild(i);
			child.transform.SetParent(null);
			Destroy(child.gameObject);
		}
		questionaryCanvas.GetComponentInChildren<Scrollbar>().value = 1;
		questionPanels.Clear();
		// Clearing the reference makes Update stop polling and leaves the button in its last
		// state.
		questionary = null;
	}

	private void Enabled(bool b) {
		questionaryCanvas.GetComponent<Canvas>().enabled = b;
	}

	public void SetupQuestionary(Questionary questionary) {
		this.questionary = questionary;
		Show();
		h1.GetComponent<Text>().text = questionary.Heading;
		foreach (Question question in questionary.Questions) {
			if (question.GetType() == typeof(OrdinalQuestion)) {
				AddQuestion(question as OrdinalQuestion);
			}
			if (question.GetType() == typeof(SelectionQuestion)) {
				AddQuestion(question as SelectionQuestion);
			}
			if (question.GetType() == typeof(TextQuestion)) {
				AddQuestion(question as TextQuestion);
			}
		}
	}

	private void AddQuestion(string question) {
		GameObject newQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/UI/QuestionPanel"));
		newQuestion.GetComponentInChildren<Text>().text = question;
		newQuestion.transform.SetParent(questionsContainer.transform);

		questionPanels.Add(newQuestion);
	}
	private void AddQuestion(OrdinalQuestion question) {
		GameObject newQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Question"));

		// Set question text
		newQuestion.GetComponentInChildren<Text>().text = question.Text;
		if (!question.Required) {
			newQuestion.GetComponentInChildren<Text>().text += " (optional)";
		}
		// Load toggle buttons in question
		GameObject question_toggles = newQuestion.GetComponentsInChildren<Transform>()[2].gameObject;

		// The scale yields interval + 1 buttons, counting from Range.fst toward Range.snd by the
		// sign of their difference. Example: (1, 5) gives interval 4 and labels 1 to 5; (5, 1)
		// gives 5, 4, 3, 2, 1; equal ends give one button, which takes the first label.
		int interval = Math.Abs(question.Scale.Range.fst - question.Scale.Range.snd);
		int counter = question.Scale.Range.fst;
		for (uint i=0; i<=interval; i++) {
			GameObject toggle_button = (GameObject)Instantiate(Resources.Load("Prefabs/UI/ToggleButton"));
			Text toggle_button_label_answer = toggle_button.GetComponentsInChildren<Text>()[0];
			Text toggle_button_label_option = toggle_button.GetComponentsInChildren<Text>()[1];

			// Set numbering of toggle buttons
			toggle_button_label_answer.text = counter.ToString();
			counter += Math.Sign(question.Scale.Range.snd - question.Scale.Range.fst);
			// Label toggle button with option text
			bool buttonIsFirst = i == 0;
			bool buttonIsLast = i == interval;

			if (buttonIsFirst) {
				toggle_button_label_option.text = question.Scale.Labels.fst;
			}
			else if (buttonIsLast) {
				// The last option label is re-anchored to the top-right corner, shifted left by
				// its own width and right-aligned.
				RectTransform rectTransform = toggle_button_label_option.GetComponent<RectTransform>();
				rectTransform.anchorMax = new Vector2(1,1);
				rectTransform.anchorMin = new Vector2(1,1);
				rectTransform.pivot = new Vector2(0, 1);
				float width = rectTransform.rect.width;
				Vector3 buttonPosition = rectTransform.position;
				toggle_button_label_option.transform.position = new Vector3(-width, buttonPosition.y, buttonPosition.z);
				toggle_button_label_option.alignment = TextAnchor.MiddleRight;
				toggle_button_label_option.text = question.Scale.Labels.snd;
			}
			else {
				toggle_button_label_option.text = string.Empty;
			}

			Toggle toggle = toggle_button.GetComponentInChildren<Toggle>();
			// All toggles of one scale share the holder's ToggleGroup, so at most one value is on
			// at a time.
			toggle.group = question_toggles.GetComponentInChildren<ToggleGroup>();
			// The lambda captures this iteration's toggle_button, so each listener reads back its
			// own label.
			toggle.onValueChanged.AddListener((bool val) => OnChange(val, question, toggle_button));

			toggle_button.transform.SetParent(question_toggles.transform);
		}
		newQuestion.transform.SetParent(questionsContainer.transform);

		questionPanels.Add(newQuestion);
	}

	private void AddQuestion(SelectionQuestion question) {
		GameObject newQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Question"));
		newQuestion.GetComponentInChildren<Text>().text = question.Text;
		if (!question.Required) {
			newQuestion.GetComponentInChildren<Text>().text += " (optional)";
		}
		// Index 2 relies on the prefab's hierarchy order, since GetComponentsInChildren includes
		// the root's own Transform at index 0.
		GameObject question_toggles = newQuestion.GetComponentsInChildren<Transform>()[2].gameObject;
		foreach (string answer in question.Answers) {
			GameObject toggle_button = (GameObject)Instantiate(Resources.Load("Prefabs/UI/ToggleButton"));
			Text toggle_button_label_answer = toggle_button.GetComponentsInChildren<Text>()[0];
			Text toggle_button_label_option = toggle_button.GetComponentsInChildren<Text>()[1];

			toggle_button_label_answer.text = answer;
			toggle_button_label_option.text = string.Empty;

			// Only single-selection questions get the group; otherwise each toggle switches on and
			// off independently.
			if (question.SingleSelection) {
				toggle_button.GetComponentInChildren<Toggle>().group = question_toggles.GetComponentInChildren<ToggleGroup>();
			}

			Toggle toggle = toggle_button.GetComponentInChildren<Toggle>();
			toggle.onValueChanged.AddListener((bool val) => OnChange(val, question, toggle_button));

			toggle_button.transform.SetParent(question_toggles.transform);
		}
		newQuestion.transform.SetParent(questionsContainer.transform);

		questionPanels.Add(newQuestion);
	}

	private void AddQuestion(TextQuestion question) {
		GameObject newQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/UI/TextQuestion"));
		newQuestion.GetComponentInChildren<Text>().text = question.Text;
		if (!question.Required) {
			newQuestion.GetComponentInChildren<Text>().text += " (optional)";
		}
		InputField input_field = newQuestion.GetComponentInChildren<InputField>();
		input_field.onValueChange.AddListener((string str) => OnChange(question, input_field));

		// set input type for text field
		if (question.constraint == TextConstraint.Numbers) {
			input_field.contentType = InputField.ContentType.DecimalNumber;
		}
		newQuestion.transform.SetParent(questionsContainer.transform);

		questionPanels.Add(newQuestion);
	}

	public void OnChange(bool isOn, OrdinalQuestion question, GameObject toggle_button) {
		// The first Text under the button is the numeric label set when the scale was built, so it
		// parses back to the chosen value; turning the toggle off writes the no-answer marker.
		int selected_answer = Convert.ToInt32(toggle_button.GetComponentInChildren<Text>().text);
		if (isOn) {
			question.SelectedAnswer = selected_answer;
		}
		else {
			question.SelectedAnswer = int.MinValue + 1;
		}
	}

	public void OnChange(bool isOn, SelectionQuestion question, GameObject toggle_button) {
		string selected_answer = toggle_button.GetComponentInChildren<Text>().text;
		// The index is found by label text, so two identical answer strings both map to the first
		// one's index.
		int index = question.Answers.FindIndex(s => s.Equals(selected_answer));
		if (isOn) {
			if (question.SingleSelection) {
				question.SelectedAnswers.Clear();
				question.SelectedAnswers.Add(index);
			}
			else {
				// 'Not'-logic
				if (!question.SelectedAnswers.Contains(index)) {
					question.SelectedAnswers.Add(index);
				}
			}
		}
		else {
			if (question.SingleSelection) {
				question.SelectedAnswers.Clear();
			}
			else {
				question.SelectedAnswers.Remove(index);
			}
		}
	}

	public void OnChange(TextQuestion question, InputField input_field) {
		// Runs on each edit, so Answer tracks the field's current text.
		question.Answer = input_field.text;
	}

	public void SetSubmitFunction(Action f) {
		submitFunction = f;
	}

	// Use this for initialization
	private void Start() {
		// Both the canvas and this component survive scene loads, so the same form serves later
		// scenes.
		DontDestroyOnLoad(questionaryCanvas);
		DontDestroyOnLoad(this);
		questionaryCanvas.SetActive(true);

		Enabled(false);

		h1 = GameObject.Find("Heading");
		questionsContainer = GameObject.Find("QuestionsContainer");
		submitButton = GameObject.Find("Button").GetComponent<Button>();
		questionPanels = new List<GameObject>();

		// The button stays disabled until Update finds a loaded questionnaire with all required
		// questions answered.
		submitButton.interactable = false;
	}

	// Update is called once per frame
	private void Update() {
		if (questionary == null) {
			return;
		}
		bool marked = questionary.AllQuestionsMarked();
		submitButton.interactable = marked;
		allowSubmit = marked;
	}
}
