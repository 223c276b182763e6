/*
 * Plays MainLab through Play.Keys and checks the player's state machine, speeds, target lock, ammo
 * and HUD, camera shake, bites and head aim. Components such as the head's aim constraint, the
 * blood splatter sprite and the Cinemachine noise are read directly. Each input line names the
 * controls held, a stick as name=x,y, and ends with a frame count.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Animations.Rigging;
using Xunit;

/// <summary>
/// The player moving, aiming, shooting, reloading, getting hurt and looking
/// at zombies, played from the keyboard in MainLab.
/// </summary>
public class PlayerPlayTests
{
    [Fact]
    public void WalksRunsAndTurnsWithTheCamera()
    {
        Play.Load();
        // Twenty-four frames of W reach the move state at walk speed, and adding left shift raises
        // the move speed to run speed.
        Play.Keys("w 24");
        Assert.IsType<PlayerMoveState>(Play.Player.state_machine.current_player_state);
        Assert.Equal(Play.Player.data.walk_speed, Play.Player.move_speed);
        Play.Keys("leftShift w 12");
        Assert.Equal(Play.Player.data.run_speed, Play.Player.move_speed);

        // Twelve frames of right stick to the right turn the camera, and walking forward afterward
        // points the player at a yaw between 85 and 100 degrees.
        Play.Keys("rightStick=1,0 12");
        Play.Keys("w 24");
        Assert.InRange(Play.Player.transform.eulerAngles.y, 85f, 100f);
        // Six frames with nothing held let the player settle back to idle.
        Play.Keys("6");
        Assert.IsType<PlayerIdleState>(Play.Player.state_machine.current_player_state);
    }

    [Fact]
    public void AimLocksTheNearestZombieInSightAndAimingDownChangesToTheSleeper()
    {
        Play.Load();
        // From (-3, 5), six frames of aim lock Zombie A as the nearest in sight and leave the
        // player in aim start.
        Play.Place(-3, 5);
        Play.Keys("j 6");
        Assert.Equal("Zombie A", Play.Player.current_target.name);
        Assert.IsType<PlayerAimStartState>(Play.Player.state_machine.current_player_state);

        // Aim, pressed again on the same line as k, locks the nearest first, then k moves on.
        Play.Keys("j k 1");
        Assert.Equal("Basilisk", Play.Player.current_target.name);

        // Holding S while cycling aims down, which picks the sleeping Zombie B and pushes
        // aim_direction above 0.5.
        Play.Keys("j s k 1");
        Assert.Equal("Zombie B", Play.Player.current_target.name);
        Assert.True(Play.Player.animator_object.GetFloat("aim_direction") > 0.5f);

        // A frame with aim released drops the target.
        Play.Keys("1");
        Assert.Null(Play.Player.current_target);
    }

    [Fact]
    public void AShotSpendsARoundHurtsTheZombieSplattersAndShakesTheCamera()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        CinemachineBasicMultiChannelPerlin noise = Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera.GetComponent<CinemachineBasicMultiChannelPerlin>();
        // Zombie A stands on a step, and the splatter shows on its body.
        zombie.transform.position = new Vector3(0.5f, 2, 8);
        // After twelve frames of aim the splatter sprite is still hidden.
        Play.Keys("j 12");
        Assert.False(zombie.GetComponentInChildren<SpriteRenderer>().enabled);
        // Two frames of firing spend one round (9 to 8), take 60 of Zombie A's 480, show the
        // splatter and set the camera noise to 0.1. Twelve more aiming frames bring the noise back
        // to 0.
        Play.Keys("j space 2");
        Assert.InRange(zombie.GetComponentInChildren<BloodSplatterManager>().transform.position.y, 2f, 4f);
        Assert.Equal(8, Inventory.equipped.clip);
        Assert.Equal(420, zombie.current_health);
        Assert.True(zombie.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.Equal(0.1f, noise.m_AmplitudeGain);
        Play.Keys("j 12");
        Assert.Equal(0f, noise.m_AmplitudeGain);
    }

    [Fact]
    public void ReloadWhileAimingFillsTheClipFromTheAmmoCarried()
    {
        Play.Load();
        Inventory.equipped.clip = 3;
        Play.Keys("j 12");
        // Reloading from 3 to the full 9 takes 6 from slot 4's 64, leaving 58, which the HUD
        // shows.
        Play.Keys("j r 1");
        Assert.IsType<PlayerReloadState>(Play.Player.state_machine.current_player_state);
        Assert.Equal(9, Inventory.equipped.clip);
        Assert.Equal(58, Inventory.player[4].qty);
        Assert.Contains(("Handgun   9 / 58", Color.white), Host.labels);
    }

    [Fact]
    public void WalkingIntoAZombieBumpsAndItsLungeBitesAndInfects()
    {
        Play.Load();
        // 140 frames of W walk the player into Zombie A, a bump that adds 3 infection.
        Play.Keys("w 140");
        Assert.IsType<PlayerBumpState>(Play.Player.state_machine.current_player_state);
        Assert.Equal(3f, Play.Player.infection);

        // At (0, 5.5) the zombie's lunge lands: the zombie is in grab and the player is bitten,
        // with i-frames and infection of at least 18. Sixty frames later the player is back to
        // idle.
        Play.Place(0, 5.5f);
        Assert.True(Play.Until(() => Play.Player.state_machine.current_player_state == Play.Player.bitten_state));
        Assert.IsType<ZombieGrabState>(Play.Zombie("Zombie A").state_machine.current_state);
        Assert.True(Play.Player.i_frames);
        Assert.True(Play.Player.infection >= 18f);
        Play.Keys("60");
        Assert.IsType<PlayerIdleState>(Play.Player.state_machine.current_player_state);
    }

    [Fact]
    public void TheHeadTurnsTowardANearZombie()
    {
        Play.Load();
        MultiAimConstraint head = Play.Player.GetComponentInChildren<MultiAimConstraint>();
        Play.Keys("w 24");
        // After the opening walk the head weight is still 0; near Zombie A at (0, 6.5), twelve
        // frames raise it above 0.8.
        Assert.Equal(0f, head.weight, 3);
        Play.Place(0, 6.5f);
        Play.Keys("12");
        Assert.True(head.weight > 0.8f);
    }
}
