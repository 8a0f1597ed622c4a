/*
 * Holds the player's health and wraps the PlayerMovement on the same object. FightController reads
 * and lowers health through GetPlayerHealth and TakeDamage, and writes playerHealth back to the
 * maximum after each fight. Other controllers switch movement on and off through
 * SetPlayerMovement.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    private PlayerMovement playerMovement;

    public int playerHealth;
    public static bool playerPosition;
    public float speed = 10.0f;


    private void Awake()
    {
        Debug.Log("awake player");
        // Fetched in Awake, so SetPlayerMovement already works when other scripts call it from
        // their Start.
        playerMovement = GetComponent<PlayerMovement>();
    }

    void Start()
    {
        playerHealth = SETTINGS.PLAYERMAXHEALTH;
    }

    void Update()
    {

    }

    /// <summary>
    /// returns the player characters health.
    /// gets called from fightcontroller at the start of the game
    /// </summary>
    /// <returns>player's health</returns>
    public int GetPlayerHealth()
    {
        return playerHealth;
    }

    /// <summary>
    /// setter method to start or disable the players movement
    /// </summary>
    public void SetPlayerMovement(bool b)
    {
        playerMovement.canMove = b;
    }

    /// <summary>
    /// setter method to attach the player character to another position in the playfield
    /// </summary>
    public void SetPlayerToPosition(Vector3 position)
    {
        // The position is applied unless all three coordinates are zero; for example, (5, 0, 3) is
        // applied and (0, 0, 0) is ignored.
        if (position.x != 0.0f || position.y != 0.0f || position.z != 0.0f)
        {
            transform.position = position;
        }
    }

    public Vector3 GetPlayerPosition()
    {

        return transform.position;
    }
    public void TakeDamage()
    {


        Debug.Log("playercontroller: health: " + playerHealth);

            // There is no lower bound; FightController treats exactly zero as a lost fight.
            playerHealth--;
        
        
    }

    public void TakeDamage(int amount)
    {


        playerHealth = playerHealth - amount;
    }


}
