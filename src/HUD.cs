using UnityEngine;

/// <summary>
/// Shows the in-game HUD once the opening is done, and the end-game panel when the game ends.
/// </summary>
public class HUD : MonoBehaviour
{
	public static HUD instance = null;

	public GameObject hudPanel;
	public GameObject endGamePanel;

	[HideInInspector]
	public bool isShowing;
	[HideInInspector]
	public bool isExitMenuShowing;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	// The panel starts active so that its labels have had Awake; it is hidden until the opening ends.
	void Start()
	{
		Show(false);
	}

	public void Show(bool state)
	{
		hudPanel.SetActive(state);
		isShowing = state;
	}

	public void ShowEndGame()
	{
		ObjectiveHelper.NotifyEndGameTime(GameTimeUI.instance.gameSeconds);
		Show(false);
		endGamePanel.SetActive(true);
	}
}
