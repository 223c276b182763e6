/*
 * Each test starts from Play.Load, places the player or an enemy, feeds input through Play.Keys or
 * waits with Play.Until, and then asserts which state an enemy's or the player's state machine is
 * in. Later steps in a test build on the state that the earlier steps left, so their order
 * matters.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The zombies' behaviours and hit reactions and the basilisk, in MainLab.
/// </summary>
public class EnemyPlayTests
{
    [Fact]
    public void AZombieInSightIsHeldByTheWallAndASleeperWakesOnCue()
    {
        Play.Load();
        ZombieManager zombie_a = Play.Zombie("Zombie A");
        ZombieManager zombie_b = Play.Zombie("Zombie B");
        Play.Place(2, 13);
        Play.Keys("6");
        // The same zombie is expected to stay idle from the first spot and to seek from the
        // second, so these two Place and Keys steps are checked in this order.
        Assert.IsType<ZombieIdleState>(zombie_a.state_machine.current_state);
        Play.Place(-4, 13);
        Play.Keys("2");
        Assert.IsType<ZombieSeekState>(zombie_a.state_machine.current_state);

        // Another zombie stepping in first leaves the scripted wake-up to the player.
        zombie_a.transform.position = new Vector3(-6, 0, -2.5f);
        Play.Keys("1");
        Play.Place(-6, -2.5f);
        Play.Keys("12");
        Assert.IsType<ZombieSleepState>(zombie_b.state_machine.current_state);
        Play.Keys("24");
        Assert.IsType<ZombieGetUpState>(zombie_b.state_machine.current_state);
        // Play.Until returns false if the condition never comes true, which fails the test.
        Assert.True(Play.Until(() => zombie_b.state_machine.current_state == zombie_b.seek_state));
    }

    [Fact]
    public void AHitStunsAndACriticalShotKills()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Assert.IsType<ZombieStunState>(zombie.state_machine.current_state);

        // This is set just before the second shot, so that shot is expected to give a death with
        // critical_hit set and the headshot animation.
        Play.Player.crit_countdown = 1;
        Play.Keys("j 14");
        Play.Keys("j space 2");
        Assert.IsType<ZombieDeathState>(zombie.state_machine.current_state);
        Assert.True(zombie.death_state.critical_hit);
        Assert.True(zombie.animator_object.GetCurrentAnimatorStateInfo(0).IsName("headshot standing crumple"));
        Play.Keys("36");
        // After the death the zombie's CharacterController is expected to be switched off.
        Assert.False(zombie.GetComponentInChildren<CharacterController>().enabled);
    }

    [Fact]
    public void TheBasiliskIsAlertedChasesJumpsAndIsKnockedDownByShots()
    {
        Play.Load();
        BasiliskManager basilisk = Play.Basilisk;
        Play.Place(basilisk.transform.position.x, basilisk.transform.position.z - 3);
        Assert.True(Play.Until(() => basilisk.state_machine.current_basilisk_state == basilisk.wait_state));
        Assert.True(Play.Until(() => basilisk.state_machine.current_basilisk_state == basilisk.attack_state));
        Assert.True(Play.Until(() => Play.Player.state_machine.current_player_state == Play.Player.stun_state));
        // The player's health after the basilisk's attack is checked as an exact value.
        Assert.Equal(270, Play.Player.current_health);

        Play.Keys("48");
        // The threshold is lowered just before the shot that is expected to put the basilisk into
        // knockdown.
        basilisk.stun_threshold = 1;
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Assert.IsType<BasiliskKnockdownState>(basilisk.state_machine.current_basilisk_state);
        Assert.True(basilisk.current_health < 300);
    }
}
