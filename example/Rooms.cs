/*
 * Builds the two rooms as Host scenes: Register loads the animator controllers and hands Host one
 * builder method per scene name, and loading a scene runs its builder. Each builder starts with
 * Common, which creates the player, cameras, managers and the door to the other room and returns
 * the player. The builder then adds its own enemies, items and props. The helpers Make, Zone,
 * Sphere, Capsule and Wall give every object its tag, layer and trigger shape. Two static fields
 * carry state between calls: controllers is read by every Animate call, and follow_cam is set by
 * Common and read afterwards by MainLab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Animations.Rigging;

/// <summary>
/// Unity's part: the two rooms, built in code the way a loaded scene hands its objects over. Art is
/// blank: empty materials, meshes and audio clips; the animators get the game's controllers.
/// </summary>
public static class Rooms
{
    /// <summary>
    /// Filled once by Register and indexed by controller name in Animate; it is null until Register
    /// runs, so no room can be built before that.
    /// </summary>
    private static Dictionary<string, RuntimeAnimatorController> controllers;
    /// <summary>
    /// Overwritten by each Common call with that room's Follow Cam, so MainLab must read it after
    /// Common has run.
    /// </summary>
    private static CinemachineVirtualCamera follow_cam;

    /// <summary>
    /// Must run before Host.LoadScene, since every builder reaches Animate and needs controllers.
    /// </summary>
    public static void Register()
    {
        // Read from the program's own directory rather than the working directory, so the file is
        // found wherever the program is started from.
        controllers = RuntimeAnimatorController.Load(Path.Combine(AppContext.BaseDirectory, "AnimatorControllers.json"));
        // These names are the ones Host.LoadScene is given, as Program does with "MainLab".
        Host.RegisterScene("MainLab", MainLab);
        Host.RegisterScene("Area1", Area1);
    }

    /// <summary>
    /// The first room. South: the door to Area1 (needs the master key). West along z = 0: the
    /// pickups. East along z = 0: the chest and the ladder. North: painkillers, a camera zone and
    /// zombie A facing north, with a wall beyond it; zombie B asleep to the north-west; the
    /// basilisk's patrol far to the north-west.
    /// </summary>
    private static void MainLab()
    {
        // Called first so follow_cam holds this room's camera before the camera zone below uses
        // it. The player it returns is given to the ladder and the flashlight floor. The door
        // leads to first_hallway and needs the master key.
        GameObject player = Common(SceneDataBase.game_scene.first_hallway, true);

        // Both zombies use none as their secondary behaviour because the basilisk here is also
        // tagged Enemy. Make sets no rotation, so each zombie faces +z.
        ZombieManager zombie_a = Zombie("Zombie A", 0, new Vector3(0.5f, 0, 8), ZombieManager.behavior.in_sight, ZombieManager.behavior.none);
        ZombieManager zombie_b = Zombie("Zombie B", 1, new Vector3(-6, 0, 6), ZombieManager.behavior.in_sight, ZombieManager.behavior.none);
        // Zombie B starts asleep; A's linked_enemies, the wakeup zone and the alert zone all point
        // at it.
        zombie_b.is_asleep = true;
        zombie_a.linked_enemies = new[] { zombie_b.gameObject };
        // The box's centre is at half its height, so the wall spans x 0..4, y 0..2 and z
        // 10.75..11.25, just beyond zombie A at z = 8.
        Wall(new Vector3(2, 0, 11), new Vector3(4, 2, 0.5f));

        // The trigger stands at (-6, 0, -2.5), south of zombie B at (-6, 0, 6), with a one-second
        // wakeup timer.
        ZombieScriptedWakeup wakeup = Zone<ZombieScriptedWakeup>("Scripted Wakeup Zone", new Vector3(-6, 0, -2.5f), new Vector3(1.5f, 2, 1.5f));
        wakeup.zombie = zombie_b;
        wakeup.wakeup_timer = 1f;
        DetachedAlertTrigger alert = Zone<DetachedAlertTrigger>("Detached Alert Zone", new Vector3(-10, 0, 6), new Vector3(1.5f, 2, 1.5f));
        alert.wake_up_zombie = true;
        alert.zombies.Add(zombie_b);
        Make("Intro", Vector3.zero).AddComponent<ZombieWakeUpIntro>();

        // Tagged Enemy, so Status lists it next to the zombies and reads its state from
        // BasiliskManager.
        GameObject basilisk = Make("Basilisk", new Vector3(-8, 0, 20), null, "Enemy", "EnemyLayer");
        basilisk.AddComponent<BasiliskManager>();
        basilisk.AddComponent<NavMeshAgent>();
        Capsule<CapsuleCollider>(basilisk, 0.5f);
        // The Animator and BasiliskAnimationTriggerEvent share one child object, because animation
        // events are only sent to scripts on the Animator's own object.
        GameObject model = Make("BasiliskModel", Vector3.zero, basilisk.transform);
        Animate(model, "Basilisk");
        model.AddComponent<BasiliskAnimationTriggerEvent>();
        Sphere<AlertAreaTrigger>(basilisk, "AlertArea", Vector3.up, 3f);
        // Centred 0.8 ahead and 0.5 up on the local z axis, so the attack area sits in front of
        // the basilisk.
        Sphere<BasiliskAttackAOETrigger>(basilisk, "AttackAOE", new Vector3(0, 0.5f, 0.8f), 1.2f);
        // The three points form a triangle around the basilisk's start at (-8, 0, 20): two on its
        // row at x = -12 and x = -4, and one 6 units further north.
        PatrolPointManager patrol = Make("PatrolPoints", Vector3.zero, null, "PatrolPoints").AddComponent<PatrolPointManager>();
        patrol.patrol_points.Add(Make("Patrol Point 1", new Vector3(-12, 0, 20)));
        patrol.patrol_points.Add(Make("Patrol Point 2", new Vector3(-4, 0, 20)));
        patrol.patrol_points.Add(Make("Patrol Point 3", new Vector3(-8, 0, 26)));

        // A stack of two, 3 units north of the player's start and just off the walking line.
        Item("Painkillers", ItemDatabase.item.painkillers, 2, new Vector3(0.3f, 0, 3));
        // The pickups run west along z = 0.3, 3 units apart, from x = -3 to x = -15.
        Item("Master Key", ItemDatabase.item.master_key, 1, new Vector3(-3, 0, 0.3f));
        Item("Gunpowder A", ItemDatabase.item.gunpowder_a, 1, new Vector3(-6, 0, 0.3f));
        Item("Gunpowder B", ItemDatabase.item.gunpowder_b, 1, new Vector3(-9, 0, 0.3f));
        Item("Fish Hook Box", ItemDatabase.item.fish_hook_box, 1, new Vector3(-12, 0, 0.3f));
        Item("Dental Floss", ItemDatabase.item.dental_floss, 1, new Vector3(-15, 0, 0.3f));

        // With no child name, the trigger sphere goes on the chest object itself, centred 0.5 up
        // with radius 1.
        Sphere<ChestManager>(Make("Chest", new Vector3(3, 0, -0.3f)), null, new Vector3(0, 0.5f, 0), 1f);
        GameObject ladder = Make("Ladder", new Vector3(7, 0, -0.3f));
        // The ladder both takes and gives items: using it needs hook_and_floss and hands out
        // control_room_key. LadderTransport moves the player to the Ladder Top object at (10, 0,
        // -6).
        POIManager poi = Sphere<POIManager>(ladder, null, new Vector3(0, 0.5f, 0), 1f);
        poi.needs_items = true;
        poi.gives_items = true;
        poi.input_items = new[] { ItemDatabase.item.hook_and_floss };
        poi.output_item = ItemDatabase.item.control_room_key;
        LadderTransport transport = ladder.AddComponent<LadderTransport>();
        transport.player = player;
        transport.corresponding_ladder = Make("Ladder Top", new Vector3(10, 0, -6));

        // Fixed camera placed high and north-east; its constraints limit yaw to 180..240 degrees
        // and pitch to 0..45.
        GameObject fixed_cam = Make("Fixed Cam", new Vector3(4, 3, 12));
        CinemachineVirtualCamera fixed_virtual_cam = fixed_cam.AddComponent<CinemachineVirtualCamera>();
        FixedCameraConstraints constraints = fixed_cam.AddComponent<FixedCameraConstraints>();
        constraints.min_y_rotation = 180;
        constraints.max_y_rotation = 240;
        constraints.min_x_rotation = 0;
        constraints.max_x_rotation = 45;
        GameObject pillar = Make("Pillar", new Vector3(-1, 0, 5));
        pillar.AddComponent<MeshRenderer>();
        // The box spans x -1..1 and z 4.5..5.5, across the path north to zombie A. Entering it
        // switches to the fixed camera and hides the pillar, and leaving shows the pillar again.
        CamSwitcher switcher = Zone<CamSwitcher>("Camera Zone", new Vector3(0, 0, 5), new Vector3(2, 2, 1));
        switcher.fixed_cam = fixed_virtual_cam;
        switcher.smooth_cam_transitions = follow_cam;
        switcher.disable_mesh_on_enter = pillar;
        switcher.enable_mesh_on_leave = pillar;

        // The four vertices are local to the object at z = 2, so the quad covers x -2..2 and z
        // 0..4 in the world, around the player's start.
        GameObject floor = Make("Flashlight Floor", new Vector3(0, 0, 2));
        floor.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(-2, 0, -2), new Vector3(2, 0, -2), new Vector3(-2, 0, 2), new Vector3(2, 0, 2) };
        floor.AddComponent<MeshRenderer>();
        FlashlightEffect flashlight = floor.AddComponent<FlashlightEffect>();
        flashlight.player = player.transform;
        flashlight.dark_color = new Color(0.1f, 0.1f, 0.1f);
        GameObject billboard = Make("Billboard", new Vector3(-1, 1.5f, 3));
        billboard.AddComponent<SpriteRenderer>();
        billboard.AddComponent<GraphicsManager>();
        GameObject rotator = Make("Rotator", new Vector3(1, 1, -1));
        rotator.AddComponent<MeshRenderer>();
        rotator.AddComponent<MeshRotator>();
    }

    /// <summary>
    /// Phone hallway: the door back to MainLab, three zombies facing south (in view and constant
    /// alert, both in the alert group, and stationary) and three pickups.
    /// </summary>
    private static void Area1()
    {
        // Its door leads back to main_lab without a key. The returned player is not needed here.
        Common(SceneDataBase.game_scene.main_lab, false);
        PhoneHallwayRNGManager hallway = Make("Phone Hallway", Vector3.zero).AddComponent<PhoneHallwayRNGManager>();
        // The first two zombies keep group_alert as their secondary behaviour, which is allowed
        // because this room has no basilisk. The gate zombie uses none.
        hallway.map_zombie = Zombie("Map Zombie", 0, new Vector3(-4, 0, 12), ZombieManager.behavior.in_view_alert);
        hallway.cam_zombie = Zombie("Cam Zombie", 1, new Vector3(0, 0, 16), ZombieManager.behavior.constant_alert);
        hallway.gate_zombie = Zombie("Gate Zombie", 2, new Vector3(4, 0, 12), ZombieManager.behavior.stationary, ZombieManager.behavior.none);
        // The chained assignment turns all three zombies to yaw 180, so they face south toward the
        // player's start.
        hallway.map_zombie.transform.rotation = hallway.cam_zombie.transform.rotation = hallway.gate_zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The hallway manager holds these ItemManagers; the ammo is a stack of 10, 2 units ahead
        // of the player.
        hallway.entry_item = Item("Handgun Ammo", ItemDatabase.item.handgun_ammo, 10, new Vector3(0.3f, 0, 2));
        hallway.phone_item = Item("Phone Painkillers", ItemDatabase.item.painkillers, 1, new Vector3(-3, 0, 0.3f));
        hallway.gate_item = Item("Gate Gunpowder", ItemDatabase.item.gunpowder_b, 1, new Vector3(3, 0, 0.3f));
    }

    /// <summary>
    /// What both rooms hold: the player at the origin facing north, the cameras, the Meta, audio,
    /// scene-position and frame-rate objects, and the door at (0, 0, -3) to the other room.
    /// </summary>
    private static GameObject Common(SceneDataBase.game_scene door_to, bool needs_key)
    {
        // Program and Status find the player through the Player tag.
        GameObject player = Make("Player", Vector3.zero, null, "Player");
        PlayerManager player_manager = player.AddComponent<PlayerManager>();
        player_manager.data = ScriptableObject.CreateInstance<PlayerDataSOBase>();
        // The CharacterController has radius 0.3 and its centre one unit up.
        Capsule<CharacterController>(player, 0.3f);
        player.AddComponent<AudioSource>();
        GameObject mesh = Make("Mesh", Vector3.zero, player.transform);
        Animate(mesh, "Player");
        mesh.AddComponent<MeshAnimationTriggerEvent>();
        // The handgun and shotgun objects share one local offset at hand height.
        GameObject handgun = Make("Handgun", new Vector3(0.3f, 1.2f, 0.3f), player.transform);
        handgun.AddComponent<MeshRenderer>();
        handgun.AddComponent<PlayerHandgunRenderer>();
        GameObject shotgun = Make("Shotgun", new Vector3(0.3f, 1.2f, 0.3f), player.transform);
        shotgun.AddComponent<MeshRenderer>();
        shotgun.AddComponent<PlayerShotgunRenderer>();
        Make("CameraTrack", new Vector3(0, 1.5f, 0), player.transform);
        Make("Torso", new Vector3(0, 1.2f, 0), player.transform, "Torso");
        GameObject head = Make("Head Look", new Vector3(0, 1.6f, 0), player.transform);
        head.AddComponent<MultiAimConstraint>();
        // The head-look target sits one unit ahead of the head, so the head starts looking
        // straight north.
        head.AddComponent<PlayerHeadLook>().head_look = Make("Head Look Target", new Vector3(0, 1.6f, 1), player.transform);

        // The MainCamera tag is what Camera.main resolves, and Status reads the live virtual
        // camera through this object's CinemachineBrain.
        GameObject main_camera = Make("Main Camera", new Vector3(0, 1.2f, -3), null, "MainCamera");
        main_camera.AddComponent<Camera>();
        main_camera.AddComponent<CinemachineBrain>();
        main_camera.AddComponent<CinemachineShake>();
        main_camera.AddComponent<MyCameraController>();
        Art(main_camera.AddComponent<FilmGrainEffect>());
        Art(main_camera.AddComponent<ScanlinePostProcess>());
        // Status prints this object's Perlin amplitude gain as the camera shake.
        GameObject follow = Make("Follow Cam", new Vector3(0, 1.2f, -3));
        follow_cam = follow.AddComponent<CinemachineVirtualCamera>();
        follow.AddComponent<CinemachineBasicMultiChannelPerlin>();
        Make("CameraTracker", new Vector3(0, 1.5f, 0), null, "CameraTracker");

        GameObject meta = Make("Meta", Vector3.zero, null, "Meta");
        meta.AddComponent<InventoryManager>();
        meta.AddComponent<InGameMenuManager>();
        meta.AddComponent<GUIManager>();
        meta.AddComponent<FileManager>();
        meta.AddComponent<ObjectPersistenceManager>();
        meta.AddComponent<QuestManager>();
        GameObject audio = Make("AudioManager", Vector3.zero, null, "AudioManager");
        Art(audio.AddComponent<PlayerAudioBank>());
        Art(audio.AddComponent<EnemyAudioBank>());
        Make("FPSManager", Vector3.zero).AddComponent<FPSManager>();

        // The door's name comes from scene_dictionary. The box spans x -1..1 and z -4..-2, just
        // behind the player.
        DoorManager door = Zone<DoorManager>("Door to " + SceneDataBase.scene_dictionary[door_to], new Vector3(0, 0, -3), new Vector3(2, 2, 2));
        door.room_scene = door_to;
        door.needs_key_item = needs_key;
        // A room whose door needs no key gets an empty array here, not null.
        door.key_item = needs_key ? new[] { ItemDatabase.item.master_key } : new ItemDatabase.item[0];
        // The door is registered with the scene-position manager through door_list.
        Make("PSPManager", Vector3.zero, null, "PSPManager").AddComponent<PlayerScenePositionManager>().door_list.Add(door);
        return player;
    }

    /// <summary>
    /// A zombie facing north with the children its states look up. Group alert, the default second
    /// behaviour, is only for rooms without a basilisk: ZombieSeekState expects a ZombieManager on
    /// every Enemy.
    /// </summary>
    private static ZombieManager Zombie(string name, int index, Vector3 position, ZombieManager.behavior primary, ZombieManager.behavior secondary = ZombieManager.behavior.group_alert)
    {
        // Tagged Enemy and placed on EnemyLayer, so tag searches and layer checks both find it.
        GameObject root = Make(name, position, null, "Enemy", "EnemyLayer");
        ZombieManager zombie = root.AddComponent<ZombieManager>();
        // Each room passes its own index to each zombie: 0 and 1 in MainLab, 0 to 2 in Area1.
        zombie.instance_index = index;
        zombie.primary_behavior = primary;
        zombie.secondary_behavior = secondary;
        // Every zombie built here shares group 1.
        zombie.group = 1;
        root.AddComponent<NavMeshAgent>();
        Capsule<CapsuleCollider>(root, 0.3f);
        root.AddComponent<AudioSource>();
        GameObject body = Make("Body", new Vector3(0, 1.2f, 0), root.transform);
        body.AddComponent<MeshRenderer>();
        Art(body.AddComponent<ChangeZombieMaterial>());
        GameObject head = Make("Head", new Vector3(0, 1.7f, 0), root.transform);
        head.AddComponent<ZombieHeadTransform>();
        GameObject mesh = Make("Mesh", new Vector3(0, 0.5f, 0), root.transform);
        Animate(mesh, "Zombie");
        mesh.AddComponent<ZombieAnimationTriggerEvent>();
        // The splatter manager is given the root plus the body, mesh and head children as its
        // parent, torso, leg and head.
        GameObject blood = Make("Blood Splatter", new Vector3(0, 1.2f, 0), root.transform);
        BloodSplatterManager splatter = blood.AddComponent<BloodSplatterManager>();
        splatter.parent = root;
        splatter.torso = body;
        splatter.leg = mesh;
        splatter.head = head;
        // This is the only SpriteRenderer under a zombie, so Status reports the blood by checking
        // whether it is enabled.
        Animate(blood, "BloodSplatter");
        // Hidden until a hit shows it, as in the scene.
        blood.AddComponent<SpriteRenderer>().enabled = false;
        // Trigger radii grow outward from the 1.2 attack range and 0.8 attack area, through the 2
        // sleep area, to the 3 alert area. The attack area sits 0.6 ahead of the zombie.
        Sphere<AlertAreaTrigger>(root, "AlertArea", Vector3.up, 3f);
        Sphere<ZombieARTrigger>(root, "Attack Range", Vector3.up, 1.2f);
        Sphere<ZombieAttackAOETrigger>(root, "Attack AOE", new Vector3(0, 1, 0.6f), 0.8f);
        Sphere<SleepAreaTrigger>(root, "Sleep Area", Vector3.up, 2f);
        GameObject bump = Make("Bump", Vector3.zero, root.transform);
        // Capsule leaves colliders solid, so each bump capsule is made a trigger afterwards.
        Capsule<CapsuleCollider>(bump, 0.45f).isTrigger = true;
        bump.AddComponent<ZombieBumpTrigger>();
        GameObject other_bump = Make("Other Enemy Bump", Vector3.zero, root.transform);
        Capsule<CapsuleCollider>(other_bump, 0.5f).isTrigger = true;
        other_bump.AddComponent<OtherEnemyBumpTrigger>();
        // A second CharacterController on its own child, tagged EnemyCharacterController and on
        // EnemyLayer.
        Capsule<CharacterController>(Make("Controller", Vector3.zero, root.transform, "EnemyCharacterController", "EnemyLayer"), 0.3f);
        return zombie;
    }

    /// <summary>
    /// Tagged Item so Status lists it. The pickup trigger is a radius-1 sphere on the item itself,
    /// centred 0.5 up. The ItemManager is returned so Area1 can hand it to the hallway manager.
    /// </summary>
    private static ItemManager Item(string name, ItemDatabase.item item, int qty, Vector3 position)
    {
        GameObject game_object = Make(name, position, null, "Item");
        game_object.AddComponent<MeshRenderer>();
        ItemManager item_manager = Sphere<ItemManager>(game_object, null, new Vector3(0, 0.5f, 0), 1f);
        item_manager.item_index = item;
        item_manager.qty = qty;
        return item_manager;
    }

    private static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged", string layer = "Default")
    {
        GameObject game_object = new GameObject(name);
        // With worldPositionStays false the next line's local position is taken relative to the
        // parent; with no parent it is the world position.
        game_object.transform.SetParent(parent, false);
        game_object.transform.localPosition = position;
        game_object.tag = tag;
        game_object.layer = LayerMask.NameToLayer(layer);
        return game_object;
    }

    /// <summary>
    /// No isTrigger is set, so the wall stays a solid box on the SolidGeometry layer.
    /// </summary>
    private static void Wall(Vector3 position, Vector3 size)
    {
        BoxCollider box = Make("Wall", position, null, "Untagged", "SolidGeometry").AddComponent<BoxCollider>();
        box.center = new Vector3(0, size.y / 2, 0);
        box.size = size;
    }

    /// <summary>
    /// A script on a box trigger standing on the floor.
    /// </summary>
    private static T Zone<T>(string name, Vector3 position, Vector3 size) where T : MonoBehaviour, new()
    {
        // The box centre is raised by half its height, so a zone of height 2 spans y 0..2 from the
        // given floor point.
        GameObject game_object = Make(name, position);
        BoxCollider box = game_object.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, size.y / 2, 0);
        box.size = size;
        return game_object.AddComponent<T>();
    }

    /// <summary>
    /// A script on a sphere trigger: on a new child at the given position or, with no name, on
    /// the object itself, centred there.
    /// </summary>
    private static T Sphere<T>(GameObject owner, string name, Vector3 position, float radius) where T : MonoBehaviour, new()
    {
        // With a name, the collider sits on a new child placed at position, with centre zero.
        // Without one, it goes on the owner and position becomes the collider's centre offset.
        GameObject game_object = name == null ? owner : Make(name, position, owner.transform);
        SphereCollider sphere = game_object.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
        sphere.center = name == null ? position : Vector3.zero;
        return game_object.AddComponent<T>();
    }

    /// <summary>
    /// An upright capsule two units tall, standing on the floor.
    /// </summary>
    private static T Capsule<T>(GameObject owner, float radius) where T : Collider, new()
    {
        // The centre is raised one unit, and the radius is set through whichever of the two
        // collider types was created.
        T collider = owner.AddComponent<T>();
        collider.center = Vector3.up;
        if (collider is CapsuleCollider capsule)
            capsule.radius = radius;
        if (collider is CharacterController controller)
            controller.radius = radius;
        return collider;
    }

    private static void Animate(GameObject game_object, string controller)
    {
        // A controller name missing from the loaded file makes the dictionary indexer throw
        // KeyNotFoundException.
        game_object.AddComponent<Animator>().runtimeAnimatorController = controllers[controller];
    }

    /// <summary>
    /// Blank placeholders for the component's unset materials and audio clips.
    /// </summary>
    private static void Art(MonoBehaviour component)
    {
        // Each field is checked for null before it is filled, so values set beforehand are kept.
        // Only Material and AudioClip fields are touched.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.GetValue(component) == null && field.FieldType == typeof(Material))
                field.SetValue(component, new Material());
            if (field.GetValue(component) == null && field.FieldType == typeof(AudioClip))
                field.SetValue(component, new AudioClip());
        }
    }
}
