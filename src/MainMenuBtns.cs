/*
 * Mouse handler for a GUITexture button: it swaps the texture on hover and, on release, either
 * quits or loads a named scene.
 */
using UnityEngine;

public class MainMenuBtns : MonoBehaviour
{
    public string levelToLoad;

    public Texture2D normalTexture;

    public Texture2D rollOverTexture;

    public bool quitButton;

    private void Update()
    {
    }

    private void OnMouseEnter()
    {
        guiTexture.texture = rollOverTexture;
    }

    private void OnMouseExit()
    {
        guiTexture.texture = normalTexture;
    }

    private void OnMouseUp()
    {
        // quitButton takes priority, and levelToLoad is ignored when it is set.
        if (quitButton)
        {
            Application.Quit();
        }
        else
        {
            Application.LoadLevel(levelToLoad);
        }
    }
}
