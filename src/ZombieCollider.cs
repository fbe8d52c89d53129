/*
 * Start runs as a coroutine that walks up the hierarchy one level per frame until a parent holds a
 * Zombie, then stores that Zombie in zombie. A zombie already set in the inspector skips the
 * search.
 */
using UnityEngine;
using System.Collections;

public class ZombieCollider : MonoBehaviour
{
    public Zombie zombie;
    private Transform _myParent;

    // Use this for initialization
    IEnumerator Start()
    {
        _myParent = transform;

        while (zombie == null)
        {
            if(_myParent.parent.GetComponent<Zombie>() == null)
            {
                _myParent = _myParent.parent;
                yield return 0;
            }
            else
            {
                zombie = _myParent.parent.GetComponent<Zombie>();
                yield return 0;
            }
        }
    }
}
