/*
 * Forwards an animation event by calling DoneClimbing on the Zombie found on its parent transform
 * in Start.
 */
using UnityEngine;

public class ZombieAnimator : MonoBehaviour 
{
    public Zombie parent;

	// Use this for initialization
	void Start ()
	{
        parent = transform.parent.GetComponent<Zombie>();
	}

    public void DoAnimationEvent()
    {
        parent.DoneClimbing();
    }
}
