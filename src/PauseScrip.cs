/*
 * Polls state every frame: 1 shows the pause view and hides the menu and GUI, 0 shows the GUI, and
 * any other value changes nothing.
 */
using UnityEngine;

public class PauseScrip : MonoBehaviour
{
    public GameObject pauseView;

    public GameObject menuView;

    public GameObject myGUI;

    public int state;

    private void Update()
    {
        if (state == 1)
        {
            menuView.SetActive(false);
            pauseView.SetActive(true);
            myGUI.SetActive(false);
        }
        if (state == 0)
        {
            myGUI.SetActive(true);
        }
    }
}
