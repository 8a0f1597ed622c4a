/*
 * Drives the questionnaire panel through one or more questionnaires. Initialize must run first,
 * since it loads the definitions from the questionaries resource and finds the panel. The Start
 * methods show a copy of the first id's questionnaire, and all but StartQuestionary install a
 * submit callback. The list variants chain by recursion: each callback resets the panel and
 * restarts on the remaining ids, and the last one clears the callback and runs the final action if
 * one was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestionaryController : MonoBehaviour {
	private QuestionaryManager questionaryManager;
	private QuestionaryPanel questionaryPanel;

	// Use this for initialization
	void Start () {
	}

	public void Initialize() {
		if (questionaryManager == null) {
			questionaryManager = new QuestionaryManager("questionaries");
		}

		if (questionaryPanel == null) {
			questionaryPanel = GameObject.Find("QuestionaryManager").GetComponent<QuestionaryPanel>();
		}
	}

	public void StartQuestionary(string id) {
		questionaryPanel.SetupQuestionary(questionaryManager.GetQuestionary(id));
	}

	public void StartQuestionaryAndDo<A>(string id, Func<Questionary, A> f) {
		Questionary questionary = questionaryManager.GetQuestionary(id);
		questionaryPanel.SetupQuestionary(questionary);
		questionaryPanel.SetSubmitFunction(() => {
			// Clearing the callback before calling f lets f install a callback of its own without
			// it being overwritten afterwards, and keeps a later submit from running f again.
			questionaryPanel.SetSubmitFunction(null);
			f(questionary);
		});
	}

	public void StartQuestionaries(List<string> ids) {
		// ids must hold at least one id, because ids[0] is read. Example with [a, b]: a is shown;
		// submitting a recurses with [b]; submitting b clears the callback.
		questionaryPanel.SetupQuestionary(questionaryManager.GetQuestionary(ids[0]));
		questionaryPanel.SetSubmitFunction(() => {
			questionaryPanel.ResetAll();
			if (ids.Count-1 == 0) {
				questionaryPanel.SetSubmitFunction(null);
			}
			else {
				StartQuestionaries(ids.GetRange(1, ids.Count - 1));
			}

		});
	}

	public void StartQuestionaries(List<string> ids, Action f) {
		questionaryPanel.SetupQuestionary(questionaryManager.GetQuestionary(ids[0]));
		questionaryPanel.SetSubmitFunction(() => {
			questionaryPanel.ResetAll();
			if (ids.Count-1 == 0) {
				questionaryPanel.SetSubmitFunction(null);
				f();
			}
			else {
				StartQuestionaries(ids.GetRange(1, ids.Count - 1), f);
			}
		});
	}

	public void StartQuestionariesAndDoAlways<A>(List<string> ids, Func<Questionary, A> always) {
		Questionary questionary = questionaryManager.GetQuestionary(ids[0]);
		questionaryPanel.SetupQuestionary(questionary);
		questionaryPanel.SetSubmitFunction(() => {
			// always receives the questionnaire object the user just answered, before the panel is
			// reset and the next one is shown.
			always(questionary);
			questionaryPanel.ResetAll();
			if (ids.Count-1 == 0) {
				questionaryPanel.SetSubmitFunction(null);
			}
			else {
				StartQuestionariesAndDoAlways(ids.GetRange(1, ids.Count - 1), always);
			}
		});
	}

	public void StartQuestionariesAndDoAlways<A>(List<string> ids, Func<Questionary, A> always, Action f) {
		Questionary questionary = questionaryManager.GetQuestionary(ids[0]);
		questionaryPanel.SetupQuestionary(questionary);
		questionaryPanel.SetSubmitFunction(() => {
			always(questionary);
			questionaryPanel.ResetAll();
			if (ids.Count-1 == 0) {
				questionaryPanel.SetSubmitFunction(null);
				f();
			}
			else {
				StartQuestionariesAndDoAlways(ids.GetRange(1, ids.Count - 1), always, f);
			}
		});
	}
}
