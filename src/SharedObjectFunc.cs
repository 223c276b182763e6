/*
 * Static helpers for physics line-of-sight checks and for facing one Transform toward another. The
 * raycast methods aim from start toward end along GetDirectionToTarget, lift the ray origin
 * y_offset (default 1) above start, and filter by one named layer through LayerMask.GetMask.
 * GetRotationToTarget gives a yaw-only facing, and RotateTransform turns toward it at a rate
 * scaled by frame time.
 */
using System.Linq;
using UnityEngine;

public static class SharedObjectFunc
{
    public static RaycastHit CheckRaycastObstaclesByMask(Transform start, Transform end, string mask_name, float y_offset = 1)
    {
        var direction = GetDirectionToTarget(start, end);
        var start_pos = new Vector3(start.position.x, start.position.y + y_offset, start.position.z);
        // The range is measured between the unlifted positions, while the ray itself starts
        // y_offset higher.
        var distance = Vector3.Distance(start.transform.position, end.transform.position);

        var collision = new Ray(start_pos, direction);
        var collision_mask = LayerMask.GetMask(mask_name);
        // Raycast's bool result is not returned, so callers tell a miss by the returned hit's
        // collider being null.
        Physics.Raycast(collision, out var hit, distance, collision_mask);
        return hit;
    }

    public static RaycastHit[] CheckRaycastObstaclesByMaskList(Transform start, Transform end, string mask_name, float y_offset = 1)
    {
        var direction = GetDirectionToTarget(start, end);
        var start_pos = new Vector3(start.position.x, start.position.y + y_offset, start.position.z);
        var distance = Vector3.Distance(start.transform.position, end.transform.position);
        var collision_mask = LayerMask.GetMask(mask_name);
        return Physics.RaycastAll(start_pos, direction, distance, collision_mask);
    }

    public static RaycastHit[] CheckRaycastObstaclesByMaskListOrdered(Transform start, Transform end, string mask_name, float y_offset = 1, float distance = Mathf.Infinity)
    {
        var direction = GetDirectionToTarget(start, end);
        var start_pos = new Vector3(start.position.x, start.position.y + y_offset, start.position.z);
        var collision_mask = LayerMask.GetMask(mask_name);
        // RaycastAll returns hits in no set order, so they are sorted nearest first. Here distance
        // defaults to unlimited rather than to the gap to end.
        return Physics.RaycastAll(start_pos, direction, distance, collision_mask)
            .OrderBy(hit => Vector3.Distance(start_pos, hit.point))
            .ToArray();
    }

    public static Vector3 GetDirectionToTarget(Transform start, Transform destination)
    {
        return (destination.position - start.position);
    }

    public static Quaternion GetRotationToTarget(Transform start, Transform destination)
    {
        Vector3 dirToTarget = GetDirectionToTarget(start, destination);
        // Dropping y keeps the result a pure yaw rotation, so height differences never tilt the
        // object.
        Vector3 flattenedDir = new Vector3(dirToTarget.x, 0, dirToTarget.z);
        return Quaternion.LookRotation(flattenedDir);
    }

    public static void RotateTransform(Transform obj, Quaternion target_rotation, float turn_speed)
    {
        obj.rotation = Quaternion.Slerp(obj.rotation, target_rotation, turn_speed * Time.deltaTime);
    }

}
