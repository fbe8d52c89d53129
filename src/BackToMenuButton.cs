/*
 * Clicking loads the scene named MainMenu.
 */
using UnityEngine;

public class BackToMenuButton : MonoBehaviour
{
    void OnClick()
    {
        Application.LoadLevel("MainMenu");
    }

}
