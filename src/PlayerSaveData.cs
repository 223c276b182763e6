/*
 * Player stats as written to the save file; FileManager overwrites every field from the live
 * player.
 */
using UnityEngine;

public class PlayerSaveData
{
    public int player_hp;
    public int crit_countdown;
    /// <summary>
    /// Holds the player's infection value; FileManager fills it from the player and copies it back
    /// to PlayerPersistentData.infection.
    /// </summary>
    public float shadow;
    public float adrenaline;
    public bool can_random_crit;

    public PlayerSaveData()
    {
        player_hp = 300;
        // Integer Range excludes 26, so this yields 8 to 25, and the rounding leaves the value
        // unchanged.
        crit_countdown = Mathf.RoundToInt(UnityEngine.Random.Range(8, 26));
        shadow = 0.0f;
        adrenaline = 0.0f;
        can_random_crit = false;
    }
}
