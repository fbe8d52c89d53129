/*
 * On click, shows the yes/no exit panel if it is hidden, flags the HUD's exit menu as showing, and
 * pauses through Global.isPaused.
 */
using UnityEngine;

public class BackToMenuButtonInGame : MonoBehaviour
{
    public GameObject yesNoMenuObject;

    void OnClick()
    {
        if(!yesNoMenuObject.activeSelf)
        {
            yesNoMenuObject.SetActive(true);
            HUD.instance.isExitMenuShowing = true;
            Global.isPaused = true;
        }
    }

}
