/*
 * Holds one enemy's health and symbol set, and starts a fight when the player enters its trigger.
 * On contact it stops player movement and hands itself to the FightController found by tag. It
 * then destroys this component, so each enemy can start only one fight. During the rounds,
 * FightController keeps this reference and calls TakeDamage, GetEnemyHealth and GetEnemyHiraganas
 * on it.
 */
using System.Collections.Generic;
using UnityEngine;


public class EnemyController : MonoBehaviour
{
    GameObject playerObject;
    PlayerMovement playerMovement;

    /// <summary>
    /// the three enemy types in a game session: two static enemies 
    /// with an own location and different hiraganas to fight with, 
    /// and any enemy used in learn sessions
    /// </summary>

    [HideInInspector]
    public int enemyHealth;


    /// <summary>
    /// FIRSTENEMY to THIRDENEMY choose the symbol set here and the log and timestamp labels in
    /// FightController; ANYENEMY gets an empty symbol list.
    /// </summary>
    public enum EnemyType
    {
        FIRSTENEMY,
        SECONDENEMY,
        THIRDENEMY,
        ANYENEMY,
    };
    FightController fC;

    public EnemyType enemyType;


    // move enemy
    public Vector3 way = new Vector3(0.0f, 0.0f, 1.0f);
    public float range = 20f;

    void Start()
    {
        // Every enemy starts with the same health from SETTINGS, and each correct fight round
        // removes one point.
        enemyHealth = SETTINGS.ENEMYMAXHEALTH;

        playerObject = GameObject.FindWithTag("Player");
        playerMovement = playerObject.GetComponent<PlayerMovement>();


        // Keeps the enemy object alive across scene loads.
        DontDestroyOnLoad(gameObject);

    

        fC = GameObject.FindGameObjectWithTag("FightController").GetComponent<FightController>();
    }

    void Update()
    {
        // Only logs; FightController ends the fight when health reaches zero.
        if (enemyHealth == 0)
        {
            Debug.Log("Enemycontroller EnemyDead");
        }

    }

    /// <summary>
    /// collider for fighting start
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            Debug.Log("player collided with enemy");
            playerMovement.canMove = false;

            fC.StartFight(this);

            // Destroys only this component, not the enemy's GameObject, so the trigger cannot
            // start a second fight.
            DestroyEnemyController(this);
        }
        
    }



    /// <summary>
    /// updates the enemycontroller in the fightphase
    /// </summary>
    public void TakeDamage()
    {
        Debug.Log("enemyController: takedamage()");
        // There is no lower bound; FightController checks for exactly zero after each call.
        enemyHealth--;
    }

    /// <summary>
    /// obsolete
    /// </summary>
    /// <param name="amount"></param>
    public void TakeDamage(int amount)
    {
        enemyHealth = enemyHealth - amount;

        Debug.Log("EnemyController: health: " + enemyHealth);
    }

    /// <summary>
    /// exported to fightcontroller in start
    /// </summary>
    /// <returns>health</returns>
    public int GetEnemyHealth()
    {
        return enemyHealth;
    }

    /// <summary>
    /// relevant hiragans for a fight: FirstEnemies: A, I, U; Second E, O, N; ThirdEnemies all.
    /// </summary>
    /// <returns></returns>
    public List<Hiramon.Hiragana> GetEnemyHiraganas()
    {
        // A new list of new Hiragana objects is built on every call. ANYENEMY matches no branch
        // and returns an empty list.
        List<Hiramon.Hiragana> list = new List<Hiramon.Hiragana>();

        if (enemyType == EnemyType.FIRSTENEMY)
        {
            list.Add(new Hiramon.Hiragana("A", "あ"));
            list.Add(new Hiramon.Hiragana("I", "い"));
            list.Add(new Hiramon.Hiragana("U", "う"));
        }
        if (enemyType == EnemyType.SECONDENEMY)
        {
            list.Add(new Hiramon.Hiragana("E", "え"));
            list.Add(new Hiramon.Hiragana("O", "お"));
            list.Add(new Hiramon.Hiragana("N", "ん"));
        }
        if (enemyType == EnemyType.THIRDENEMY)
        {
            list.Add(new Hiramon.Hiragana("A", "あ"));
            list.Add(new Hiramon.Hiragana("I", "い"));
            list.Add(new Hiramon.Hiragana("U", "う"));
            list.Add(new Hiramon.Hiragana("E", "え"));
            list.Add(new Hiramon.Hiragana("O", "お"));
            list.Add(new Hiramon.Hiragana("N", "ん"));
        }

        return list;
    }

    public void DestroyEnemyController(EnemyController eC)
    {
        Destroy(eC);
    }
}
