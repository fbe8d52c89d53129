/*
 * Binds a settings button to one Global flag chosen by settingsPlayerPrefBool. Awake shows the
 * saved state, and each click flips it, saves it, redraws the sprite and the first child's label,
 * and reapplies quality settings for GRAPHICS or SHADOWS. The object needs a UISprite, and its
 * first child a UILabel.
 */
using UnityEngine;

public class ToggleSettingsButton : MonoBehaviour 
{

	public string offSpriteName;
	public string onSpriteName;
	public string settingsPlayerPrefBool; //<--GRAPHICS/SHADOWS/MUSIC/SFX
	public bool isHighLow = false; //True if should be High / Low Values instead of On / Off values

	/// <summary>
	/// True means the feature is on (high graphics, shadows shown, sound audible), the inverse of
	/// each stored flag.
	/// </summary>
	private bool _toggle = false;

	void Awake()
	{
		// An unknown key leaves _toggle false, so the button shows OFF or LOW.
		switch(settingsPlayerPrefBool)
		{
		case "GRAPHICS":
			_toggle = !Global.isGraphicsLow;
			break;
		case "SHADOWS":
			_toggle = !Global.isShadowsOff;
			break;
		case "MUSIC":
			_toggle = !Global.isMusicMuted;
			break;
		case "SFX":
			_toggle = !Global.isMuted;
			break;
		}

		if(!isHighLow){
			//Change sprite due to muted or not
			if(_toggle){
				GetComponent<UISprite>().spriteName = onSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "ON";
			}
			else{
				GetComponent<UISprite>().spriteName = offSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "OFF";
			}
		}
		else{
			if(_toggle){
				GetComponent<UISprite>().spriteName = onSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "HIGH";
			}
			else{
				GetComponent<UISprite>().spriteName = offSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "LOW";
			}
		}
	}

	void OnClick()
	{
		// Flipped first, so the saved flag and the visuals both use the new value.
		_toggle = !_toggle; //Flip the toggle

		switch(settingsPlayerPrefBool)
		{
		case "GRAPHICS":
			Global.isGraphicsLow = !_toggle;
			break;
		case "SHADOWS":
			Global.isShadowsOff = !_toggle;
			break;
		case "MUSIC":
			Global.isMusicMuted = !_toggle;
			break;
		case "SFX":
			Global.isMuted = !_toggle;
			break;
		}

		if(!isHighLow){
			//Change sprite due to muted or not
			if(_toggle){
				GetComponent<UISprite>().spriteName = onSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "ON";
			}
			else{
				GetComponent<UISprite>().spriteName = offSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "OFF";
			}
		}
		else{
			if(_toggle){
				GetComponent<UISprite>().spriteName = onSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "HIGH";
			}
			else{
				GetComponent<UISprite>().spriteName = offSpriteName;
				transform.GetChild(0).GetComponent<UILabel>().text = "LOW";
			}
		}

		// Only these two flags feed Settings.SetGraphicsSettings.
		if(settingsPlayerPrefBool == "GRAPHICS" || settingsPlayerPrefBool == "SHADOWS")
		{
			Settings.SetGraphicsSettings();
		}
	}
}
