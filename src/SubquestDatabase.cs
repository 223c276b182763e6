/*
 * Maps each subquest identifier to the name used as its key in Quest.subquest_list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubquestDatabase
{
    public enum subquest {inspect_fallen_guard}

    public static Dictionary<subquest, string> subquest_list = 
        new Dictionary<subquest, string> 
        {
            { subquest.inspect_fallen_guard, "inspect fallen guard"}
        };
}
