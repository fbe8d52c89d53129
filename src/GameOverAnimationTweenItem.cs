/*
 * Each time the object is enabled, snaps its local position on one axis to start, then tweens it
 * to end with iTween after delay. Only the first character of axis is read. A null or empty axis
 * counts as x, and any letter other than x or y leaves the object untouched.
 */
using UnityEngine;

public class GameOverAnimationTweenItem : MonoBehaviour 
{
    public float start;
    public float end;
    public float delay;
    public string axis = "x";
    public float time = 1f;
    public iTween.EaseType easeType;

    void OnEnable()
    {
        char axisChar = 'x';

        if(axis != null && axis.Length > 0)
        {
            axisChar = axis[0];
        }

        switch(axisChar)
        {
            case 'x':
                transform.localPosition = new Vector3(start, transform.localPosition.y, transform.localPosition.z);
                iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "delay", delay, "x", end, "time", time, "easetype", easeType));
                break;
            case 'y': 
                transform.localPosition = new Vector3(transform.localPosition.x, start, transform.localPosition.z);
                iTween.MoveTo(gameObject, iTween.Hash("islocal", true, "delay", delay, "y", end, "time", time, "easetype", easeType));
                break;
            default: break;
        }
    }
}
