using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a room through the example's builders with the game's static state fresh, and plays typed
/// controls as the example does.
/// </summary>
public static class Play
{
    private static (string name, int qty)[][] initial_inventory;
    private static int equipped_slot;

    static Play()
    {
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Rooms.Register();
        initial_inventory = Array.ConvertAll(new[] { Inventory.player, Inventory.chest, Inventory.key_items, Inventory.files }, page => Array.ConvertAll(page, item => (item.name, item.qty)));
        equipped_slot = Array.IndexOf(Inventory.player, Inventory.equipped);
    }

    /// <summary>
    /// Sets the game's static state back to how a new game starts, then loads the room and runs
    /// its first frame.
    /// </summary>
    public static void Load(string scene = "MainLab", int seed = 7)
    {
        Item[][] pages = Array.ConvertAll(initial_inventory, page => Array.ConvertAll(page, slot => new Item(slot.name, slot.qty)));
        (Inventory.player, Inventory.chest, Inventory.key_items, Inventory.files) = (pages[0], pages[1], pages[2], pages[3]);
        Inventory.equipped = Inventory.player[equipped_slot];
        ObjectDictionaries.zombie_dictionary.Clear();
        ObjectDictionaries.basilisk_dictionary.Clear();
        ObjectDictionaries.item_dictionary.Clear();
        PlayerPersistentData.player_hp = 300;
        PlayerPersistentData.crit_countdown = 20;
        PlayerPersistentData.infection = 0;
        PlayerPersistentData.adrenaline = 0;
        PlayerPersistentData.can_random_crit = true;
        QuestManager.quest_list.Clear();
        QuestManager.current_quest = null;
        SceneDataBase.previous_scene = null;
        UnityEngine.Random.InitState(seed);
        Time.timeScale = 1f;
        Host.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>
    /// One line of the example's input: controls held for a number of frames.
    /// </summary>
    public static void Keys(string line)
    {
        Assert.True(Program.Play(line));
    }

    /// <summary>
    /// Runs frames with nothing held until the condition holds; false when it never does.
    /// </summary>
    public static bool Until(Func<bool> condition, int max_frames = 480)
    {
        for (int i = 0; i < max_frames && !condition(); i++)
            Host.Frame();
        return condition();
    }

    /// <summary>
    /// The active object with the tag, and with the name when one is given.
    /// </summary>
    public static GameObject Tagged(string tag, string name = null) => Array.Find(GameObject.FindGameObjectsWithTag(tag), o => name == null || o.name == name);

    public static PlayerManager Player => Tagged("Player").GetComponent<PlayerManager>();

    public static ZombieManager Zombie(string name) => Tagged("Enemy", name).GetComponent<ZombieManager>();

    public static BasiliskManager Basilisk => Tagged("Enemy", "Basilisk").GetComponent<BasiliskManager>();

    public static ItemManager Item(string name) => Tagged("Item", name).GetComponent<ItemManager>();

    /// <summary>
    /// Puts the player somewhere, facing a yaw, as a setup step.
    /// </summary>
    public static void Place(float x, float z, float yaw = 0)
    {
        PlayerManager player = Player;
        player.transform.position = new Vector3(x, 0, z);
        player.transform.rotation = player.target_rotation = Quaternion.Euler(0, yaw, 0);
        player.angle = yaw;
    }
}
