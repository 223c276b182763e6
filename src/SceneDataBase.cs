/*
 * Maps scene identifiers to the scene names that are loaded and compared at run time, and
 * remembers the last scene the player was in.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneDataBase
{
    public enum game_scene {main_lab, first_hallway, lab_testing_room, dungeon, winding_staircase, pet_room, double_crate_hallway, break_room,
    bio_lab_safe_room, train_station_bathroom, train_station_managers_room, bio_waste_hallway, keepers_room, courtyard, subway_intro}

    /// <summary>
    /// Values must equal the actual scene names, because PlayerScenePositionManager compares them
    /// with the active scene's name. A door whose room_scene is dungeon matches when previous_scene
    /// is "Dungeon".
    /// </summary>
    public static Dictionary<game_scene, string> scene_dictionary = 
        new Dictionary<game_scene, string> 
        {
            { game_scene.main_lab, "MainLab" },
            { game_scene.first_hallway, "Area1" },
            { game_scene.lab_testing_room, "Area2" },
            { game_scene.dungeon, "Dungeon" },
            { game_scene.winding_staircase, "WindingStaircase" },
            { game_scene.pet_room, "PetRoom" },
            { game_scene.double_crate_hallway, "DoubleCrateHallway" },
            { game_scene.break_room, "BreakRoom" },
            { game_scene.bio_lab_safe_room, "BioLabSafeRoom" },
            { game_scene.train_station_bathroom, "TrainStationBathroom" },
            { game_scene.train_station_managers_room, "TrainManagersRoom" },
            { game_scene.bio_waste_hallway, "BioWasteHallway" },
            { game_scene.keepers_room, "KeepersRoom" },
            { game_scene.courtyard, "Courtyard" },
            { game_scene.subway_intro, "SubwayIntro" }
        };

    /// <summary>
    /// Null until PlayerScenePositionManager.SetPlayerPosition first runs; that call sets it to the
    /// active scene's name.
    /// </summary>
    public static string previous_scene = null;
}
