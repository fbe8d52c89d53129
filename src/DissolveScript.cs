/*
 * Fades an object in with a dissolve shader. Start saves copies of the renderer's materials, swaps
 * in dissolveMaterials with _SliceAmount at 1, and hides hiddenObjects. StartDissolve tweens
 * _SliceAmount from currentDissolveTime down to 0 through SetDissolveFloat. DissolveCompleted then
 * restores the saved materials, shows the hidden objects and sets GameManager's
 * isDissolveCompleted.
 */
using UnityEngine;

public class DissolveScript : MonoBehaviour 
{
    public GameObject[] hiddenObjects;
    public Material[] dissolveMaterials;
    public Material[] _originalMaterials;
    public float dissolveTime = 3f;
    public iTween.EaseType dissolveEaseType = iTween.EaseType.linear;

    public float currentDissolveTime = 1f;

	// Use this for initialization
	void Start()
    {
        _originalMaterials = new Material[renderer.materials.Length];
        for (int index = 0; index < _originalMaterials.Length; index++)
        {
            // Each saved entry is a new Material copy, so the set that DissolveCompleted restores
            // stays separate from the dissolve materials assigned next.
            _originalMaterials[index] = new Material(renderer.materials[index]);
        }

        renderer.materials = dissolveMaterials;
        SetTransparentImmediate();

        for(int index = 0; index < hiddenObjects.Length; index ++)
        {

            if (hiddenObjects[index].renderer.enabled == true)
            {
                hiddenObjects[index].renderer.enabled = false;
            }
        }

        // This overrides any inspector value of dissolveTime, so every dissolve tween lasts 2
        // seconds.
        dissolveTime = 2f;
	}

    public void StartDissolve(float delay)
    {
        iTween.ValueTo(gameObject, iTween.Hash("delay", delay,"from", currentDissolveTime, "to", 0, "time", dissolveTime, "easetype", dissolveEaseType, "onupdate", "SetDissolveFloat", "oncompletetarget", gameObject, "oncomplete", "DissolveCompleted"));
    }

    public void SetTransparentImmediate()
    {
        for (int index = 0; index < renderer.materials.Length; index++)
        {
            renderer.materials[index].SetFloat("_SliceAmount", 1f);
        }
    }

    public void StopDissolve()
    {
        iTween.Stop(gameObject);
    }

    void SetDissolveFloat(float val)
    {
        // Storing the value lets a StopDissolve followed by StartDissolve resume from the current
        // point rather than from 1.
        currentDissolveTime = val;

        for (int index = 0; index < renderer.materials.Length; index++)
        {
            renderer.materials[index].SetFloat("_SliceAmount", val);
        }
    }

    public void DissolveCompleted()
    {
        renderer.materials = _originalMaterials;

        for (int index = 0; index < hiddenObjects.Length; index++)
        {

            if (hiddenObjects[index].renderer.enabled == false)
            {
                hiddenObjects[index].renderer.enabled = true;
            }
        }

        GameManager.instance.isDissolveCompleted = true;
    }

}
