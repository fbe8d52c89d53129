using UnityEngine;

/// <summary>
/// The get-more-coins prompt; Move brings it into view.
/// </summary>
public class GetMoreCoinsButton : MonoBehaviour
{
	public static GetMoreCoinsButton instance = null;

	public Vector3 shownPosition;
	public float moveTime = 0.5f;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void Move()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", shownPosition, "islocal", true, "time", moveTime));
	}
}
