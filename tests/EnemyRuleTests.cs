/*
 * Checks how zombies and the basilisk react by loading a room through Play and then driving them.
 * The tests set thresholds, flags and positions straight on the managers' public fields, call
 * Damage, Die or ChangeState directly or play frames with Play.Keys, and assert which state each
 * state machine has reached along with health and counters. Every test starts with Play.Load,
 * which restores the starting inventory, clears the object dictionaries and persistent player
 * values and seeds Random. That seeding is what makes rolled values, such as the new stun
 * threshold, repeat between runs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies' rules: the zombies' alerts, their damage thresholds, knockdowns
/// and deaths, and the basilisk's damage.
/// </summary>
public class EnemyRuleTests
{
    [Fact]
    public void IdleZombiesAlertOnViewConstantAlertGroupAndTheirAlertArea()
    {
        // Play.Load takes a scene and a seed, so the alert outcomes below are tied to Area1 with
        // seed 4.
        Play.Load("Area1", 4);
        ZombieManager map = Play.Zombie("Map Zombie");
        ZombieManager gate = Play.Zombie("Gate Zombie");
        Assert.IsType<ZombieIdleState>(map.state_machine.current_state);
        // A line holding only a number runs that many frames with nothing held; after these eight,
        // Map Zombie is expected to be seeking while Gate Zombie is still idle.
        Play.Keys("8");
        Assert.IsType<ZombieSeekState>(map.state_machine.current_state);
        Assert.IsType<ZombieIdleState>(gate.state_machine.current_state);
        // Moving the player to (4, 10) is what brings Gate Zombie into seek within the next two
        // frames.
        Play.Place(4, 10);
        Play.Keys("2");
        Assert.IsType<ZombieSeekState>(gate.state_machine.current_state);

        // Reloading with seed 3 is a fresh start, and the Cam and Map zombies are expected to be
        // seeking after the single frame Load itself runs.
        Play.Load("Area1", 3);
        Assert.IsType<ZombieSeekState>(Play.Zombie("Cam Zombie").state_machine.current_state);
        Assert.IsType<ZombieSeekState>(Play.Zombie("Map Zombie").state_machine.current_state);
    }

    [Fact]
    public void TheDetachedAlertWakesTheSleeperOnlyWithItsItems()
    {
        Play.Load();
        ZombieManager sleeper = Play.Zombie("Zombie B");
        // The zone is found by object name under the Untagged tag, and its item requirement is set
        // here so the test decides which item it needs.
        DetachedAlertTrigger zone = Play.Tagged("Untagged", "Detached Alert Zone").GetComponent<DetachedAlertTrigger>();
        zone.needs_items = true;
        zone.input_items = new[] { ItemDatabase.item.lighter };
        // Without a lighter in the key items, entering the zone at (-10, 6) must leave the sleeper
        // asleep.
        Play.Place(-10, 6);
        Play.Keys("2");
        Assert.IsType<ZombieSleepState>(sleeper.state_machine.current_state);
        // The player steps out to the origin before the lighter is given, so the next placement
        // enters the zone again.
        Play.Place(0, 0);
        Play.Keys("2");
        // The lighter is written straight into key item slot 3 rather than going through
        // PlaceInKeyItems.
        Inventory.key_items[3] = new Item("lighter");
        Play.Place(-10, 6);
        Play.Keys("2");
        Assert.IsType<ZombieGetUpState>(sleeper.state_machine.current_state);
    }

    [Fact]
    public void AHitWakesLinkedSleepersStunsThenKnocksDownAndTheZombieGetsUp()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        // With a knockdown threshold of 2, the first hit only stuns and the second knocks down.
        zombie.knockdown_threshold = 2;
        zombie.Damage(60, "handgun");
        Assert.IsType<ZombieStunState>(zombie.state_machine.current_state);
        // Zombie B is asleep at load, so its move to get-up shows that the hit on Zombie A woke
        // it.
        Assert.IsType<ZombieGetUpState>(Play.Zombie("Zombie B").state_machine.current_state);
        zombie.Damage(60, "handgun");
        Assert.IsType<ZombieKnockdownState>(zombie.state_machine.current_state);
        // After the knockdown the counter is expected back at 0 and the stun threshold re-rolled
        // into 4 to 7; two 60-point hits take health from 480 to 360.
        Assert.Equal(0, zombie.knockdown_counter);
        Assert.InRange(zombie.stun_threshold, 4f, 7f);
        Assert.Equal(360, zombie.current_health);

        // Until polls for up to 480 idle frames; the zombie must reach get-up while still
        // grounded, and grounded must be cleared by the time it is seeking.
        Assert.True(Play.Until(() => zombie.state_machine.current_state == zombie.get_up_state));
        Assert.True(zombie.grounded);
        Assert.True(Play.Until(() => zombie.state_machine.current_state == zombie.seek_state));
        Assert.False(zombie.grounded);
    }

    [Fact]
    public void ShotsAtTheLegsKneelTheZombieAndATorsoShotThenKnocksItDown()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        // A threshold of 9 keeps the hit count from causing a knockdown, so only the leg-shot
        // rules act here.
        zombie.knockdown_threshold = 9;
        // Holding the stick down aims low (AimDirection gives 1 for a down stick in
        // PlayerRuleTests), which makes this a leg shot; the stick is released right after so the
        // next hit is not one.
        UnityEngine.InputSystem.InputState.Change(UnityEngine.InputSystem.Gamepad.current["leftStick"], new Vector2(0, -1));
        zombie.Damage(100, "handgun");
        UnityEngine.InputSystem.InputState.Change(UnityEngine.InputSystem.Gamepad.current["leftStick"], Vector2.zero);
        // The 100-point leg hit is expected to cost 65, taking health from 480 to 415 and leaving
        // the zombie kneeling.
        Assert.Equal(480 - 65, zombie.current_health);
        Assert.True(zombie.stun_state.kneel_down);

        // On a kneeling zombie, a 40-point hit costs 60 (415 to 355) and knocks it down from the
        // kneel despite the threshold of 9.
        zombie.Damage(40, "handgun");
        Assert.Equal(480 - 65 - 60, zombie.current_health);
        Assert.IsType<ZombieKnockdownState>(zombie.state_machine.current_state);
        Assert.True(zombie.knockdown_state.kneeldown_knockdown);
    }

    [Fact]
    public void ACloseShotgunStunsAndAZombieDownOnTheGroundStaysThereWhenKilled()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        zombie.knockdown_threshold = 9;
        // At (0.5, 6) the player is close to Zombie A, and player slot 1 holds the shotgun.
        Play.Place(0.5f, 6);
        Inventory.equipped = Inventory.player[1];
        zombie.Damage(50, "shotgun");
        Assert.IsType<ZombieStunState>(zombie.state_machine.current_state);
        Assert.True(zombie.stun_state.shotgun_used);

        // The knockdown and grounded flag are forced so the 1000-point hit lands on a zombie
        // already on the ground; it is expected to stay in knockdown rather than move to death.
        zombie.state_machine.ChangeState(zombie.knockdown_state);
        zombie.grounded = true;
        zombie.Damage(1000, "shotgun");
        Assert.IsType<ZombieKnockdownState>(zombie.state_machine.current_state);
        // With grounded cleared, Die moves the zombie to the death state, and cool_knockback is
        // expected to be set after the shotgun hits.
        zombie.grounded = false;
        zombie.Die();
        Assert.IsType<ZombieDeathState>(zombie.state_machine.current_state);
        Assert.True(zombie.death_state.cool_knockback);
    }

    [Fact]
    public void TheBasiliskWakesHalvesHandgunHitsAndIsKnockedDownByShotgunsCountsAndCrits()
    {
        Play.Load();
        BasiliskManager basilisk = Play.Basilisk;
        basilisk.stun_threshold = 5;
        // Forcing idle first makes the handgun hit a wake-up that moves the basilisk to its wait
        // state, leaving 270 health.
        basilisk.state_machine.ChangeState(basilisk.idle_state);
        basilisk.Damage(60, "handgun");
        Assert.IsType<BasiliskWaitState>(basilisk.state_machine.current_basilisk_state);
        Assert.Equal(270, basilisk.current_health);

        // A shotgun hit (270 to 180) is expected to knock the basilisk down at once and reset
        // stun_counter to 0, short of the threshold of 5.
        basilisk.Damage(60, "shotgun");
        Assert.Equal(180, basilisk.current_health);
        Assert.IsType<BasiliskKnockdownState>(basilisk.state_machine.current_basilisk_state);
        Assert.Equal(0, basilisk.stun_counter);
        // Shot from over 20 units away, it slides the same few units as from close by.
        Vector3 knocked_at = basilisk.transform.position;
        // Forty-eight idle frames let the slide finish, and it must cover between 1 and 3 units.
        Play.Keys("48");
        Assert.InRange(Vector3.Distance(knocked_at, basilisk.transform.position), 1, 3);

        // In the attack state with jump_degree 90, a plain handgun hit is also expected to knock
        // down, taking health from 180 to 90.
        basilisk.state_machine.ChangeState(basilisk.attack_state);
        basilisk.attack_state.jump_degree = 90;
        basilisk.Damage(60, "handgun");
        Assert.Equal(90, basilisk.current_health);
        Assert.IsType<BasiliskKnockdownState>(basilisk.state_machine.current_basilisk_state);

        // A player crit_countdown of 0 makes the next handgun hit a critical that drives health
        // below zero, and 48 frames later the basilisk is still in knockdown.
        Play.Player.crit_countdown = 0;
        basilisk.Damage(60, "handgun");
        Assert.True(basilisk.current_health < 0);
        Play.Keys("48");
        Assert.IsType<BasiliskKnockdownState>(basilisk.state_machine.current_basilisk_state);
    }
}
