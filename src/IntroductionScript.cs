/*
 * On start, gets the SceneManager singleton and immediately loads the main world scene.
 */
using UnityEngine;

public class IntroductionScript : MonoBehaviour
{
    private SceneManager sceneManager;
    private QuestionaryPanel questionary;

    // Use this for initialization
    void Start()
    {
        sceneManager = SceneManager.GetInstance();
        sceneManager.LoadMainScene();
    }
}
