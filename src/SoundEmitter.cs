/*
 * Destroys its game object once its AudioSource has been seen playing and has then stopped; a
 * source that never starts keeps the object alive.
 */
using UnityEngine;

public class SoundEmitter : MonoBehaviour 
{
    private bool _startedPlaying;
    
    // Update is called once per frame
    void Update()
    {
        if(!_startedPlaying)
        {
            if (audio.isPlaying)
            {
                _startedPlaying = true;
            }
        }
        else
        {
            if(!audio.isPlaying)
            {
                Destroy(gameObject);
            }
        }
    }
}
