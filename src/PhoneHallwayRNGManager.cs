/*
 * Picks at random how many of three zombies to remove when the scene starts, and which ones. Start
 * rolls the count, puts the zombies in a list, shuffles that list with Shuffle, and disables the
 * first that many entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhoneHallwayRNGManager : MonoBehaviour
{
    public ZombieManager map_zombie;
    public ZombieManager cam_zombie;
    public ZombieManager gate_zombie;

    public ItemManager entry_item;
    public ItemManager phone_item;
    public ItemManager gate_item;

    void Start()
    {
        int deactivated_zombies = 0;
        // The int overload of Random.Range excludes 100, so chance runs from 0 to 99. Values 0–12
        // remove none (13%), 13–50 remove one (38%), 51–75 remove two (25%), and 76–99 remove all
        // three (24%).
        int chance = UnityEngine.Random.Range(0, 100);

        if (chance <= 12)
        {
            deactivated_zombies = 0;
        }
        else if (chance <= 50)
        {
            deactivated_zombies = 1;
        }
        else if (chance <= 75)
        {
            deactivated_zombies = 2;
        }
        else
        {
            deactivated_zombies = 3;
        }

        List<ZombieManager> spooky_zombies = new List<ZombieManager>();
        spooky_zombies.Add(map_zombie);
        spooky_zombies.Add(cam_zombie);
        spooky_zombies.Add(gate_zombie);

        Shuffle(spooky_zombies);

        foreach (ZombieManager zombie in spooky_zombies)
        {
            Debug.Log(zombie.name);
        }

        for (int i = 0; i < deactivated_zombies; i++)
        {
            // Health is zeroed as well as the object being deactivated, so code that reads
            // current_health also sees these zombies as dead.
            spooky_zombies[i].current_health = 0;
            spooky_zombies[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shuffles in place from the end: each position i swaps with a random index from 0 to i. The
    /// upper bound is i + 1 because the int Range excludes it.
    /// </summary>
    void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int rnd = UnityEngine.Random.Range(0, i + 1);
            T value = list[rnd];
            (list[i], list[rnd]) = (value, list[i]);
        }
    }
}
