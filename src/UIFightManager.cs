/*
 * Drives the fight screen's UI: the timer slider, the player and enemy portraits, the
 * show-hiragana text and two health bars built from bamboo icons. InitHealth rebuilds both bars
 * with one icon per health point from SETTINGS, and RemovePlayerBambus and RemoveEnemyBambus each
 * take one icon away, so the child count of each panel is the health shown. The Toggle and
 * Activate methods switch the visibility of the sliders, the fight draw camera and the draw
 * canvas.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIFightManager : MonoBehaviour
{
    public GameObject fightCanvas;
    public GameObject fightDrawCamera;

    public GameObject timeSlider;
    public GameObject timeSliderText;
    public GameObject playerImage;
    public GameObject enemyImage;

    public GameObject playerHealthPanel;
    public GameObject enemyHealthPanel;
    public GameObject bambusPrefab;
    public FightController fightController;

    public GameObject buttonPanel;

    private Slider timeSl;
    private Slider playerSl;
    private Slider enemySl;

    public GameObject showHiragna;
    public GameObject DrawFight;

    // Use this for initialization
    void Start()
    {
        fightCanvas.SetActive(true);
        DisableButtonPanel();
        // Looks up the FightController on the assigned object's GameObject; fightController must
        // already be assigned, or this throws.
        this.fightController = this.fightController.GetComponent<FightController>();

        this.timeSl = this.timeSlider.GetComponent<Slider>();

        // The timer slider spans 0 to SETTINGS.DRAWTIME.
        this.timeSl.maxValue = SETTINGS.DRAWTIME;
        ToggleSliders(false);
    }
    public void DisableButtonPanel()
    {
    }
    public void ToggleSliders(bool b)
    {
        Debug.Log("ToggleSliders: " + b);
        this.timeSlider.SetActive(b);
        this.timeSliderText.SetActive(b);
        this.playerImage.SetActive(b);
        this.enemyImage.SetActive(b);

    }
    public void SetSliderValues(float time, int player, int enemey)
    {
        // The time wraps with modulo: with maxValue 10, a time of 12.5 shows 2.5 and a time of 10
        // shows 0.
        this.timeSl.value = time % this.timeSl.maxValue;
    }
    public void FightDrawCameraActivate(bool b)
    {
        this.fightDrawCamera.SetActive(b);
    }
    public void FightDrawCanvasActivate(bool b)
    {
        this.DrawFight.SetActive(b);
        this.fightCanvas.SetActive(b);
    }
    public void SetShowHiraganaText(string text)
    {
        Text t = this.showHiragna.GetComponent<Text>();
        t.text = text;
    }
    public void InitHealth()
    {
        //remove childbambusinpanels
        float imagesize = 25f;
        // Old icons are collected and then destroyed. Destroy takes effect at the end of the
        // frame, so until then each panel holds both the old icons and the new ones added below.
        if (playerHealthPanel != null && enemyHealthPanel != null)
        {
            List<GameObject> tempListEnemy = new List<GameObject>();
            List<GameObject> tempListPlayer = new List<GameObject>();
            foreach (Transform child in enemyHealthPanel.transform)
            {
                tempListEnemy.Add(child.gameObject);
            }
            tempListEnemy.ForEach(item => Destroy(item));
            foreach (Transform child in playerHealthPanel.transform)
            {
                tempListPlayer.Add(child.gameObject);
            }
            tempListPlayer.ForEach(item => Destroy(item));
        }
        // Each health point adds 25 units of panel width at a fixed height of 50; for example, a
        // max health of 4 gives a 100 x 50 panel.
        this.playerHealthPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(imagesize * SETTINGS.PLAYERMAXHEALTH, 50);
        this.enemyHealthPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(imagesize * SETTINGS.ENEMYMAXHEALTH, 50);

        for (int i = 0; i < SETTINGS.PLAYERMAXHEALTH; i++)
        { 
            GameObject prefab = Instantiate(this.bambusPrefab) as GameObject;
            prefab.transform.SetParent(this.playerHealthPanel.transform);
        }
        for (int i = 0; i < SETTINGS.ENEMYMAXHEALTH; i++)
        {
            GameObject prefab = Instantiate(this.bambusPrefab) as GameObject;
            prefab.transform.SetParent(this.enemyHealthPanel.transform);
        }
         
    }
    public void RemovePlayerBambus()
    {
        // Destroys the first child in hierarchy order. An empty panel makes the index throw, and
        // because Destroy is deferred, two calls in one frame target the same icon.
        List<GameObject> tempListPlayer = new List<GameObject>();
        foreach (Transform child in this.playerHealthPanel.transform)
        {
            tempListPlayer.Add(child.gameObject);
        }
        Destroy(tempListPlayer[0]);
        tempListPlayer.Clear();
    }
    public void RemoveEnemyBambus()
    {
        // Same as RemovePlayerBambus, but for the enemy panel: the first child goes, an empty
        // panel throws, and calls within one frame hit the same icon.
        List<GameObject> tempListEnemy = new List<GameObject>();
        foreach (Transform child in this.enemyHealthPanel.transform)
        {
            tempListEnemy.Add(child.gameObject);
        }
        Destroy(tempListEnemy[0]);
        tempListEnemy.Clear();
    }
        /**
         * destroys all childs in the health panels
         **/
    public void EmptyBambusPanels()
    {
        for (int i = this.enemyHealthPanel.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(this.enemyHealthPanel.transform.GetChild(i).gameObject);
        }
        for (int i = this.playerHealthPanel.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(this.playerHealthPanel.transform.GetChild(i).gameObject);
        }
    }
}
