/*
 * Holds the saved per-instance state of basilisk enemies and of items.
 */
using UnityEngine;

public class BasiliskData
{
    /// <summary>
    /// Compared with BasiliskManager.instance_index to find the scene object this entry belongs to.
    /// </summary>
    public int instance_index;
    public int hp;
    public bool is_asleep;

    public BasiliskData(int _instance_index, int _hp, bool _is_asleep)
    {
        instance_index = _instance_index;
        hp = _hp;    
        is_asleep = _is_asleep;
    }
}

public class ItemData
{
    /// <summary>
    /// Items carry no index, so ObjectPersistenceManager identifies them by this position alone.
    /// </summary>
    public SerializableVector3 obj_position;

    public bool is_active;

    public ItemData(SerializableVector3 _obj_position, bool _is_active)
    {
        obj_position = _obj_position;
        is_active = _is_active;
    }
}
