/*
 * Unity component holding enemy sound clips in public, Inspector-serialized fields; it stores
 * references only and plays nothing itself.
 */
using UnityEngine;

public class EnemyAudioBank : MonoBehaviour
{
    public AudioClip groan_1;
    public AudioClip groan_2;
    public AudioClip groan_3;
    public AudioClip groan_4;
    public AudioClip body_hit;
    public AudioClip footstep_1;
    public AudioClip footstep_2;
    public AudioClip bite;
    public AudioClip knee_floor_hit;
    public AudioClip body_floor_hit;
}
