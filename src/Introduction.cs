/*
 * Starts the intro by showing introCanvas, stopping player movement and playing the INTRO sound.
 * DestroyIntroduction restores movement and raises the static todisable flag, which
 * SceneManager.Update polls to hide the introduction. FadePanelColor makes the panel transparent
 * instantly, since its duration is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Introduction : MonoBehaviour {
    public GameObject IntroCam;
    public GameObject panel;
    public GameObject Intro;
    public GameObject introCanvas;
    public static bool todisable = false;
    public GameObject player;

    // Use this for initialization
    void Start () {
        this.introCanvas.SetActive(true);
        player.GetComponent<PlayerController>().SetPlayerMovement(false);
        SoundController.Instance.PlaySoundByIndex((int) SoundController.Sound.INTRO);
    }
    private void FadePanelColor()
    {
        this.panel.GetComponent<Image>().CrossFadeColor(new Color(255, 255, 255, 0), 0, false, true);
    }
    private void DestroyIntroduction()
    {
        player.GetComponent<PlayerController>().SetPlayerMovement(true);
        todisable = true;
    }
}
