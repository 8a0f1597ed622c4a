/*
 * A one-shot trigger: the first overlap removes the object's own collider so it cannot fire again,
 * then loads the credits scene.
 */
using UnityEngine;

public class QuestionaryCollider : MonoBehaviour {

	private SceneManager sceneManager;
	private FightController fightController;

	// Use this for initialization
	void Start() {
		sceneManager = SceneManager.GetInstance();
		GameObject obj = GameObject.Find("FightController");
		if (obj != null)
		{
			fightController = obj.GetComponent<FightController>();
		}
	}

	void OnTriggerEnter(Collider other) {
		Destroy(GetComponent<Collider>());
		sceneManager.LoadCreditsScene();
	}
}
