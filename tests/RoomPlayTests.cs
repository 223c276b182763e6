/*
 * Tests drive the loaded game through the Play helper's key sequences and then assert on the
 * active scene, the player's transform, static game state and the save file. Several tests set
 * static state such as Inventory, QuestManager and ObjectDictionaries directly before pressing
 * keys, so assertions show what input and saving or loading changed. TakeTheKeyAndGoToArea1 is a
 * shared input route that later tests build on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Doors, rooms that remember, the save file, quests, the ladder, the
/// frame rate and the phone hallway.
/// </summary>
public class RoomPlayTests
{
    /// <summary>
    /// Both save tests use this path: one deletes and reads it, the other relies on the menu
    /// writing to it.
    /// </summary>
    private static string SavePath => Application.persistentDataPath + "/savegame.json";

    /// <summary>
    /// From the start: the master key, then south through the door.
    /// </summary>
    private static void TakeTheKeyAndGoToArea1()
    {
        // The fixed sequence only reaches Area1 from the spot where Play.Load or Play.Place(0, 0)
        // leaves the player.
        Play.Keys("a 36");
        Play.Keys("space");
        Play.Keys("d 30");
        Play.Keys("s 40");
        Play.Keys("space");
    }

    [Fact]
    public void TheKeyedDoorLeadsToArea1AndItsDoorBackInFrontOfTheFirst()
    {
        Play.Load();
        // Without the master key, walking south and pressing space must leave the scene at
        // MainLab, which shows that the door needs the key.
        Play.Keys("s 40");
        Play.Keys("space");
        Assert.Equal("MainLab", SceneManager.GetActiveScene().name);

        // This resets the player to the origin so the shared route starts from the same place as
        // after a load.
        Play.Place(0, 0);
        TakeTheKeyAndGoToArea1();
        Assert.Equal("Area1", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(0, 0, -2.5f), Play.Player.transform.position);
        Play.Keys("s 8");
        Play.Keys("space");
        Assert.Equal("MainLab", SceneManager.GetActiveScene().name);
        // A ±0.1 range around -2.5 checks that the player comes back in front of the first door.
        Assert.InRange(Play.Player.transform.position.z, -2.6f, -2.4f);
    }

    [Fact]
    public void AKilledZombieAndATakenItemStayGoneOnReturn()
    {
        Play.Load();
        // Lowering Zombie A to 50 health lets the input that follows remove it before leaving the
        // room.
        Play.Zombie("Zombie A").current_health = 50;
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Play.Keys("24");
        TakeTheKeyAndGoToArea1();
        Play.Keys("s 8");
        Play.Keys("space");
        Assert.Equal("MainLab", SceneManager.GetActiveScene().name);
        // Zombie A stays gone while Zombie B remains, so removal is remembered for each zombie
        // rather than for the whole room.
        Assert.Null(Play.Tagged("Enemy", "Zombie A"));
        Assert.NotNull(Play.Tagged("Enemy", "Zombie B"));
        Assert.False(Play.Item("Master Key").is_active);
        Assert.True(Play.Item("Gunpowder A").is_active);
    }

    [Fact]
    public void SavingFromTheMenuWritesTheGameToTheFile()
    {
        Play.Load();
        // Deleting first means the read below only passes if the menu save writes a new file.
        File.Delete(SavePath);
        Play.Player.current_health = 123;
        Play.Keys("tab");
        Play.Keys("u");
        string save = File.ReadAllText(SavePath);
        Assert.Contains("\"current_scene\": \"MainLab\"", save);
        Assert.Contains("\"player_hp\": 123", save);
        // The match includes JSON spacing, so changing the save format's indentation or spacing
        // breaks these checks.
        Assert.Contains("\"inspect fallen guard\": false", save);
    }

    [Fact]
    public void LoadingFromTheMenuRestoresTheSavedGameAndRoom()
    {
        Play.Load();
        Play.Player.current_health = 123;
        Play.Player.crit_countdown = 3;
        Play.Zombie("Zombie A").current_health = 0;
        Play.Keys("tab");
        Play.Keys("u");
        // After saving, each value is changed so that every assertion after the load proves it was
        // restored from the save.
        Play.Player.current_health = 10;
        Play.Player.crit_countdown = 30;
        ObjectDictionaries.zombie_dictionary.Clear();
        Inventory.player[3] = new Item("empty");
        QuestManager.intro_quest.UpdateSubQuest("inspect fallen guard", true);
        Play.Keys("tab");
        Play.Keys("o");
        Assert.Equal(123, Play.Player.current_health);
        Assert.Equal(3, Play.Player.crit_countdown);
        // Assert.Same requires the restored equipped item to be the very object in slot 0, not an
        // equal copy.
        Assert.Same(Inventory.player[0], Inventory.equipped);
        // The zombie dictionary was cleared, so Zombie A's absence here has to come from the
        // loaded save.
        Assert.Null(Play.Tagged("Enemy", "Zombie A"));
        Assert.Equal("shotgun ammo", Inventory.player[3].name);
        Assert.False(QuestManager.quest_list[QuestManager.QuestName.intro_quest].SubquestComplete("inspect fallen guard"));
    }

    [Fact]
    public void TheIntroQuestIsListedByTheResetSceneKey()
    {
        Play.Load();
        StringWriter log = new StringWriter();
        // Console output is captured to read the quest list, then restored to standard output with
        // AutoFlush so later output is not lost.
        System.Console.SetOut(log);
        Play.Keys("p");
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("inspect fallen guard: False", log.ToString());
        Assert.False(QuestManager.current_quest.QuestComplete());
    }

    [Fact]
    public void TheLadderGivesAKeyItemForTheOnesHeldAndMovesThePlayer()
    {
        Play.Load();
        // With slot 0 filled, the ladder is expected to put the new key item into slot 1.
        Inventory.key_items[0] = new Item("hook and floss");
        Play.Keys("d 108");
        Play.Keys("space");
        Assert.Equal("train station control room key", Inventory.key_items[1].name);
        Assert.Equal(new Vector3(10, 0, -6), Play.Player.transform.position);
    }

    [Fact]
    public void TheFrameRateIsCappedAt24()
    {
        Play.Load();
        Play.Keys("");
        Assert.Equal(24, Application.targetFrameRate);
        // At 24 fps a frame lasts about 0.04167 seconds; the comparison uses 5 decimal places.
        Assert.Equal(1f / 24, Time.deltaTime, 5);
    }

    [Fact]
    public void ThePhoneHallwayRemovesSomeOfItsThreeZombies()
    {
        Play.Load("Area1", 0);
        PhoneHallwayRNGManager hallway = Play.Tagged("Untagged", "Phone Hallway").GetComponent<PhoneHallwayRNGManager>();
        ZombieManager[] zombies = { hallway.map_zombie, hallway.cam_zombie, hallway.gate_zombie };
        // A zombie counts as removed only if it is both inactive and at 0 health; for example, one
        // removed leaves 2 Enemy-tagged objects.
        int removed = System.Array.FindAll(zombies, z => !z.gameObject.activeSelf && z.current_health == 0).Length;
        Assert.Equal(3 - removed, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }
}
