/*
 * Shows the lives count: the first LifeLabel to wake becomes the shared instance, and SetLife
 * writes the number into its label.
 */
using UnityEngine;

/// <summary>
/// Lives left label.
/// </summary>
public class LifeLabel : MonoBehaviour
{
	public static LifeLabel instance = null;

	[HideInInspector]
	public UILabel cachedLabel;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			cachedLabel = GetComponent<UILabel>();
		}
	}

	public void SetLife(int lives)
	{
		cachedLabel.text = lives.ToString();
	}
}
