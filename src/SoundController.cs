/*
 * Plays game sounds by index from the Inspector clip array. Awake publishes the component as the
 * static Instance, and Start wraps each clip in a SoundObject in array order. The PlaySoundByIndex
 * overloads index that list, so Sound enum values match only if the array follows enum order.
 * Holding O or P changes a shared volume each frame and passes it to every SoundObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    /// <summary>
    /// numbers of the Unity Inspector - exact mapping between number and sound symbolic constant: see Sound enum.
    /// </summary>
    public enum Sound { CLICK, CORRECT, WRONG, WON, LOST, FOOTSTEP, BIRD1, BIRD2, BIRD3, BIRD4, INTRO, SHROOM};

    /// <summary>
    /// Set in Awake without a check, so the last SoundController to wake becomes the Instance.
    /// </summary>
    public static SoundController Instance;
    public AudioClip[] GameSounds;
    int totalSounds;
    ArrayList soundObjectList;
    /// <summary>
    /// Shared scratch reference, reused by Start and every play method.
    /// </summary>
    SoundObject tempSoundObj;

    // Storage of global game volume; 0.5 = half volume
    public float volume = 0.5f;



    public void Awake()
    {
        // Set Instance to this object
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // List which hold all GameSounds clips with name
        soundObjectList = new ArrayList();
        // components for GameSounds array
        foreach (AudioClip GameSoundClip in GameSounds)
        {
            // for each, Create new SoundObject with clip, name, volume and this.transform as parameters
            tempSoundObj = new SoundObject(GameSoundClip, GameSoundClip.name, volume, this.transform);
            // Add sound to list
            soundObjectList.Add(tempSoundObj);
            // Add to total number of sounds
            totalSounds++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Held keys count on every frame, so the volume moves by 0.1 per frame and reaches either
        // limit within about ten frames.
        bool volDown = Input.GetKey(KeyCode.O);
        bool volUp = Input.GetKey(KeyCode.P);

        // if volume key is pressed
        if (volDown || volUp)
        {
            // change volume value to accordingly
            if (volDown)
                volume += 0.1f; // if O, increase
            else if (volUp)
                volume -= 0.1f; // if P, decrease

            // clamp (restrict value to interval)
            if (volume < 0.0f)
                volume = 0.0f;
            else if (volume > 1.0f)
                volume = 1.0f;
            // for each sound object
            foreach (SoundObject tempSoundObj in soundObjectList)
            { // set the volume to according value
                tempSoundObj.setVolume(volume);
            }
        }
    }

    //  three kinds of plays: default, with volume, or at a position
    //  reminder to use Sound enum...
    public void PlaySoundByIndex(int anIndexNumber)
    {
        // The list holds one entry per clip, so an index at or above the clip count makes
        // ArrayList throw ArgumentOutOfRangeException.
        tempSoundObj = (SoundObject)soundObjectList[anIndexNumber];
        tempSoundObj.PlaySound();
    }

    public void PlaySoundByIndex(int anIndexNumber, float volume)
    {
        // The parameter hides the volume field, so this call leaves the shared volume unchanged.
        tempSoundObj = (SoundObject)soundObjectList[anIndexNumber];
        tempSoundObj.PlaySound(volume);
    }

    // Play Sound in specifc spot
    public void PlaySoundByIndex(int anIndexNumber, Vector3 aPosition)
    {
        tempSoundObj = (SoundObject)soundObjectList[anIndexNumber];
        tempSoundObj.PlaySound(aPosition);
    }

    public bool IsPlayingByIndex(int anIndexNumber)
    {
        tempSoundObj = (SoundObject)soundObjectList[anIndexNumber];
        return tempSoundObj.IsPlaying();
    }
}
