/*
 * Drives a main menu of MenuItems: arrow keys or mouse hover move a single highlight, and keypad
 * Enter or a click loads the item's target scene, or quits when the target is "Exit". ChosenIndex
 * is shared by the keyboard and hover paths, so either input continues from wherever the other
 * left the highlight.
 */
using UnityEngine;

public class MenuSceneController : MonoBehaviour
{
    public MenuItems[] MenuItems;

    public float MaxScale;

    public float ScaleDuration;

    public float AnimateDelay;

    public int ChosenIndex = 0;

    // Use this for initialization
    void Start()
    {
        Cursor.visible = true;

        Cursor.lockState = CursorLockMode.None;

        ChosenIndex = 0;

        // Highlights the first item before any input arrives.
        ChangeMenuItem(ChosenIndex);

        foreach (MenuItems menu in MenuItems)
        {
            menu.OnHover += HoverMenu;
            menu.OnClick += ClickMenu;
        }

        if (!SoundManager.IsBackgroundMusicPlaying())
            SoundManager.PlayBackgroundMusic("OP", true);
    }
	
    // Update is called once per frame
    void Update()
    {
        // The index is changed before ChangeMenuItem runs, and that method only corrects it when
        // it leaves the array; e.g. Down on the last of 3 items gives 3, which wraps to 0.
        if (Input.GetKeyDown(KeyCode.DownArrow))
            ChangeMenuItem(++ChosenIndex);

        if (Input.GetKeyDown(KeyCode.UpArrow))
            ChangeMenuItem(--ChosenIndex);

        if (Input.GetKeyDown(KeyCode.KeypadEnter))
            ClickMenu(MenuItems[ChosenIndex]);
    }

    private void ChangeMenuItem(int index)
    {
        if (index >= MenuItems.Length)
            ChosenIndex = 0;
        else if (index < 0)
            ChosenIndex = MenuItems.Length - 1;

        foreach (MenuItems menu in MenuItems)
            menu.UnHighlight();

        MenuItems[ChosenIndex].Highlight();
    }

    private void HoverMenu(MenuItems item)
    {
        for (int i = 0; i < MenuItems.Length; i++)
        {
            if (item == MenuItems[i])
            {
                ChosenIndex = i;
                MenuItems[i].Highlight();
            }
            else
                MenuItems[i].UnHighlight();
        }
    }

    private void ClickMenu(MenuItems item)
    {
        if (item.SceneTarget != "Exit")
            SceneManager.SwitchScene(item.SceneTarget);
        else
            Application.Quit();
    }
}
