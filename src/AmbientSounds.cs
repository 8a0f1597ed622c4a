/*
 * Plays one of four bird sounds at low volume, at random gaps of two to ten seconds, while the
 * player can move and no object named Introduction exists. A countdown is drawn in Start and
 * lowered by frame time each frame. When it drops below zero, a sound plays and a new countdown is
 * drawn, so the wait pauses during fights and the introduction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AmbientSounds : MonoBehaviour
{
    PlayerMovement playerMovement;

    /// <summary>
    /// Seconds left until the next bird sound. It is public and shows in the Inspector, but Start
    /// overwrites any value set there.
    /// </summary>
    public float counter;

    int sound;

    // Use this for initialization
    void Start()
    {
        playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
        counter = UnityEngine.Random.Range(2.0f, 10.0f); 
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("Introduction") == null && playerMovement.canMove) //solange der player nicht im kampfmodus ist und nichts in der einleitung passiert
        {
            if (counter < 0)
            {
                // Casting to int truncates, so 0.0 to 3.99 gives 0, 1, 2 or 3 with about equal
                // chance; for example, 2.7 becomes 2 and picks BIRD3.
                sound = (int)UnityEngine.Random.Range(0.0f, 3.99f);
                int neuIndex = 0;


                switch (sound)
                {
                    case 0:
                        neuIndex = (int)SoundController.Sound.BIRD1;
                        break;
                    case 1:
                        neuIndex = (int)SoundController.Sound.BIRD2;
                        break;
                    case 2:
                        neuIndex = (int)SoundController.Sound.BIRD3;
                        break;
                   case 3:
                        neuIndex = (int)SoundController.Sound.BIRD4;
                        break;

                }
                // The value comes from the Sound enum, so the right clip plays only if
                // SoundController's GameSounds array is ordered like that enum.
                SoundController.Instance.PlaySoundByIndex(neuIndex, 0.15f);
                counter = UnityEngine.Random.Range(2.0f, 10.0f);
            }
            else
            {
                counter -= Time.deltaTime;
            }
        } 
    }
}
