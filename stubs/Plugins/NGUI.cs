// Stand-in for NGUI (the interface library): its widgets keep their values; nothing is drawn.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = string.Empty;
	public float alpha = 1;
}

public class UISprite : Behaviour
{
	public string spriteName = string.Empty;
	public float fillAmount = 1;
	public Color color = Color.white;

	public void MakePixelPerfect() { }
}

public class UIRoot : Behaviour { }

public class UICamera : Behaviour { }

public class UIButtonColor : Behaviour { }

public class UIDragObject : Behaviour
{
	public Transform target;
}
