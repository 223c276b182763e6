/*
 * Plays MainLab through Play.Keys and reads back the labels Host recorded as text and color pairs,
 * along with the inventory arrays and Time.timeScale. The menu's cursor row is the label drawn in
 * yellow, which Selected looks up, and the other asserted labels are all white.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The pause menu and HUD, using, combining and storing items, and picking them up,
/// played from the keyboard in MainLab.
/// </summary>
public class MenuPlayTests
{
    /// <summary>
    /// Finds the first yellow label, which is the menu's cursor row.
    /// </summary>
    private static string Selected()
    {
        return Host.labels.Find(label => label.color.Equals(Color.yellow)).text;
    }

    [Fact]
    public void TheMenuPausesScrollsCyclesAndClosesOverTheHud()
    {
        Play.Load();
        Play.Player.adrenaline = 50;
        Play.Player.infection = 20;
        // Opening the menu stops time (timeScale 0) and draws the HUD with the clip as 9 of 64
        // carried, HP, adrenaline shown as active at 50, and infection.
        Play.Keys("tab");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(("Player Inventory", Color.white), Host.labels);
        Assert.Equal("00 - Handgun:  1", Selected());
        Assert.Contains(("Handgun   9 / 64", Color.white), Host.labels);
        Assert.Contains(("HP: 300", Color.white), Host.labels);
        Assert.Contains(("Adrenaline Active ", Color.white), Host.labels);
        Assert.Contains(("Infection %: 20", Color.white), Host.labels);

        Play.Keys("s");
        Assert.Equal("01 - Shotgun:  1", Selected());
        Play.Keys("e");
        Assert.Contains(("Key Items", Color.white), Host.labels);
        // Escape closes the menu, and the empty line after it plays on before timeScale is checked
        // to be back at 1 and the key items page gone.
        Play.Keys("escape");
        Play.Keys("");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(("Key Items", Color.white), Host.labels);
    }

    [Fact]
    public void PainkillersFromTheMenuHealAQuarter()
    {
        // Slot 1 holds 2 painkillers so that S reaches them; from 100 they heal a quarter of 300,
        // 75, up to 175, and one is left.
        Play.Load();
        Inventory.player[1] = new Item("painkillers", 2);
        Play.Player.current_health = 100;
        Play.Keys("tab");
        Play.Keys("s");
        Play.Keys("enter");
        Assert.Equal(175, Play.Player.current_health);
        Assert.Equal(1, Inventory.player[1].qty);
    }

    [Fact]
    public void GunpowderAAndBCombineIntoShotgunAmmo()
    {
        Play.Load();
        Inventory.player[6] = new Item("gunpowder a");
        Inventory.player[7] = new Item("gunpowder b");
        Play.Keys("tab");
        // Six presses of S reach row 6; C marks it, S moves to row 7 and space combines onto it.
        for (int i = 0; i < 6; i++)
            Play.Keys("s");
        Play.Keys("c");
        Play.Keys("s");
        Play.Keys("space");
        Assert.Equal("empty", Inventory.player[6].name);
        Assert.Equal("shotgun ammo", Inventory.player[7].name);
        Assert.Contains(Inventory.player[7].qty, new[] { 4, 6 });
    }

    [Fact]
    public void UsingTheFishHookBoxGivesAFishHook()
    {
        Play.Load();
        Inventory.key_items[0] = new Item("fish hook box");
        Play.Keys("tab");
        // E opens the key items with slot 0 selected, and space uses the box.
        Play.Keys("e");
        Play.Keys("space");
        Assert.Equal("fish hook", Inventory.key_items[0].name);
    }

    [Fact]
    public void TheChestOpensStorageToWithdrawAndSend()
    {
        Play.Load();
        // Holding D for 36 frames walks to the chest; space opens storage, and the second space
        // moves chest slot 0's knife to player slot 6.
        Play.Keys("d 36");
        Play.Keys("space");
        Assert.Contains(("Storage", Color.white), Host.labels);
        Play.Keys("space");
        Assert.Equal("empty", Inventory.chest[0].name);
        Assert.Equal("knife", Inventory.player[6].name);

        // E switches to the player's side, where space sends the equipped handgun into the freed
        // chest slot 0.
        Play.Keys("e");
        Play.Keys("space");
        Assert.Equal("handgun", Inventory.chest[0].name);
        Assert.Equal("empty", Inventory.equipped.name);

        // With every slot taken, a sent item stays with the player, and what a withdrawn stack
        // leaves over stays in the chest.
        for (int i = 0; i < Inventory.chest.Length; i++)
        {
            if (Inventory.player[i % Inventory.player.Length].name == "empty")
                Inventory.player[i % Inventory.player.Length] = new Item("knife", 1);
            if (Inventory.chest[i].name == "empty")
                Inventory.chest[i] = new Item("knife", 1);
        }
        Play.Keys("space");
        Assert.Equal("knife", Inventory.player[0].name);
        // Q switches back to the chest and two presses of S reach slot 2; player slot 4 at 995
        // takes 4 of that stack's 9 to reach 999, leaving 5.
        Inventory.player[4].qty = 995;
        Play.Keys("q");
        Play.Keys("s");
        Play.Keys("s");
        Play.Keys("space");
        Assert.Equal(999, Inventory.player[4].qty);
        Assert.Equal(5, Inventory.chest[2].qty);
    }

    [Fact]
    public void WalkingToAPickupPromptsAndSpaceTakesIt()
    {
        Play.Load();
        // Holding A for 36 frames reaches the master key, whose prompt is drawn; space picks it
        // up, and eight frames later its object is inactive and it sits in key slot 0.
        Play.Keys("a 36");
        Assert.Contains(("master_key - 1", Color.white), Host.labels);
        Play.Keys("space");
        Play.Keys("8");
        Assert.Equal("master key", Inventory.key_items[0].name);
        Assert.False(Play.Item("Master Key").is_active);

        // Facing 358 toward the painkillers at 27 faces them across north.
        Play.Place(-0.2f, 2, 358);
        Play.Keys("space");
        Play.Keys("8");
        Assert.False(Play.Item("Painkillers").is_active);
    }
}
