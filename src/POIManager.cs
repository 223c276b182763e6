/*
 * Runs an interaction point. Trigger callbacks track whether the player is inside its collider.
 * Each frame it may trade key items and then raise poi_event if four things hold: the player's
 * interact buffer is open, the player is in range, the player faces the point within the data's
 * interact angle (or directionless_pickup is set), and time runs at normal speed. The trade needs
 * needs_items and gives_items set, and the output must not be owned yet. OnGUI draws the input and
 * output names near the bottom of the screen under the same range and facing checks.
 */
using System.Collections;
using static ItemDatabase;
using UnityEngine;
using UnityEngine.SceneManagement;

public class POIManager : MonoBehaviour
{
    private PlayerManager player;
    private InventoryManager inventory_manager;

    private bool player_in_range;
    private bool can_interact;

    public bool directionless_pickup;

    public event System.Action poi_event;

    [SerializeField]
    public item[] input_items = new item[1];
    public item output_item;

    public bool needs_items;
    public bool gives_items;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();

        can_interact = false;
        // Interaction stays off for the first 0.3 seconds until InteractiveTimer sets
        // can_interact. The player's interact window lasts only 0.25 seconds, so a window already
        // open when this object starts cannot fire it.
        StartCoroutine(InteractiveTimer(0.3f));
    }

    private void Update()
    {
        if (player.PlayerInteractInputAlarmInProgress() && player_in_range)
        {
            float player_angle = player.transform.eulerAngles.y;
            float target_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;

            // The shortest angle between the yaws: facing 350 degrees toward a target at 10 gives 20.
            bool is_in_range = Mathf.Abs(Mathf.DeltaAngle(player_angle, target_angle)) <= player.data.interact_angle;

            if (can_interact && (is_in_range || directionless_pickup) && Time.timeScale == 1)
            {
                // Trading is skipped once the output item is already among the key items.
                if (needs_items && !inventory_manager.CheckKeyItemExists(item_dictionary[output_item]))
                {
                    int items_owned = 0;

                    // Counts every matching pair, comparing the dictionary name of each required
                    // item with each key item slot's name.
                    for (int i = 0; i < input_items.Length; i++)
                    {
                        for (int j = 0; j < Inventory.key_items.Length; j++)
                        {
                            if (item_dictionary[input_items[i]] == Inventory.key_items[j].name)
                            {
                                items_owned++;
                                Debug.Log("Item needed: " + items_owned);
                            }
                        }
                    }

                    // Example: two input items both present as key items give items_owned 2, equal
                    // to the array length, so the output is added. With one missing the count
                    // stays 1 and nothing is given.
                    if (items_owned == input_items.Length && gives_items)
                    {
                        inventory_manager.PlaceInKeyItems(item_dictionary[output_item]);
                    }
                }

                // Fires on every qualifying interaction, whether or not items were traded.
                poi_event?.Invoke();
            }
        }
    }

    private void OnGUI()
    {
        // The prompt disappears once the output item is owned. When facing matters, the same yaw
        // test as Update hides it while the player looks away.
        if (player_in_range && !inventory_manager.CheckKeyItemExists(item_dictionary[output_item]))
        {
            if (!directionless_pickup)
            {
                float player_angle = player.transform.eulerAngles.y;
                float target_angle = SharedObjectFunc.GetRotationToTarget(player.transform, this.transform).eulerAngles.y;
                if (!(Mathf.Abs(Mathf.DeltaAngle(player_angle, target_angle)) <= player.data.interact_angle))
                {
                    return;
                }
            }

            GUIStyle style = new GUIStyle()
            {
                fontSize = 30,
                alignment = TextAnchor.MiddleCenter,
                normal = { textColor = Color.white }
            };

            // The label starts at the horizontal centre, one eighth of the screen height above the
            // bottom edge. On a 1080-pixel screen that is y = 1080 - 135 = 945.
            float x = Screen.width / 2;
            float y = Screen.height - (Screen.height / 8);

            var rect = new Rect(x, y, 300, 50);

            for (int i = 0; i < input_items.Length; i++)
            {
                GUI.Label(rect, "Input: " + item_dictionary[input_items[i]], style);
                // Each input line moves down twice the font size, 60 pixels, so the output label
                // lands below the last input.
                rect.y += style.fontSize * 2;
            }

            GUI.Label(rect, "Output: " + item_dictionary[output_item], style);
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

    IEnumerator InteractiveTimer(float timer)
    {
        yield return new WaitForSeconds(timer);

        can_interact = true;
    }
}
