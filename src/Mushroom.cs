/*
 * Collectible pickup. When any collider enters its trigger, not only the player, it increments
 * SceneManager.collectedMushrooms, plays the SHROOM sound and destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mushroom : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        SceneManager.GetInstance().collectedMushrooms++;
        SoundController.Instance.PlaySoundByIndex((int)SoundController.Sound.SHROOM);
        StartCoroutine(
            WaitForSoundToFinish(SoundController.Sound.SHROOM)
        );
        Destroy(this.transform.gameObject);
    }
    private IEnumerator WaitForSoundToFinish(SoundController.Sound sound)
    {
        yield return new WaitForSeconds(SoundController.Instance.GameSounds[(int)sound].length);

    }
}
