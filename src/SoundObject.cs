/*
 * Wraps one game sound for SoundController: an AudioSource on a child object named after the clip,
 * under the SoundController's transform. PlaySound plays at the shared volume set through
 * setVolume, PlaySound(float) plays once at its own volume, and PlaySound(Vector3) plays from a
 * position.
 */
using UnityEngine;

public class SoundObject
{
    AudioSource audioSource;

    public SoundObject(AudioClip clip, string name, float volume, Transform parent)
    {
        // child object that carries the source of this sound
        GameObject soundGameObject = new GameObject(name);
        soundGameObject.transform.SetParent(parent);
        audioSource = soundGameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
    }

    public void setVolume(float volume)
    {
        audioSource.volume = volume;
    }

    public void PlaySound()
    {
        audioSource.Play();
    }

    // once at the given volume; the shared volume stays as it is
    public void PlaySound(float volume)
    {
        audioSource.PlayOneShot(audioSource.clip, volume);
    }

    public void PlaySound(Vector3 position)
    {
        audioSource.transform.position = position;
        audioSource.Play();
    }

    public bool IsPlaying()
    {
        return audioSource.isPlaying;
    }
}
