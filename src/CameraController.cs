/*
 * Keeps the camera at a fixed offset from the player. Start puts it distance units above and five
 * units behind the player and stores that offset. LateUpdate applies the offset again each frame,
 * after movement has run.
 */
using UnityEngine;
/// <summary>
/// Custom camera class which fixes the camera above the player and moves it as the player moves.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player; // Player object
    /// <summary>
    /// Read only in Start, so changing it at runtime does not move the camera.
    /// </summary>
    public float distance = 10; // Distance to keep when following the player

    private Vector3 offset; // Offset to keep when following the player
    // Use this for initialization
    void Start()
    {
        transform.position = player.transform.position; // Reset position
        transform.position += new Vector3(0, distance, -5); // Add distance to position
        offset = transform.position - player.transform.position; // Save offset between camera and player
    }

    /// <summary>
    /// Late Update gets called once all Update functions are finished
    /// </summary>
    void LateUpdate()
    {
        transform.position = player.transform.position + offset; // add offset to fixate
    }
}
