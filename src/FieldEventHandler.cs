using UnityEngine;

/// <summary>
/// Tracking events of the image target: once the player has chosen to play, finding the target
/// dissolves the field in and losing it stops the dissolve.
/// </summary>
public class FieldEventHandler : MonoBehaviour, ITrackableEventHandler
{
	public TrackableBehaviour mTrackableBehaviour;
	public DissolveScript dissolveScript;

	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if(mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if(newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}

	public void OnTrackingFound()
	{
		// Nothing starts until the player has activated the game or chosen the basic one.
		if(!SerialSystemEventHandler.instance.startedBasicGame && !SerialServerConnector.IsDeviceActivated)
		{
			return;
		}

		dissolveScript.StartDissolve(0f);
	}

	public void OnTrackingLost()
	{
		dissolveScript.StopDissolve();
	}
}
