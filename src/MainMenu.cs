/*
 * Plays a shot sound and the zombie's death animation on the first StartLevel call. Once that
 * animation ends, it loads the scene named after the sending object.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public SoundManager soundManager;
	
	private RaycastHit _hit;
	
	private bool _hasStarted;
	
	public Animation zombieAnimation;
	private GameObject source;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_hasStarted)
		{
			if(!zombieAnimation.IsPlaying("death") && source != null)
			{
				Application.LoadLevel(source.name);
			}
		}
	}
	
	public void StartLevel(object sender)
	{
		Debug.Log(Global.isMuted);
		
		if(!_hasStarted)
		{
			source = (GameObject)sender;
			Global.PlaySound("rife_fire");
			zombieAnimation.CrossFade("death");
			
			_hasStarted = true;
		}
	}
}
