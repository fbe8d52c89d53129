/*
 * Shows a text label that grows by scaleFactor while fading out over animationTime, then hides it
 * and restores alpha and scale for the next message.
 */
using UnityEngine;

public class NotificationUI : MonoBehaviour
{
	private UILabel _cachedLabel;
	private Vector3 _initialSize;

	public static NotificationUI instance = null;
	public float scaleFactor = 2f;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public float animationTime = 1f;

	void Awake()
	{
		//Instance Management
        if (instance == null)
        {
            // Only the first instance caches the label and scale; any later instance leaves them
            // unset.
            instance = this;
			_cachedLabel = GetComponent<UILabel>();
			_initialSize = transform.localScale;
        }
	}

	public void SetNotification(string text)
	{
		_cachedLabel.enabled = true;
		_cachedLabel.text = text;
		iTween.ScaleTo(
			gameObject, 
			iTween.Hash(
				"scale", _initialSize * scaleFactor, 
				"easetype", easeType,
				"time", animationTime,
				"oncomplete", "CompletedScale"));

		iTween.ValueTo(
			gameObject, 
			iTween.Hash(
				"from", 1,
				"to", 0,
				"time", animationTime,
				"easetype", easeType,
				"onupdate", "UpdateAlpha"));
	}

	/// <summary>
	/// iTween calls this by name from the scale tween's oncomplete, so renaming it stops the reset.
	/// </summary>
	void CompletedScale()
	{
		_cachedLabel.enabled = false;
		_cachedLabel.alpha = 1;
		transform.localScale = _initialSize;
	}

	void UpdateAlpha(float val)
	{
		_cachedLabel.alpha = val;
	}
}
