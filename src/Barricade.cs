/*
 * Drops a barricade into its slot and steps its animation from healthy through damaged and broken
 * to dead as health falls to two thirds, one third and zero of its starting value.
 */
using UnityEngine;

public class Barricade : MonoBehaviour 
{
	public int health = 50;
	public int fullHealth = 50;
	public iTween.EaseType easeType;
	public GameObject crashEffect;
	
	// Use this for initialization
	void Start () 
	{
		DropEffect();
		fullHealth = health;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Each check needs the previous stage's looping clip to be playing, so a large hit still
		// runs the transitions in order. With fullHealth 50 the thresholds are 33.3 and 16.65.
		if(health <= fullHealth * 0.666f && animation.IsPlaying("healthy"))
		{
			animation.CrossFade("healthytodamaged");
			animation.CrossFadeQueued("damaged");
		}
		else if(health <= fullHealth * 0.333f && animation.IsPlaying("damaged"))
		{
			animation.CrossFade("damagedtobroken");
			animation.CrossFadeQueued("broken");
		}
		else if(health <= 0 && animation.IsPlaying("broken"))
		{
			animation.CrossFade("brokentodead");
			animation.CrossFadeQueued("dead");
		}
	}
	
	public void DropEffect()
	{
		Vector3 pos = transform.localPosition;
		// Lifts it 50 units above the parent's origin so the tween below drops it back down over
		// half a second and then calls DropCompleted.
		pos.y = 50;
		transform.localPosition = pos;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.5f, "easetype", easeType, "oncomplete", "DropCompleted"));
	}
	
	public void DropCompleted()
	{
		GameObject effect = Instantiate(crashEffect, transform.position, transform.rotation) as GameObject;
		effect.transform.parent = transform;
	}
}
