/*
 * Drives the InventoryManager and InGameMenuManager found on the object tagged Meta. Each test
 * first lets Play.Load restore the starting inventory pages, then writes Inventory slots and
 * Menu.selection directly and calls the manager's methods, asserting slot names and quantities
 * afterward. Combining takes two CombineItems calls, the first with the source selected and the
 * second with the target, so Combine sets the selection before each call. Tests that combine or
 * use items press tab first to open the menu.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The inventory's rules: placing, reloading, combining, using and storing items, and the menu's
/// scrolling, through the InventoryManager and InGameMenuManager of a loaded room.
/// </summary>
public class InventoryRuleTests
{
    /// <summary>
    /// Looked up on every read rather than kept, so no component is held across Play.Load calls.
    /// </summary>
    private static InventoryManager Inventory_manager => Play.Tagged("Meta").GetComponent<InventoryManager>();
    private static InGameMenuManager Menu => Play.Tagged("Meta").GetComponent<InGameMenuManager>();

    /// <summary>
    /// Overwrites every player slot from index from to the end with one of the named item, leaving
    /// no empty slot there.
    /// </summary>
    private static void Fill(int from, string name)
    {
        for (int i = from; i < Inventory.player.Length; i++)
            Inventory.player[i] = new Item(name, 1);
    }

    [Fact]
    public void PlacingTopsUpStacksOverflowsToAnEmptySlotThenTheChestAndIsRefusedWhenFull()
    {
        Play.Load();
        // Slot 4 starts with 64 handgun ammo: adding 990 caps it at 999 and puts the other 55 in
        // empty slot 6, and handgun_ammo sums both for 1054.
        Assert.True(Inventory_manager.PlaceItemInInventory(new Item("handgun ammo", 990)));
        Assert.Equal(999, Inventory.player[4].qty);
        Assert.Equal(55, Inventory.player[6].qty);
        Assert.Equal(999 + 55, Inventory_manager.handgun_ammo);

        // With slots 6 onward full, the shotgun ammo tops slot 3 up to 999 and the 15 left over
        // land in chest slot 4.
        Fill(6, "painkillers");
        Assert.True(Inventory_manager.PlaceItemInInventory(new Item("shotgun ammo", 950)));
        Assert.Equal(999, Inventory.player[3].qty);
        Assert.Equal(("shotgun ammo", 15), (Inventory.chest[4].name, Inventory.chest[4].qty));

        // The medkit is refused: the call returns false and no player slot receives it, even
        // though the ammo above overflowed to the chest.
        Assert.False(Inventory_manager.PlaceItemInInventory(new Item("medkit", 1)));
        Assert.DoesNotContain(Inventory.player, item => item.name == "medkit");
    }

    [Fact]
    public void KeyItemsGoToTheFirstFreeSlotAndAreFound()
    {
        Play.Load();
        // Filling key slot 0 first leaves slot 1 as the slot PlaceInKeyItems is expected to use.
        Inventory.key_items[0] = new Item("lighter");
        Inventory_manager.PlaceInKeyItems("wax figure");
        Assert.Equal("wax figure", Inventory.key_items[1].name);
        Assert.True(Inventory_manager.CheckKeyItemExists("wax figure"));
        Assert.False(Inventory_manager.CheckKeyItemExists("iron tongs"));
    }

    [Fact]
    public void ReloadTakesFromSeveralStacksAndOnlyWhatIsThere()
    {
        Play.Load();
        // A clip of 4 against 1 + 8 carried rounds: filling to 9 takes 5, the single round from
        // slot 4 (which empties) and 4 from slot 7, which keeps 4.
        Inventory.equipped.clip = 4;
        Inventory.player[4] = new Item("handgun ammo", 1);
        Inventory.player[7] = new Item("handgun ammo", 8);
        Inventory_manager.ReloadWeapon();
        Assert.Equal(9, Inventory.equipped.clip);
        Assert.Equal("empty", Inventory.player[4].name);
        Assert.Equal(4, Inventory.player[7].qty);

        // From an empty clip only the 4 rounds still carried load, and GetAmmoCount then finds
        // none left.
        Inventory.equipped.clip = 0;
        Inventory_manager.ReloadWeapon();
        Assert.Equal(4, Inventory.equipped.clip);
        Assert.Equal(0, Inventory_manager.GetAmmoCount("handgun ammo"));
    }

    /// <summary>
    /// The first call marks the source and the second combines onto the target, so the selection
    /// must change between the calls.
    /// </summary>
    private static void Combine(int first, int second)
    {
        Menu.selection = first;
        Inventory_manager.CombineItems();
        Menu.selection = second;
        Inventory_manager.CombineItems();
    }

    [Fact]
    public void CombiningMergesStacksSwapsOthersAndCancelsOnTheSameSlot()
    {
        Play.Load();
        Play.Keys("tab");
        Inventory.player[6] = new Item("handgun ammo", 990);
        // Adding 990 to slot 4's 64 caps slot 4 at 999 and leaves 55 in slot 6.
        Combine(6, 4);
        Assert.Equal(999, Inventory.player[4].qty);
        Assert.Equal(55, Inventory.player[6].qty);
        // Onto the empty slot 7 the whole stack moves, leaving slot 6 empty.
        Combine(6, 7);
        Assert.Equal(55, Inventory.player[7].qty);
        Assert.Equal("empty", Inventory.player[6].name);
        // Choosing the same slot twice cancels: c_selection returns to -1 and the stack stays
        // where it was.
        Combine(7, 7);
        Assert.Equal(-1, Menu.c_selection);
        Assert.Equal(55, Inventory.player[7].qty);
    }

    /// <summary>
    /// Each row gives the two gunpowders, the ammo they make and the two quantities the result may
    /// hold.
    /// </summary>
    [Theory]
    [InlineData("gunpowder a", "gunpowder a", "handgun ammo", 12, 18)]
    [InlineData("gunpowder b", "gunpowder b", "magnum ammo", 5, 6)]
    [InlineData("gunpowder b", "gunpowder a", "shotgun ammo", 4, 6)]
    public void GunpowderRecipes(string source, string target, string result, int low, int high)
    {
        Play.Load();
        Play.Keys("tab");
        Inventory.player[6] = new Item(source);
        Inventory.player[7] = new Item(target);
        Combine(6, 7);
        Assert.Equal(result, Inventory.player[7].name);
        Assert.Contains(Inventory.player[7].qty, new[] { low, high });
    }

    [Fact]
    public void FishHookAndFlossCombineInTheKeyItems()
    {
        Play.Load();
        Play.Keys("tab");
        // E switches the menu to the key items page, where this combination is made.
        Play.Keys("e");
        Inventory.key_items[0] = new Item("dental floss");
        Inventory.key_items[1] = new Item("fish hook");
        Combine(0, 1);
        // The result takes the target slot and the source slot is emptied.
        Assert.Equal("hook and floss", Inventory.key_items[1].name);
        Assert.Equal("empty", Inventory.key_items[0].name);
    }

    [Fact]
    public void UsingItemsHealsEquipsCuresAndBoostsOnlyWhenNeeded()
    {
        Play.Load();
        PlayerManager player = Play.Player;
        Play.Keys("tab");
        Inventory.player[6] = new Item("painkillers", 1);
        Inventory.player[7] = new Item("medkit", 1);
        Inventory.player[8] = new Item("holy candle", 1);
        Inventory.player[9] = new Item("adrenaline", 1);

        // Painkillers at the full 300 health are not used and the stack stays at 1; at 280 they
        // heal up to the 300 cap and the emptied slot reads empty.
        Menu.selection = 6;
        Inventory_manager.InventoryUse();
        Assert.Equal(1, Inventory.player[6].qty);
        player.current_health = 280;
        Inventory_manager.InventoryUse();
        Assert.Equal(300, player.current_health);
        Assert.Equal("empty", Inventory.player[6].name);

        // A medkit from 10 restores health to 300.
        player.current_health = 10;
        Menu.selection = 7;
        Inventory_manager.InventoryUse();
        Assert.Equal(300, player.current_health);

        // The holy candle is kept while infection is 0, and it clears an infection of 40 to 0.
        Menu.selection = 8;
        Inventory_manager.InventoryUse();
        Assert.Equal(1, Inventory.player[8].qty);
        player.infection = 40;
        Inventory_manager.InventoryUse();
        Assert.Equal(0, player.infection);

        player.adrenaline = 0;
        Menu.selection = 9;
        Inventory_manager.InventoryUse();
        Assert.Equal(100, player.adrenaline);

        // Using the equipped handgun in slot 0 leaves an item named empty equipped. Using slot 2
        // equips that exact object and sets the attack cooldown alarm's default time to the
        // handgun fire rate.
        Menu.selection = 0;
        Inventory_manager.InventoryUse();
        Assert.Equal("empty", Inventory.equipped.name);
        Menu.selection = 2;
        Inventory_manager.InventoryUse();
        Assert.Same(Inventory.player[2], Inventory.equipped);
        Assert.Equal(player.data.handgun_fire_rate, player.attack_cooldown_alarm.DefaultTime());
    }

    [Fact]
    public void WithdrawingIntoAFullInventoryKeepsTheItemInTheChest()
    {
        Play.Load();
        Play.Keys("tab");
        // With slots 6 onward full, withdrawing the shotgun from chest slot 3 must leave it in the
        // chest.
        Fill(6, "knife");
        Menu.current_screen = InGameMenuManager.menu_screen.storage;
        Menu.selection = 3;
        Inventory_manager.WithdrawFromStorage();
        Assert.Equal("shotgun", Inventory.chest[3].name);

        // Sending works with a full inventory: the handgun from slot 0 goes to chest slot 4 and is
        // no longer equipped.
        Menu.selection = 0;
        Inventory_manager.SendToStorage();
        Assert.Equal("handgun", Inventory.chest[4].name);
        Assert.Equal("empty", Inventory.equipped.name);
    }

    [Fact]
    public void TheMenuCursorWrapsAndPagesWithinThePage()
    {
        Play.Load();
        Play.Keys("tab");
        // W from row 0 wraps to the last row, 21, on the second page.
        Play.Keys("w");
        Assert.Equal(21, Menu.selection);
        // The second page draws its seven rows, then the controls in white.
        Assert.Equal(Color.white, Host.labels.Find(label => label.text.StartsWith("Controls")).color);
        // S from the last row wraps back to 0.
        Play.Keys("s");
        Assert.Equal(0, Menu.selection);
        // D moves 15 forward, stopping at 21 (0 to 15, then 15 to 21) and wrapping to 0 past it. A
        // moves 15 back, so 0 wraps to 21 and 21 minus 15 is 6.
        Play.Keys("d");
        Assert.Equal(15, Menu.selection);
        Play.Keys("d");
        Assert.Equal(21, Menu.selection);
        Play.Keys("d");
        Assert.Equal(0, Menu.selection);
        Play.Keys("a");
        Assert.Equal(21, Menu.selection);
        Play.Keys("a");
        Assert.Equal(6, Menu.selection);

        // Holding S for 12 frames must move the cursor on from 6.
        Play.Keys("s 12");
        Assert.True(Menu.selection > 6);
    }
}
