/*
 * A MonoBehaviour whose only member is the public static GameManager reference Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
}
