using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Background music player that picks a track from musicLevels by Global.stage and cross-fades to
/// it. Update checks mute first. Fader instances compare the playing clip's name with the stage's
/// track and start the FadeTo coroutine when they differ, with _isFading preventing a second fade
/// while one runs. Non-fader instances only raise the volume back to volume, and muting drops it to
/// 0.
/// </summary>
public class SoundAmbient : MonoBehaviour 
{
    public AudioClip[] musicLevels;

    private bool _isFading;
    private float _initialVolume;

    public float volume = 1;
    public bool isFader = true;
    
    // Use this for initialization
    void Awake()
    {
        audio.volume = volume;
        // _initialVolume is fixed here, so FadeTo always ramps back to the Awake value even if
        // volume changes later.
        _initialVolume = volume;

        if (Global.isMusicMuted)
        {
            audio.volume = 0;
        }

        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Global.isMusicMuted)
        {
            if (isFader)
            {
                // Unmuted with no fade running, the volume comes back at once.
                if (!_isFading && audio.volume < volume)
                {
                    audio.volume = volume;
                }

                // Stages below 10 use musicLevels[0], 10 to 19 use musicLevels[1], and 20 upward
                // use musicLevels[2], so the array needs at least three clips.
                if (Global.stage >= 20)
                {
                    if (audio.clip.name != musicLevels[2].name)
                    {
                        if (!_isFading)
                        {
                            _isFading = true;
                            StartCoroutine("FadeTo", musicLevels[2]);
                        }
                    }
                }
                else if (Global.stage >= 10)
                {
                    if (audio.clip.name != musicLevels[1].name)
                    {
                        if (!_isFading)
                        {
                            _isFading = true;
                            StartCoroutine("FadeTo", musicLevels[1]);
                        }
                    }
                }
                else
                {
                    if (audio.clip.name != musicLevels[0].name)
                    {
                        if (!_isFading)
                        {
                            _isFading = true;
                            StartCoroutine("FadeTo", musicLevels[0]);
                        }
                    }
                }
            }
            else
            {
                if (audio.volume < volume)
                {
                    audio.volume = volume;
                }
            }
        }
        else
        {
            if (audio.volume > 0)
            {
                audio.volume = 0;
            }
        }
    }


    IEnumerator FadeTo(AudioClip clip)
    {
        _isFading = true;

        // Each frame changes the volume by 0.01, so a fade from 1 takes about 100 frames down
        // before the clip changes, and about as many back up.
        while (audio.volume > 0)
        {
            audio.volume -= 0.01f;
            yield return 0;
        }

        audio.clip = clip;
        audio.Play();

        while (audio.volume < _initialVolume)
        {
            audio.volume += 0.01f;
            yield return 0;
        }


        _isFading = false;
        
    }
}
