/*
 * Runs the pause menu: while is_active is set, Update holds the time scale at 0 and handles
 * held-direction scrolling, and once it is cleared Update restores a time scale of 1 and resets
 * the selection. Input System callbacks registered in Awake open and close the menu, switch
 * screens and move the selection. They also route confirm, combine, store, save and load to the
 * inventory and file components. Other components read current_screen, selection and c_selection
 * to draw and act on the menu, and chests set them directly to open storage. Scrolling fires once
 * on press, then repeats after a short block while a direction stays held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class InGameMenuManager : MonoBehaviour
{
    // This the GUI menu UI handler. Input logic and some screen transitions are handled here.
    public enum menu_screen
    {
        inventory,
        key,
        file,
        storage,
        storage_inventory,

        length
    }
    /// <summary>
    /// Index into the array of the current screen; ScrollMenu keeps it between 0 and that array's
    /// last index.
    /// </summary>
    public int selection { get; set; }
    public bool is_active { get; set; }
    /// <summary>
    /// Index of the combine source, or -1 when no combine is pending; Confirm and Cancel both
    /// branch on it.
    /// </summary>
    public int c_selection { get; set; }
    public menu_screen current_screen { get; set; }

    private PlayerInput input;
    private PlayerManager player;
    private InventoryManager inventory_manager;
    private Coroutine scroll_coroutine;
    private Coroutine scroll_block_coroutine;
    private bool is_scrolling;
    private bool is_scroll_blocked;
    /// <summary>
    /// Delay in real seconds after a press before held scrolling starts.
    /// </summary>
    private float scroll_block_timer = 0.15f;
    /// <summary>
    /// Delay in real seconds between repeated moves while a direction is held.
    /// </summary>
    private float speed_scroll = 0.02f;

    enum direction
    {
        up,
        down,
        left,
        right,
        none
    }
    private void Awake()
    {
        input = new PlayerInput(); // input ref
        // Opening needs the game running and the player in the idle, move, death or aim start
        // state.
        input.MenuNavigation.TempMenu.started += ctx =>
        {
            if (Time.timeScale > 0f && !is_active)
            {
                if (player.state_machine.current_player_state == player.idle_state ||
                    player.state_machine.current_player_state == player.move_state ||
                    player.state_machine.current_player_state == player.death_state ||
                    player.state_machine.current_player_state == player.aim_start_state)
                {
                    is_active = true;
                    selection = 0;
                    c_selection = -1;
                    current_screen = menu_screen.inventory;
                }
            }

            // Opening leaves the time scale at 1 until the next Update, so this close check does
            // not undo an open from the same press.
            if (Time.timeScale == 0f && is_active)
            {
                is_active = false;
                selection = 0;
                c_selection = -1;
                current_screen = menu_screen.inventory;
            }
        };

        input.MenuNavigation.TempSave.started += ctx =>
        {
            if (is_active)
            {
                is_active = false;

                GameObject.FindGameObjectWithTag("Meta").GetComponent<FileManager>().SerializeJSON();
            }
        };

        input.MenuNavigation.TempLoad.started += ctx =>
        {
            if (is_active)
            {
                is_active = false;

                GameObject.FindGameObjectWithTag("Meta").GetComponent<FileManager>().DeserializeJSON();
            }
        };
        input.MenuNavigation.Confirm.started += ctx =>
        {
            if (!is_active)
                return;

            // With no combine source, the action depends on the screen; with a combine source set,
            // Confirm calls CombineItems instead.
            if (c_selection == -1)
            {
                switch (current_screen)
                {
                    case menu_screen.inventory:
                        inventory_manager.InventoryUse();
                        break;
                    case menu_screen.key:
                        inventory_manager.KeyMenuUse();
                        break;
                    case menu_screen.file:
                        inventory_manager.FileMenuUse();
                        break;
                    case menu_screen.storage:
                        inventory_manager.WithdrawFromStorage();
                        break;
                    case menu_screen.storage_inventory:
                        inventory_manager.SendToStorage();
                        break;

                };
                return;
            }

            inventory_manager.CombineItems();
        };
        input.MenuNavigation.TempCombine.started += ctx =>
        {
            if (!is_active)
                return;

            inventory_manager.CombineItems();
        };

        input.MenuNavigation.TempStore.started += ctx =>
        {
            if (!is_active)
                return;

            // Storing from the menu works only on the player inventory screen.
            if (current_screen == menu_screen.inventory)
                inventory_manager.SendToStorage();
        };

        input.MenuNavigation.Cancel.started += ctx =>
        {
            if (is_active)
            {
                // Cancel closes the menu when no combine is pending; otherwise it drops the
                // combine source and moves the selection back to it.
                if (c_selection == -1)
                {
                    is_active = false;
                    current_screen = menu_screen.inventory;
                    selection = 0;
                    return;
                }
                selection = c_selection;
                c_selection = -1;
            }
        };

        input.MenuNavigation.Down.started += ctx =>
        {
            // A press moves one step at once and starts a 0.15 second block, so Update does not
            // begin held scrolling straight away.
            ScrollMenu(direction.down);
            if (!is_scroll_blocked)
            {
                scroll_block_coroutine = StartCoroutine(ScrollBlock(scroll_block_timer));
            }
            is_scroll_blocked = true;
        };

        input.MenuNavigation.Up.started += ctx =>
        {
            ScrollMenu(direction.up);
            if (!is_scroll_blocked)
            {
                scroll_block_coroutine = StartCoroutine(ScrollBlock(scroll_block_timer));
            }
            is_scroll_blocked = true;
        };

        input.MenuNavigation.Right.started += ctx =>
        {
            ScrollMenu(direction.right);
            if (!is_scroll_blocked)
            {
                scroll_block_coroutine = StartCoroutine(ScrollBlock(scroll_block_timer));
            }
            is_scroll_blocked = true;
        };

        input.MenuNavigation.Left.started += ctx =>
        {
            ScrollMenu(direction.left);
            if (!is_scroll_blocked)
            {
                scroll_block_coroutine = StartCoroutine(ScrollBlock(scroll_block_timer));
            }
            is_scroll_blocked = true;
        };

        input.MenuNavigation.MenuCycleR.started += ctx =>
        {
            if (!is_active)
                return;

            selection = 0;
            c_selection = -1;
            
            // Right cycles through inventory, key, file and back to inventory; the two storage
            // screens swap with each other.
            if (current_screen == menu_screen.inventory)
                current_screen = menu_screen.key;
            else if (current_screen == menu_screen.key)
                current_screen = menu_screen.file;
            else if (current_screen == menu_screen.file)
                current_screen = menu_screen.inventory;
            else if (current_screen == menu_screen.storage)
                current_screen = menu_screen.storage_inventory;
            else if (current_screen == menu_screen.storage_inventory)
                current_screen = menu_screen.storage;
        };

        input.MenuNavigation.MenuCycleL.started += ctx =>
        {
            if (!is_active)
                return;

            selection = 0;
            c_selection = -1;

            // Left runs the same cycle in reverse (inventory, file, key); the storage screens swap
            // just as they do for right.
            if (current_screen == menu_screen.inventory)
                current_screen = menu_screen.file;
            else if (current_screen == menu_screen.key)
                current_screen = menu_screen.inventory;
            else if (current_screen == menu_screen.file)
                current_screen = menu_screen.key;
            else if (current_screen == menu_screen.storage)
                current_screen = menu_screen.storage_inventory;
            else if (current_screen == menu_screen.storage_inventory)
                current_screen = menu_screen.storage;
        };
    }

    private void OnEnable()
    {
        // Actions fire only while this action map is enabled, so the menu ignores input while this
        // component is disabled.
        input.MenuNavigation.Enable();
    }

    private void OnDisable()
    {
        input.MenuNavigation.Disable();
    }

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();

        is_active = false;
        current_screen = menu_screen.inventory;
        selection = 0;
        c_selection = -1;
    }

    private void Update()
    {
        if (is_active) // stall game
        {
            // The time scale is set again every frame the menu is active, which also blocks the
            // chest, door and item checks that require a time scale of 1.
            Time.timeScale = 0f;
            direction input_direction = direction.none;

            // Only one direction is taken per frame, checked in the order up, down, left, right.
            if (input.MenuNavigation.Up.ReadValue<float>() == 1f) input_direction = direction.up;
            else if (input.MenuNavigation.Down.ReadValue<float>() == 1f) input_direction = direction.down;
            else if (input.MenuNavigation.Left.ReadValue<float>() == 1f) input_direction = direction.left;
            else if (input.MenuNavigation.Right.ReadValue<float>() == 1f) input_direction = direction.right;

            if (input_direction != direction.none)
            {
                // A new repeat step starts only after the previous one ends and once the press
                // block has expired.
                if (!is_scrolling)
                {
                    if (!is_scroll_blocked)
                    {
                        scroll_coroutine = StartCoroutine(ScrollMove(speed_scroll, input_direction));
                    }

                }
            }
            else
            {
                // Releasing every direction cancels any pending repeat and block coroutines and
                // clears both flags, so the next press starts fresh.
                if (scroll_coroutine != null) StopCoroutine(scroll_coroutine);
                if (scroll_block_coroutine != null) StopCoroutine(scroll_block_coroutine);

                is_scrolling = false;
                is_scroll_blocked = false;
            }
        }
        else // unstall game if paused
        {
            Time.timeScale = 1f;
            // Selection and combine source are reset every frame the menu is closed.
            selection = 0;
            c_selection = -1;
        }
    }

    /// <summary>
    /// Waits in real time because WaitForSeconds would stall while the time scale is 0, then moves
    /// one step unless a new press has set the block in the meantime.
    /// </summary>
    private IEnumerator ScrollMove(float timer, direction input_direction)
    {
        is_scrolling = true;
        yield return new WaitForSecondsRealtime(timer);
        if(!is_scroll_blocked)
        {
            ScrollMenu(input_direction);
        }

        is_scrolling = false;
    }

    /// <summary>
    /// Clears the press block after the delay; it also waits in real time because the game is
    /// paused.
    /// </summary>
    private IEnumerator ScrollBlock(float timer)
    {
        yield return new WaitForSecondsRealtime(timer);
        is_scroll_blocked = false;
    }

    private void ScrollMenu(direction input_direction)
    {
        if (!is_active)
            return;

        int current_page_length = -1;

        switch (current_screen)
        {
            case menu_screen.inventory:
                current_page_length = Inventory.player.Length - 1;
                break;
            case menu_screen.storage_inventory:
                current_page_length = Inventory.player.Length - 1;
                break;
            case menu_screen.key:
                current_page_length = Inventory.key_items.Length - 1;
                break;
            case menu_screen.file:
                current_page_length = Inventory.files.Length - 1;
                break;
            case menu_screen.storage:
                current_page_length = Inventory.chest.Length - 1;
                break;
        }

        // An empty array or a screen not listed leaves -1, so the selection does not move.
        if (current_page_length == -1)
            return;

        // clamp selection to within bounds - this is to prevent errors on clean load.
        selection = Mathf.Clamp(selection, 0, current_page_length);

        // Left and right jump a full page of 15, which matches the rows the GUI draws per page.
        int inventory_cap = 15;

        if (input_direction == direction.up)
        {
            // Up and down wrap around at both ends, so up from 0 goes to the last index.
            selection = (selection - 1) < 0 ? current_page_length : selection - 1;
        }
        else if (input_direction == direction.down)
        {
            selection = (selection + 1) > current_page_length ? 0 : selection + 1;
        }
        else if (input_direction == direction.left)
        {
            // With 20 entries the last index is 19: left from 5 clamps to 0, left from 0 wraps to
            // 19, right from 10 clamps to 19, and right from 19 wraps to 0.
            selection = selection == 0 ? current_page_length : Mathf.Clamp(selection - inventory_cap, 0, current_page_length);
        }
        else if (input_direction == direction.right)
        {
            selection = selection == current_page_length ? 0 : Mathf.Clamp(selection + inventory_cap, 0, current_page_length);
        }
    }
}
