using UnityEngine;

/// <summary>
/// The get-more-coins prompt; Move brings it into view.
/// </summary>
public class GetMoreCoinsButton : MonoBehaviour
{
	public static GetMoreCoinsButton instance = null;

	public Vector3 shownPosition;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void Move()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", shownPosition, "islocal", true, "time", 0.5f));
	}
}
