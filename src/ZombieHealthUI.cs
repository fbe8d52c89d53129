using UnityEngine;

public class ZombieHealthUI : MonoBehaviour{

	private UISprite _cachedSprite;

	public static ZombieHealthUI instance = null;

	/// <summary>
	/// Only the first instance caches its sprite, which Show and SetHealthPercentage use.
	/// </summary>
	void Awake()
	{
		//Instance Management
        if (instance == null)
        {
            instance = this;
			_cachedSprite = GetComponent<UISprite>();
        }
	}

	public void Show(bool state)
	{
		if(_cachedSprite.enabled != state)
		{
			//Only assign if not the same value as toggle (Optimise)
			_cachedSprite.enabled = state;
		}
	}

	public void SetHealthPercentage(float percentage)
	{
		_cachedSprite.fillAmount = percentage; //Set the filled amount from percentage (0-1)
	}
}
