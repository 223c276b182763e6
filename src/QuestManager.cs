/*
 * Owns the static quest registry and the current quest, both of which persist across scenes. Awake
 * registers the intro quest once and binds the ResetScene input to log the current quest's
 * progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestManager : MonoBehaviour 
{
    public enum QuestName {intro_quest, second_quest, none}
    
    
    public static Quest intro_quest;
    public static Dictionary<QuestName, Quest> quest_list = new Dictionary<QuestName, Quest>();
    public static Quest current_quest = null;
    public void UpdateCurrentQuest(Quest new_quest)
    {
        current_quest = new_quest;
    }

    public Quest GetCurrentQuest()
    {
        return current_quest;
    }

    public Dictionary<QuestName, Quest> GetQuestList()
    {
        return quest_list;
    }

    private void Awake()
    {
        // A new intro_quest object is built on each Awake, but the guard below lets only the first
        // one into quest_list, since Add would throw on the repeated key.
        intro_quest = new Quest(QuestName.intro_quest, QuestName.none);

        if(!quest_list.ContainsKey(QuestName.intro_quest))
        {
            quest_list.Add(QuestName.intro_quest, intro_quest);
        }
        
        intro_quest.AddSubquest(SubquestDatabase.subquest_list[SubquestDatabase.subquest.inspect_fallen_guard]);

        // Set only while no quest is chosen, so an existing current quest survives later Awakes.
        if(current_quest == null)
        {
            current_quest = intro_quest;
        }

        // Must be created here because Unity calls Awake before OnEnable, which enables this
        // action map.
        input = new PlayerInput();
        input.CharacterControls.ResetScene.started += ctx => 
        {
            if(current_quest != null)
            {
                current_quest.ListQuestCompletion(); 
            }
        };
    }

    public PlayerInput input { get; set; }

    private void OnEnable()
    {
        input.CharacterControls.Enable();
    }

    private void OnDisable()
    {
        input.CharacterControls.Disable();
    }
}
