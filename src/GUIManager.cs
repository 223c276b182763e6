/*
 * Draws the immediate-mode HUD on every GUI pass: the equipped weapon with loaded and reserve
 * ammo, health, optional adrenaline and infection lines, and a demo hint. When the shared menu
 * component is active, it first draws the current menu page and a controls reference. For this it
 * reads the screen, selection and combine selection that the menu component keeps, along with the
 * static inventory arrays.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    private PlayerManager player;
    private InGameMenuManager menu;
    private InventoryManager inventory_manager;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerManager>();
        menu = GameObject.FindGameObjectWithTag("Meta").GetComponent<InGameMenuManager>();
        inventory_manager = GameObject.FindGameObjectWithTag("Meta").GetComponent<InventoryManager>();
    }

    private void OnGUI()
    {
        if(menu.is_active)
        {
            DrawGUIText();
        }

        GUIStyle style = new GUIStyle();
        style.fontSize = 30;
        style.alignment = TextAnchor.MiddleLeft;
        float text_x = Screen.width - Screen.width / 4;
        float text_y = Screen.height / 4;
        Rect textRect = new Rect(text_x, text_y, 300, 50);

        textRect.y = Screen.height - Screen.height / 8;
        style.normal.textColor = Color.white;
        // Stays -1 for any equipped item not named in the switch, so the HUD shows -1 as its
        // reserve count.
        int ammo = -1;

        switch (Inventory.equipped.name)
        {
            case "handgun":
                ammo = inventory_manager.handgun_ammo;
                break;
            case "shotgun":
                ammo = inventory_manager.shotgun_ammo;
                break;
            case "magnum":
                ammo = inventory_manager.magnum_ammo;
                break;
        }


        GUI.Label(textRect, Inventory.equipped.display_name + "   " + Inventory.equipped.clip.ToString() + " / " + ammo.ToString(), style);
        // The HP label sits 45 pixels (1.5 times the font size of 30) below the weapon line.
        textRect.y += style.fontSize * 1.5f;
        GUI.Label(textRect, "HP: " + player.current_health.ToString(), style);

        if (player.adrenaline > 0f)
        {
            // Moves 90 pixels up from the HP line, which puts the adrenaline label 45 pixels above
            // the weapon line.
            textRect.y -= style.fontSize * 3f;

            GUI.Label(textRect, "Adrenaline Active ", style);
        }

        if (player.infection > 0f)
        {
            // Infection stacks 45 pixels above the adrenaline label when that label is shown;
            // otherwise it takes the same slot, 45 pixels above the weapon line.
            float extra_space = player.adrenaline > 0f ? 1.5f : 3f;

            textRect.y -= style.fontSize * extra_space;

            GUI.Label(textRect, "Infection %: " + player.infection.ToString(), style);
        }

        // The hint keeps the last label's height but moves to 15 percent of the screen width from
        // the left.
        textRect.x = Screen.width - Screen.width * 0.85f;
        GUI.Label(textRect, "Prototype Demo - Press 'M' for Menu | Alt+F4 to Quit", style);
    }

    private void DrawGUIText()
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = 30;
        style.alignment = TextAnchor.MiddleLeft;
        float text_x = Screen.width - Screen.width / 4;
        float text_y = Screen.height / 4;
        Rect textRect = new Rect(text_x, text_y, 300, 50);
        // Stays null for any screen not listed, and the method then draws nothing.
        Item[] current_page = null;
        string display_name = null;

        switch (menu.current_screen)
        {
            case InGameMenuManager.menu_screen.inventory:
                current_page = Inventory.player;
                display_name = "Player Inventory";
                break;
            case InGameMenuManager.menu_screen.key:
                current_page = Inventory.key_items;
                display_name = "Key Items";
                break;
            case InGameMenuManager.menu_screen.file:
                current_page = Inventory.files;
                display_name = "Files";
                break;
            case InGameMenuManager.menu_screen.storage:
                current_page = Inventory.chest;
                display_name = "Storage";
                break;
            case InGameMenuManager.menu_screen.storage_inventory:
                current_page = Inventory.player;
                display_name = "Player Inventory: Storage";
                break;
        }

        if (current_page == null)
            return;

        int page_length = current_page.Length;
        style.normal.textColor = Color.white;
        // The title goes 60 pixels above the start row; the next step moves back to that row, and
        // each entry adds 30 more pixels before it is drawn.
        textRect.y -= style.fontSize * 2;
        GUI.Label(textRect, display_name, style);

        textRect.y += style.fontSize * 2;
        int print_length = Mathf.Min(15, page_length);
        // Pages hold up to 15 rows; with selection 17 and a 40-entry array, page_limit is (17 +
        // 15) / 15 * 15 = 30 and page_iter is 15, so rows 15 through 29 are drawn.
        int page_limit = (menu.selection + print_length) / print_length * print_length;
        int page_iter = page_limit - print_length;

        // The last page draws only the rows the array has.
        for (int i = page_iter; i < page_limit && i < page_length; ++i)
        {
            style.normal.textColor = menu.selection == i ? Color.yellow : Color.white;
            // The combine source is drawn green, overriding yellow, but only when it lies on the
            // page being shown.
            if (menu.c_selection >= 0 && menu.c_selection >= page_iter && menu.c_selection < page_limit && i == menu.c_selection)
                style.normal.textColor = Color.green;
            textRect.y += style.fontSize;

            // Indices below 10 get a leading zero so that every index reads as two digits.
            if (i < 10)
                GUI.Label(textRect, "0" + i.ToString() + " - " + current_page[i].display_name + ":  " + current_page[i].qty.ToString(), style);
            else
                GUI.Label(textRect, i.ToString() + " - " + current_page[i].display_name + ":  " + current_page[i].qty.ToString(), style);

        }

        textRect.x = Screen.width - Screen.width * 0.85f;
        textRect.y = Screen.height * 0.35f;
        style.normal.textColor = Color.white;
        GUI.Label(textRect, "Controls (Playstation Gamepad Format | Keyboard): \n Move - Left Joystick | 'WSAD' \n Run - R1 | 'SHIFT' \n Aim - L1 | 'J' \n Action/Fire - X | 'SPACE' \n Reload (while aiming) - Square | 'R' \n Save - R2 | 'U' \n Load - L2 | 'O' \n Confirm - X | 'SPACE', 'ENTER' \n Cancel - Circle | 'BCKSP', 'ESC' \n \n Menu - Triangle | 'TAB', 'M'", style);
    }
}
