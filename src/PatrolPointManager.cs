/*
 * Holds an Inspector-editable list of patrol point objects and nothing else.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatrolPointManager : MonoBehaviour
{
	public List<GameObject>	patrol_points = new List<GameObject>();
}
