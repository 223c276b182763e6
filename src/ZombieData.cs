/*
 * Holds the saved state of one zombie, plus a serializable record of where and how the player is
 * placed.
 */
using UnityEngine;

public class ZombieData
{
    public int instance_index;
    public int hp;
    public bool is_asleep;
    /// <summary>
    /// Unlike BasiliskData, zombies also keep first_spawn, which is restored before the hp check on
    /// scene entry.
    /// </summary>
    public bool first_spawn;

    public ZombieData(int _instance_index, int _hp, bool _is_asleep, bool _first_spawn)
    {
        instance_index = _instance_index;
        hp = _hp;    
        is_asleep = _is_asleep;
        first_spawn = _first_spawn;
    }
}

[System.Serializable]
public class PlayerScenePositionData
{
    public SceneDataBase.game_scene origin_scene;
    public Vector3 player_position;
    public float player_rotation;
}
