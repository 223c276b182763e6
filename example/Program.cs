using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The start: plays Unity's part. It loads MainLab and reads lines of typed controls, each
/// "[control ...] [frames]", then prints what the frame left.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.persistentDataPath = Path.GetFullPath("save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Rooms.Register();
        Host.LoadScene("MainLab");
        Host.Frame();
        Console.Write(Status());

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Play(line))
                Console.Write(Status());
        }
    }

    /// <summary>
    /// Holds the line's controls for its number of frames (default 1), then releases them. False
    /// when a control is unknown; then nothing is played.
    /// </summary>
    public static bool Play(string line)
    {
        int frames = 1;
        Dictionary<InputControl, Vector2> held = new Dictionary<InputControl, Vector2>();
        foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (int.TryParse(token, out int count))
            {
                frames = count;
                continue;
            }
            string[] parts = token.Split('=');
            InputControl control = Keyboard.current[parts[0]] ?? Gamepad.current[parts[0]];
            float[] value = parts.Length > 1 ? parts[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : new[] { 1f, 0f };
            if (control == null || value.Length != 2)
            {
                Console.WriteLine("unknown control: " + token);
                return false;
            }
            held[control] = new Vector2(value[0], value[1]);
        }

        foreach (KeyValuePair<InputControl, Vector2> pair in held)
            InputState.Change(pair.Key, pair.Value);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        for (int i = 0; i < frames; i++)
            Host.Frame();
        // A room loaded in the last frame is shown after its own first frame, as Unity does.
        if (GameObject.FindGameObjectWithTag("Player") != player)
            Host.Frame();
        foreach (InputControl control in held.Keys)
            InputState.Change(control, Vector2.zero);
        return true;
    }

    /// <summary>
    /// The scene, the GUI labels of the last frame (the menu's selected row marked "&gt;", the
    /// item held for combining "+"), the player, the live virtual camera and its shake, each enemy
    /// (with its blood splatter while shown) and each item.
    /// </summary>
    public static string Status()
    {
        string text = "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n";
        foreach ((string label, Color color) in Host.labels)
            text += (color.b < 0.5f ? color.r > 0.5f ? "  > " : "  + " : "  | ") + label.Replace("\n", "\n  | ") + "\n";
        GameObject player_object = GameObject.FindGameObjectWithTag("Player");
        PlayerManager player = player_object?.GetComponent<PlayerManager>();
        if (player != null)
            text += string.Format(CultureInfo.InvariantCulture, "player {0} yaw {1:F0} {2} HP {3} infection {4:F0} adrenaline {5:F0} equipped {6} clip {7}\n",
                player.transform.position, player.transform.eulerAngles.y, player.state_machine.current_player_state?.GetType().Name,
                player.current_health, player.infection, player.adrenaline, Inventory.equipped.name, Inventory.equipped.clip);
        CinemachineVirtualCamera live = Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera;
        text += "camera " + live.name + " shake " + live.GetComponent<CinemachineBasicMultiChannelPerlin>()?.m_AmplitudeGain + "\n";
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            ZombieManager zombie = enemy.GetComponent<ZombieManager>();
            BasiliskManager basilisk = enemy.GetComponent<BasiliskManager>();
            object state = zombie != null ? zombie.state_machine.current_state : basilisk?.state_machine.current_basilisk_state;
            int health = zombie != null ? zombie.current_health : basilisk != null ? basilisk.current_health : 0;
            string blood = enemy.GetComponentInChildren<SpriteRenderer>()?.enabled == true ? " blood shown" : "";
            text += "enemy " + enemy.name + " " + enemy.transform.position + " " + state?.GetType().Name + " health " + health + blood + "\n";
        }
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
            text += "item " + item.name + (item.GetComponent<ItemManager>().is_active ? " active" : " taken") + "\n";
        return text;
    }
}
