/*
 * Defines a ScriptableObject asset, created from the editor's asset menu, that holds the player's
 * tuning values for health, movement, aiming, fire rates, invulnerability, adrenaline, interaction
 * and infection.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlayerData", menuName = "Player SO Scripts/Player Data")]

public class PlayerDataSOBase : ScriptableObject
{
    #region Base Player Stats
    public int max_hp = 300;
    #endregion

    #region Locamotion Variables
    public float walk_speed = 1.34f;
    public float run_speed = 4.0f;
    public float default_run_speed = 4.0f;
    public float turn_speed = 6.1f;
    public float acc = 10.64f;
    public float fric = 10f;
    #endregion

    #region Attack Logic
    public float max_aim_distance = 6f;
    public float max_aim_down_distance = 3.32f;
    public float max_aim_up_distance = 2.5f;


    public int crit_shot_lower_range = 16;
    public int crit_shot_upper_range = 32;

    public float attack_buffer_time_test = .5f;

    public float handgun_fire_rate = .6f;
    public float shotgun_fire_rate = 1f;
    #endregion

    #region Interaction Logic
    public float max_damage_distance = 1.48f;
    #endregion

    #region I-Frames
    public float i_frames_reset_time = 4.0f;
    public float i_frames_hurt_time = 2.0f;
    #endregion

    #region Adrenaline 

    /// <summary>
    /// Adrenaline drains from 100 to zero over this many seconds, so 30 means about 3.33 per
    /// second.
    /// </summary>
    public float adrenaline_time = 30f;

    #endregion
   
    #region Interact Angle
    /// <summary>
    /// Largest yaw difference in degrees, to either side, at which the player counts as facing an
    /// interaction point.
    /// </summary>
    public float interact_angle = 81.5f;
    #endregion

    #region Infection Values
    public float infection_bump = 3.0f;
    public float infection_bite = 15.0f;
    /// <summary>
    /// Incoming damage is multiplied by this once infection reaches 100.
    /// </summary>
    public float infection_damage_multiplier = 3.0f;
    #endregion
}
