/*
 * Forwards click events to the serial handler's PlayBasic method.
 */
using UnityEngine;

public class PlayBasicButton : MonoBehaviour {
	
	void OnClick()
    {
        SerialSystemEventHandler.instance.PlayBasic();
    }
}
