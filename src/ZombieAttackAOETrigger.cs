/*
 * Hit zone for a zombie attack that latches player_in_range on entry; with no exit handler, the
 * flag stays set until ToggleCollider(false) or other code clears it.
 */
using UnityEngine;

public class ZombieAttackAOETrigger : MonoBehaviour
{
    public bool player_in_range { get; set; }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player_in_range = true;
        }
    }

    public void ToggleCollider(bool _toggle)
    {
        GetComponent<SphereCollider>().enabled = _toggle;
        player_in_range = !_toggle ? _toggle : player_in_range;
    }
}
