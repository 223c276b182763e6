/*
 * Mixes two kinds of check. Some load MainLab and drive the player through Play.Keys or its Damage
 * method. Others call plain logic such as AlarmStruct, SharedPlayerFunc and Quest directly, with
 * no room loaded or borrowing only the player's transform and controller. The left stick is
 * written straight into the gamepad state with InputState.Change, so AimDirection can be read
 * without playing frames.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's rules: damage, aim, shooting range and walls, the timers, the
/// shared movement functions, quests and the load error path.
/// </summary>
public class PlayerRuleTests
{
    [Fact]
    public void DamageIsHalvedByAdrenalineTripledByFullInfectionAndKillsAtZero()
    {
        Play.Load();
        PlayerManager player = Play.Player;
        player.adrenaline = 50;
        // With adrenaline at 50, the 15-point hit costs 7 (300 to 293), infection rises from 0 to
        // 12, and the type none leaves the player idle.
        player.Damage(15, 12, "none");
        Assert.Equal(293, player.current_health);
        Assert.Equal(12, player.infection);
        Assert.IsType<PlayerIdleState>(player.state_machine.current_player_state);

        player.adrenaline = 0;
        player.infection = 100;
        // Full infection triples damage, so 10 costs 30 (293 to 263); infection stays at 100, and
        // the stun type brings stun and i-frames.
        player.Damage(10, 5, "stun");
        Assert.Equal(263, player.current_health);
        Assert.Equal(100, player.infection);
        Assert.IsType<PlayerStunState>(player.state_machine.current_player_state);
        Assert.True(player.i_frames);

        // Tripled, 100 points exceed the 263 left, and the player dies even with i-frames set.
        player.Damage(100, 0, "stun");
        Assert.IsType<PlayerDeathState>(player.state_machine.current_player_state);
    }

    [Fact]
    public void AimDirectionFollowsTheStickUnlessAGroundedTargetIsLocked()
    {
        Play.Load();
        PlayerManager player = Play.Player;
        Play.Keys("leftStick=0,0.2 1");
        // One frame with the stick at 0.2 up gives aim direction 0.5, the middle value; 0.8 up
        // gives 0, and 0.8 down gives 1.
        Assert.Equal(0.5f, player.AimDirection());
        InputState(new Vector2(0, 0.8f));
        Assert.Equal(0f, player.AimDirection());
        InputState(new Vector2(0, -0.8f));
        Assert.Equal(1f, player.AimDirection());
        InputState(Vector2.zero);

        // With the sleeping Zombie B as target, aim direction is 1 while the stick is at rest.
        player.current_target = Play.Zombie("Zombie B").gameObject;
        Assert.Equal(1f, player.AimDirection());
    }

    /// <summary>
    /// Writes the stick value straight into the current gamepad state, which AimDirection picks up
    /// on its next call.
    /// </summary>
    private static void InputState(Vector2 stick)
    {
        UnityEngine.InputSystem.InputState.Change(UnityEngine.InputSystem.Gamepad.current["leftStick"], stick);
    }

    [Fact]
    public void ShotsStopAtWallsAndAimingUpOnlyReachesNearTargets()
    {
        Play.Load();
        ZombieManager zombie = Play.Zombie("Zombie A");
        // From (2, 14) facing 180, the shot spends a round (9 to 8) but Zombie A keeps its full
        // 480.
        Play.Place(2, 14, 180);
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Assert.Equal(480, zombie.current_health);
        Assert.Equal(8, Inventory.equipped.clip);

        Play.Load();
        zombie = Play.Zombie("Zombie A");
        // Aiming up from the start misses Zombie A, while the same up-aimed shot from (0, 6) hurts
        // it.
        Play.Keys("j w 12");
        Play.Keys("j w space 2");
        Assert.Equal(480, zombie.current_health);
        Play.Place(0, 6);
        Play.Keys("j w 16");
        Play.Keys("j w space 2");
        Assert.True(zombie.current_health < 480);
    }

    [Fact]
    public void HandgunHitsCountDownToAnArmedCritical()
    {
        Play.Load();
        PlayerManager player = Play.Player;
        // Starting at 2 with random crits off, the first hit only counts down to 1. The second hit
        // sets can_random_crit again and leaves a countdown inside the data's range.
        player.crit_countdown = 2;
        player.can_random_crit = false;
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Assert.Equal(1, player.crit_countdown);
        Assert.False(player.can_random_crit);
        // The first hit left Zombie A kneeling; clearing the flag has it standing for the second
        // shot.
        Play.Zombie("Zombie A").stun_state.kneel_down = false;
        Play.Keys("j 14");
        Play.Keys("j space 2");
        Assert.True(player.can_random_crit);
        Assert.InRange(player.crit_countdown, player.data.crit_shot_lower_range, player.data.crit_shot_upper_range);
    }

    [Fact]
    public void AnEmptyClipBuffersNoShot()
    {
        Play.Load();
        // With an empty clip the fire press is not buffered: the player stays in the aim loop and
        // the clip stays at 0.
        Inventory.equipped.clip = 0;
        Play.Keys("j 12");
        Play.Keys("j space 2");
        Assert.IsType<PlayerAimLoopState>(Play.Player.state_machine.current_player_state);
        Assert.Equal(0, Inventory.equipped.clip);
    }

    [Fact]
    public void AlarmRunsDownOnlyWhileSetAndFinishesWhenRunOutOrCancelled()
    {
        // A one-second alarm starts out running and full (above 99 percent); once set to 0.2
        // seconds it is below 25 percent.
        AlarmStruct alarm = new AlarmStruct(1f);
        Assert.True(alarm.InProcess());
        Assert.False(alarm.IsFinished());
        Assert.True(alarm.CheckAbovePercentage(99));
        alarm.SetInSeconds(0.2f);
        Assert.True(alarm.CheckBelowPercentage(25));
        // After UpdateAndReset(2) the alarm is finished with no time left, and Reset then restores
        // 2 seconds.
        alarm.UpdateAndReset(2f);
        Assert.True(alarm.IsFinished());
        Assert.False(alarm.ContainsTime());
        alarm.Reset();
        Assert.Equal(2f, alarm.GetTimeInSeconds());
        // This test never calls Play.Load, where timeScale is reset, so it sets 1 itself before
        // Run; 0.01 seconds then runs past zero in a single call.
        Time.timeScale = 1f;
        alarm.SetInSeconds(0.01f);
        alarm.Run();
        Assert.True(alarm.GetTimeInSeconds() < 0);
        Assert.True(alarm.IsFinished());
        alarm.Reset();
        // Cancel finishes a freshly reset alarm at once.
        alarm.Cancel();
        Assert.True(alarm.IsFinished());
    }

    [Fact]
    public void SharedMovementAccelsBrakesAndTurnsRelativeToTheCamera()
    {
        Play.Load();
        PlayerManager player = Play.Player;
        // The vector (0.6, 0.8) has magnitude 1.
        Assert.Equal(1f, SharedPlayerFunc.CalculateMagnitude(new Vector2(0.6f, 0.8f)), 5);

        // From these arguments MovePlayer returns speed 1 and moves the player forward in z; the
        // second call returns 0.
        float speed = SharedPlayerFunc.MovePlayer(player.transform, player.character_controller, 1, 0, 2, 24, 10);
        Assert.Equal(1f, speed, 5);
        Assert.True(player.transform.position.z > 0);
        Assert.Equal(0f, SharedPlayerFunc.MovePlayer(player.transform, player.character_controller, 0, 0.5f, 2, 24, 10));

        // With the camera at yaw 300, a stick pushed right gives 300 + 90 = 390, wrapped to 30.
        // With lock_rotation on, a nearly sideways stick keeps 30, while straight up still turns
        // to 300.
        Camera.main.transform.rotation = Quaternion.Euler(0, 300, 0);
        player.lock_rotation = false;
        Assert.Equal(30f, SharedPlayerFunc.UpdatePlayerControllerAngle(player, 0, new Vector2(1, 0), Camera.main.transform), 3);
        player.lock_rotation = true;
        Assert.Equal(30f, SharedPlayerFunc.UpdatePlayerControllerAngle(player, 30, new Vector2(1, 0.05f), Camera.main.transform), 3);
        Assert.Equal(300f, SharedPlayerFunc.UpdatePlayerControllerAngle(player, 30, new Vector2(0, 1), Camera.main.transform), 3);

        // With no target, TargetLock returns the 45 it was given.
        Assert.Equal(45f, SharedPlayerFunc.TargetLock(player.transform, null, Quaternion.identity, 45f, 6f));
    }

    [Fact]
    public void AQuestIsCompleteOnlyWithAllItsSubquestsDone()
    {
        Quest quest = new Quest(QuestManager.QuestName.second_quest);
        // A quest without subquests is not complete, and updating the unknown name c adds nothing.
        // Once a is done alongside b, the quest is complete, and second_quest has none as its next
        // quest.
        Assert.False(quest.QuestComplete());
        quest.AddSubquest("a");
        quest.AddSubquest("b", true);
        quest.UpdateSubQuest("c", true);
        Assert.False(quest.SubquestExists("c"));
        Assert.False(quest.QuestComplete());
        quest.UpdateSubQuest("a", true);
        Assert.True(quest.SubquestComplete("a"));
        Assert.True(quest.QuestComplete());
        Assert.Equal(QuestManager.QuestName.none, quest.next_quest);
    }

    [Fact]
    public void SavingWhereNoFolderIsAndLoadingWithNoFileAreLoggedAndLeaveTheRoom()
    {
        Play.Load();
        string folder = Application.persistentDataPath;
        // Deleting the save ensures the later load finds no file, and Console output is captured
        // so the logged messages can be checked.
        File.Delete(folder + "/savegame.json");
        PlayerManager player = Play.Player;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        // With the data path pointed at a folder that does not exist, saving with U fails; with
        // the path restored but no file, loading with O fails.
        Application.persistentDataPath = folder + "/missing";
        Play.Keys("tab");
        Play.Keys("u");
        Application.persistentDataPath = folder;
        Play.Keys("tab");
        Play.Keys("o");
        // Console output is restored before the asserts run.
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Could not save file.", log.ToString());
        Assert.Contains("Could not read file!", log.ToString());
        // The player object is unchanged, which shows that neither failure left the room.
        Assert.Same(player, Play.Player);
    }
}
