/*
 * Lets the player pick up this world item by pressing interact inside its trigger while facing it,
 * or from any angle when directionless_pickup is set. Update spins the object. On a valid press it
 * puts the item in the player inventory or the key items through the shared inventory component,
 * then hides its renderers and marks it inactive. OnGUI shows a name and quantity prompt under the
 * same range and facing conditions. A 0.3 second timer after Start turns on pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemManager : MonoBehaviour
{
    PlayerManager player;
    InventoryManager inventory_manager;
    Item my_item;

    bool player_in_range;
    /// <summary>
    /// Cleared after pickup; while it is false, Update skips pickup and OnGUI draws no prompt.
    /// </summary>
    public bool is_active { get; set; } = true;
    public int qty = 1;
    public ItemDatabase.item item_index;
    public bool has_variance;
    public int min_variance;
    public int max_variance;
    public bool directionless_pickup;

    bool can_interact;

    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();
        // my_item is built before the variance below is applied and is used only to decide which
        // inventory the item belongs to; the quantity placed comes from qty.
        my_item = new Item(ItemDatabase.item_dictionary[item_index], qty);

        can_interact = false;
        StartCoroutine(InteractiveTimer(0.3f));

        if (has_variance)
            qty += Random.Range(-min_variance, max_variance);
    }

    void Update()
    {
        if (is_active && player.PlayerInteractInputAlarmInProgress() && player_in_range)
        {
            float player_angle = player.transform.eulerAngles.y;
            float door_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;

            bool is_in_angle_range = Mathf.Abs(Mathf.DeltaAngle(player_angle, door_angle)) <= player.data.interact_angle;

            if (can_interact)
            {
                if (is_in_angle_range || directionless_pickup)
                {
                    if (Time.timeScale == 1f)
                    {
                        bool cond = false;

                        // add to corresponding inventory
                        if (my_item.is_inventory_item)
                        {
                            // The inventory component reports whether the item was placed; if it
                            // was not, the item stays in the world.
                            cond = inventory_manager.PlaceItemInInventory(new Item(ItemDatabase.item_dictionary[item_index], qty));
                        }
                        else if (my_item.is_key_item)
                        {
                            inventory_manager.PlaceInKeyItems(ItemDatabase.item_dictionary[item_index]);
                            cond = true;
                        }
                        else if (my_item.is_file)
                        {
                            // Files count as picked up without any call to the inventory
                            // component.
                            cond = true;
                        }

                        if (cond)
                        {
                            EnableItem(false);
                            is_active = false;
                        }
                    }

                }
            }
        }

        // The item turns 60 degrees per second of scaled time, so it stops turning while the menu
        // pauses the game.
        Vector3 rotation = transform.rotation.eulerAngles;
        rotation.y += 60f * Time.deltaTime;
        transform.rotation = Quaternion.Euler(rotation);
    }

    private void OnGUI()
    {
        if (player_in_range && is_active)
        {
            if(!directionless_pickup)
            {
                float player_angle = player.transform.eulerAngles.y;
                float door_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;

                bool is_in_angle_range = Mathf.Abs(Mathf.DeltaAngle(player_angle, door_angle)) <= player.data.interact_angle;

                if (!is_in_angle_range)
                {
                    return;
                }

            }



            GUIStyle style = new GUIStyle();
            style.fontSize = 30;
            style.alignment = TextAnchor.MiddleCenter;
            style.normal.textColor = Color.white;

            float x = Screen.width / 2;
            float y = Screen.height - Screen.height / 8;
            Rect textRect = new Rect(x, y, 300, 50);
            // The prompt shows the enum name of item_index, not the display name from the
            // database.
            GUI.Label(textRect, item_index.ToString() + " - " + qty.ToString(), style);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player_in_range = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player_in_range = false;
        }
    }
    public void EnableItem(bool _enabled)
    {
        // Only the renderers are switched; the GameObject itself stays active.
        is_active = _enabled;
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            renderer.enabled = _enabled;
        }
    }

    System.Collections.IEnumerator InteractiveTimer(float timer)
    {
        yield return new WaitForSeconds(timer);
        can_interact = true;
    }
}
