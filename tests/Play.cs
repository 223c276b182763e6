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
    static Play()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(Application.persistentDataPath);
        Rooms.Register();
    }

    public static void Load(string scene = "MainLab")
    {
        UnityEngine.Random.InitState(7);
        foreach (Type type in new[] { typeof(Inventory), typeof(ObjectDictionaries), typeof(PlayerPersistentData), typeof(QuestManager), typeof(SceneDataBase) })
            type.TypeInitializer.Invoke(null, null);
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
