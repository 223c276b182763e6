/*
 * Holds the player's sound clips. PlayerManager finds it on the AudioManager-tagged object and
 * compares clips to set playback volume.
 */
using UnityEngine;

public class PlayerAudioBank : MonoBehaviour
{
    public AudioClip footsteps_sfx;
    public AudioClip hurt_sfx_1;
    public AudioClip hurt_sfx_2;
    public AudioClip handgun_fire_sfx;
    public AudioClip handgun_reload_clip_sfx;
    public AudioClip handgun_reload_input_sfx;
    public AudioClip shotgun_fire_sfx;
    public AudioClip shotgun_pump;
    public AudioClip magnum_fire_sfx;
}
