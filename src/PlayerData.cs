/*
 * Serializable snapshot of the player stats that SaveSystem writes as JSON and reads back. The
 * copy constructor fills it from a PlayerController, and the empty one leaves every field at its
 * default.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// isNewGame and isTutorial are saved as well, and MainMenu reads isTutorial to choose which
    /// scene to open.
    /// </summary>
    public bool isNewGame;
    public bool isTutorial;
    public int lvl;
    public int maxHelth;
    public int currentHealth;
    public int maxMagic;
    public int currentMagic;
    public int maxStamina;
    public int cooldownMagic;
    public int fastAttackDamage;
    public int slowAttackDamage;

    public int hpFlask;
    public int mpFlask;

    public PlayerData()
    {
    }

    public PlayerData(PlayerController player) //Get stats from player
    {
        isNewGame = player.isNewGame;
        isTutorial = player.isTutorial;
        lvl = player.lvl;
        maxHelth = player.maxHelth;
        currentHealth = player.currentHealth;
        maxMagic = player.maxMagic;
        currentMagic = player.currentMagic;
        maxStamina = player.maxStamina;
        cooldownMagic = player.cooldownMagic;
        fastAttackDamage = player.fastAttackDamage;
        slowAttackDamage = player.slowAttackDamage;
        hpFlask = player.hpFlask;
        mpFlask = player.mpFlask;
    }
}
