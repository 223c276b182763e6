/*
 * Positions a camera-facing blood splat sprite at hit points on a parent body. Each PlayAnimation
 * call restarts the splat animation, keeps the sprite visible for half a second after the latest
 * hit, and computes a new target position near the chosen body part. LateUpdate writes that target
 * to the transform every frame, so changes to position made elsewhere are overwritten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BloodSplatterManager : MonoBehaviour
{
    private Camera main_camera;
    private Animator animator_object;
    private PlayerManager player;
    /// <summary>
    /// Target position that LateUpdate applies each frame; only PlayAnimation changes it after
    /// Start.
    /// </summary>
    private Vector3 current_position;
    
    public GameObject parent;
    public GameObject torso;
    public GameObject leg;
    public GameObject head;
    
    SpriteRenderer sprite_renderer;
    Coroutine disable_sprite_renderer;

    private void Awake()
    {
        main_camera = Camera.main;
        animator_object = GetComponentInChildren<Animator>();
    }

    void Start()
    {
        current_position = transform.position;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        sprite_renderer = GetComponentInChildren<SpriteRenderer>();
    }
    
    void Update()
    {
        if(main_camera != null)
            transform.LookAt(main_camera.transform);
    }

    IEnumerator SpriteRendererDisable(float timer)
    {
        yield return new WaitForSeconds(timer);
        sprite_renderer.enabled = false;
    }

    public void PlayAnimation(string body_part)
    {
        sprite_renderer.enabled = true;
        // Restarting the timer on every hit keeps the sprite visible for 0.5 seconds after the
        // most recent hit, not the first.
        if (disable_sprite_renderer == null)
        {
            disable_sprite_renderer = StartCoroutine(SpriteRendererDisable(0.5f));
        }
        else
        {
            StopCoroutine(disable_sprite_renderer);
            disable_sprite_renderer = StartCoroutine(SpriteRendererDisable(0.5f));
        }
        
        animator_object.Play("blood splat animation", 0, 0f);
        // The splat first jumps to the previous target; the newly computed target below is applied
        // in LateUpdate of the same frame.
        transform.position = current_position;
        current_position = parent.transform.position;

        // Without a player, the target stays at the parent's position with no offset or body-part
        // adjustment, and the scale is unchanged.
        if (player != null)
        {
            // The target is pushed 0.2 units along the normalized direction returned for parent
            // and player.
            var dir_to_parent = SharedObjectFunc.GetDirectionToTarget(parent.transform, player.transform).normalized;
            current_position += dir_to_parent * 0.2f;

            switch (body_part)
            {
                case "legs":
                    // The body parts' world heights already include the parent's, so they replace
                    // its y, as for the head.
                    current_position.y = leg.transform.position.y + Random.Range(-0.15f, 0.1f);
                    current_position.x = leg.transform.position.x;
                    break;
                case "torso":
                    // Torso y is lowered 0.15 and jittered by up to 0.25, so a torso at y 1.2
                    // gives a y between 0.8 and 1.3.
                    current_position.y = torso.transform.position.y - 0.15f + Random.Range(-0.25f, 0.25f);

                    var world_up = Vector3.up;
                    
                    // A direction almost parallel to up would make the cross product near zero, so
                    // right is used as the reference axis instead.
                    if (Mathf.Abs(Vector3.Dot(world_up, dir_to_parent)) > 0.99f) world_up = Vector3.right;
                    var parallel_to_parent = Vector3.Cross(dir_to_parent, world_up).normalized;
                    
                    current_position += parallel_to_parent * Random.Range(-0.25f, 0.25f);
                    break;
                // Any other string, including null, places the splat at the head.
                default:
                    current_position.y = head.transform.position.y;
                    current_position.x = head.transform.position.x;
                    break;
            }

            // Randomize size slightly
            var random_scale = Random.Range(0.95f, 1.5f);
            transform.localScale = new Vector3(random_scale, random_scale, 1);
        }
    }

    void LateUpdate()
    {
        transform.position = current_position;
    }
}
