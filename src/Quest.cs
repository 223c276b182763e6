/*
 * Tracks one quest as a set of named subquests with completion flags. The quest counts as complete
 * only when it has subquests and all of them are done.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quest // all logic for quest completion and behavior handled here
{
    
    public QuestManager.QuestName next_quest;
    public QuestManager.QuestName name;
    public Dictionary<string, bool> subquest_list;

    /// <summary>
    /// next_quest defaults to none when no follow-up is given.
    /// </summary>
    public Quest(QuestManager.QuestName _name, QuestManager.QuestName _next_quest = QuestManager.QuestName.none)
    {
        subquest_list = new Dictionary<string, bool>();
        next_quest = _next_quest;
        name = _name;
    }

    public void AddSubquest(string quest_name, bool is_complete = false)
    {
        // Dictionary.Add throws on a repeated name, so each subquest can be added only once.
        subquest_list.Add(quest_name, is_complete);
    }
    public void UpdateSubQuest(string quest_name, bool is_complete)
    {
        // Unknown names are ignored rather than added.
        if(subquest_list.ContainsKey(quest_name))
        {
            subquest_list[quest_name] = is_complete;
        }
    }

    public bool QuestComplete()
    {
        // An empty quest is never complete. {a: true, b: false} returns false at b; {a: true}
        // returns true.
        if(subquest_list.Count > 0)
        {
            foreach(KeyValuePair<string, bool> pair in subquest_list)
            {
                if(pair.Value == false)
                {
                    return false;
                }        
            }
            return true;
        }
        return false;
    }
    public bool SubquestExists(string quest_name)
    {
        return subquest_list.ContainsKey(quest_name);
    }
    public bool SubquestComplete(string quest_name)
    {
        // Returns false for unknown names as well as for incomplete ones.
        if(subquest_list.Count > 0 && subquest_list.ContainsKey(quest_name) && subquest_list[quest_name] == true)
        {
            return true;
        }
        return false;
    }

    public void ListQuestCompletion()
    {
        if(subquest_list.Count > 0)
        {
           foreach(KeyValuePair<string, bool> pair in subquest_list)
            {
                Debug.Log(pair.Key + ": " + pair.Value);
            }
        }
    }
}
