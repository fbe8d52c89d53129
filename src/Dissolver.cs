using UnityEngine;

/// <summary>
/// Fades a shot line out and destroys it.
/// </summary>
public class Dissolver : MonoBehaviour
{
	public float dissolveTime = 0.3f;

	void Start()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", dissolveTime, "onupdate", "SetAlpha", "oncomplete", "Dissolved"));
	}

	void SetAlpha(float alpha)
	{
		Color color = new Color(1f, 1f, 1f, alpha);
		GetComponent<LineRenderer>().SetColors(color, color);
	}

	void Dissolved()
	{
		Destroy(gameObject);
	}
}
