/*
 * Credits screen logic. On start, it takes the SceneManager singleton, adds its TimeStamps list to
 * the logger and calls the logger's WriteToFile with the stored code and begin timestamp. EndGame
 * quits the application.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{

    public GameObject CreditCanvas;
    private SceneManager sceneManager;
    void Start()
    {
        this.sceneManager = SceneManager.GetInstance();
        this.WriteLog();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void EndGame()
    {
        Application.Quit();
    }

    public void WriteLog()
    {
        this.sceneManager.logger.Add(this.sceneManager.TimeStamps);
        this.sceneManager.logger.WriteToFile(this.sceneManager.code, this.sceneManager.begintimestamp);
    }
}
