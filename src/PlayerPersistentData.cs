/*
 * Static player stats that persist across scene loads, written by
 * ObjectPersistenceManager.RecordObjects and by loading a save.
 */
using UnityEngine;

public class PlayerPersistentData
{
    public static int player_hp;
    public static int crit_countdown;
    public static float infection;
    public static float adrenaline;
    public static bool can_random_crit;
    /// <summary>
    /// Runs once, on first use of the class. Random.Range with int bounds excludes the upper bound,
    /// so crit_countdown falls between the lower bound and upper bound minus one.
    /// </summary>
    static PlayerPersistentData()
    {
        PlayerDataSOBase player_base_data = ScriptableObject.CreateInstance<PlayerDataSOBase>();
        player_hp = 300;
        crit_countdown = UnityEngine.Random.Range(player_base_data.crit_shot_lower_range, player_base_data.crit_shot_upper_range);
        infection = 0.0f;
        adrenaline = 0.0f;
        can_random_crit = true;
    }
}
