/*
 * Loads every questionnaire definition once from a text resource into a map by id, and hands out
 * copies so each run starts unanswered.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestionaryManager {
	private Dictionary<string, Questionary> questionaries;

	public QuestionaryManager(string filename) {
		questionaries = new Dictionary<string, Questionary>();

		TextAsset asset = Resources.Load(filename) as TextAsset;
		QuestionariesReader.ParseQuestionaries(asset.text, questionaries);
	}

	public Questionary GetQuestionary(string id) {
		return questionaries[id].Copy();
	}
}
