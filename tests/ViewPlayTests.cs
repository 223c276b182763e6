/*
 * Tests load MainLab and check the view. They cover the CinemachineBrain's active virtual camera,
 * hidden renderers, post-process material values, mesh vertex colors, billboard facing and which
 * gun renderer shows after equipment changes.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>
/// The cameras and the visual effects, in MainLab.
/// </summary>
public class ViewPlayTests
{
    [Fact]
    public void TheZoneSwitchesToTheFixedCameraWhichTurnsWithinItsLimits()
    {
        Play.Load();
        CinemachineBrain brain = Camera.main.GetComponent<CinemachineBrain>();
        // Walking north into the zone must switch from Follow Cam to Fixed Cam and hide the
        // pillar's renderer.
        Assert.Equal("Follow Cam", brain.ActiveVirtualCamera.name);
        Play.Keys("w 96");
        Assert.Equal("Fixed Cam", brain.ActiveVirtualCamera.name);
        Assert.False(Play.Tagged("Untagged", "Pillar").GetComponent<Renderer>().enabled);
        // Zombie A's alert area leaving the zone does not bring the pillar back.
        Play.Zombie("Zombie A").transform.position = new Vector3(0.5f, 0, 14);
        Play.Keys("1");
        Assert.False(Play.Tagged("Untagged", "Pillar").GetComponent<Renderer>().enabled);
        // The fixed camera's yaw must stay between 180 and 240 degrees.
        Assert.InRange(brain.ActiveVirtualCamera.transform.eulerAngles.y, 180f, 240f);

        Vector3 camera = Camera.main.transform.position;
        Play.Keys("rightStick=1,0 6");
        // Right-stick input has to move the main camera by more than 0.5 units.
        Assert.True(Vector3.Distance(camera, Camera.main.transform.position) > 0.5f);

        Play.Keys("j 12");
        Vector3 tracker = Play.Tagged("CameraTracker").transform.position;
        // After the j input, the camera tracker must sit more than 1 unit ahead of the player on
        // z.
        Assert.True(tracker.z > Play.Player.transform.position.z + 1);
    }

    [Fact]
    public void EffectsShadeTurnAndShowTheEquippedGun()
    {
        Play.Load();
        Play.Keys("12");
        Assert.Equal(0.5f, Camera.main.GetComponent<FilmGrainEffect>().filmGrainMaterial.GetFloat("_GrainIntensity"));
        Assert.Equal(100f, Camera.main.GetComponent<ScanlinePostProcess>().scanlineMaterial.GetFloat("_HorizontalFrequency"));
        Color[] colors = Play.Tagged("Untagged", "Flashlight Floor").GetComponent<MeshFilter>().mesh.colors;
        // The flashlight floor's first vertex must be redder than its third.
        Assert.True(colors[0].r > colors[2].r);
        Transform billboard = Play.Tagged("Untagged", "Billboard").transform;
        // A dot product above 0.99 means the billboard faces within about 8 degrees of the
        // direction to the camera.
        Assert.True(Vector3.Dot(billboard.forward, (Camera.main.transform.position - billboard.position).normalized) > 0.99f);
        Assert.InRange(Play.Tagged("Untagged", "Rotator").transform.eulerAngles.y, 1f, 359f);

        Assert.True(Play.Player.GetComponentInChildren<PlayerHandgunRenderer>().GetComponent<Renderer>().enabled);
        // This menu sequence changes the equipped gun, so the shotgun renderer turns on and the
        // handgun renderer turns off.
        Play.Keys("tab");
        Play.Keys("s");
        Play.Keys("space");
        Assert.True(Play.Player.GetComponentInChildren<PlayerShotgunRenderer>().GetComponent<Renderer>().enabled);
        Assert.False(Play.Player.GetComponentInChildren<PlayerHandgunRenderer>().GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void AnArmlessShotgunHitSwapsTheZombieMaterial()
    {
        Play.Load();
        // Slot 1 is equipped directly so the hit comes from the gun this test names as the
        // shotgun.
        Inventory.equipped = Inventory.player[1];
        Renderer body = Play.Zombie("Zombie A").GetComponentInChildren<ChangeZombieMaterial>().GetComponent<Renderer>();
        Material before = body.material;
        Play.Keys("j 12");
        // Seeding Random just before the shot fixes the random outcome, so the armless material
        // swap happens the same way on every run.
        UnityEngine.Random.InitState(14);
        Play.Keys("j space 2");
        Assert.NotSame(before, body.material);
        Assert.Same(body.GetComponent<ChangeZombieMaterial>().armless_material, body.material);
    }
}
