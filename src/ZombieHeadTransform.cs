/*
 * An empty component whose transform ZombieManager finds among a zombie's children and uses as its
 * head.
 */
using UnityEngine;

public class ZombieHeadTransform : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {

    }
}
