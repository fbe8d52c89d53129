/*
 * Plays named sounds through Global. PlaySound waits delay seconds in a coroutine, then calls
 * Global.PlaySound. PlaySoundEmitter spawns soundEmitterPrefab at a position, parents it under the
 * scene's field handler, and plays the clip that Global.FindSound returns. If no clip is found, it
 * destroys the spawned object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    public GameObject soundEmitterPrefab;
    public List<AudioClip> clips;

    /// <summary>
    /// Each call's coroutine keeps its own name, so overlapping delays each play their own sound.
    /// </summary>
    public void PlaySound(string name, float delay)
    {
        StartCoroutine(Delay(name, delay));
    }

    IEnumerator Delay(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        Global.PlaySound(name);
    }

    public void PlaySoundEmitter(string name, Vector3 position)
    {
        GameObject go = (GameObject)Instantiate(soundEmitterPrefab, position, Quaternion.identity);
        FieldEventHandler field = (FieldEventHandler)FindObjectOfType(typeof(FieldEventHandler));
        FieldEventHandlerNoSerial fieldNoSerial = (FieldEventHandlerNoSerial)FindObjectOfType(typeof(FieldEventHandlerNoSerial));
        // FieldEventHandler takes priority when both exist; otherwise FieldEventHandlerNoSerial
        // must be present to act as the parent.
        if(field != null)
        {
            go.transform.parent = field.transform;
        }
        else
        {
            go.transform.parent = fieldNoSerial.transform;
        }

        if (Global.FindSound(name) != null)
        {
            go.audio.clip = Global.FindSound(name);
            go.audio.Play();

        }
        else
        {
            Destroy(go.gameObject);
        }
    }
}
