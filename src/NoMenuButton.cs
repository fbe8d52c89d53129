/*
 * On click, unpauses, clears the HUD exit-menu flag and hides the parent.
 */
using UnityEngine;

public class NoMenuButton : MonoBehaviour {

	void OnClick()
	{
		Global.isPaused = false;
		HUD.instance.isExitMenuShowing = false;
		transform.parent.gameObject.SetActive(false);
	}
}
