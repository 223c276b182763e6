/*
 * Spins the object about its vertical axis at rotation_speed degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

public class MeshRotator : MonoBehaviour
{
    public float rotation_speed = 80f;

    private void Update()
    {
        Vector3 rotation = transform.rotation.eulerAngles;
        rotation.y += rotation_speed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(rotation);
    }
}
