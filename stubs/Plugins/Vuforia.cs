// Stand-in for Vuforia (image tracking): the host tells the image target that the camera found or
// lost it, and the registered handlers are told, as the tracker would.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : Behaviour
{
	public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED }

	List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();

	public Status CurrentStatus { get; private set; }

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { _handlers.Add(handler); }

	/// <summary>Host API: the tracker's new status for this target.</summary>
	public void OnTrackerUpdate(Status newStatus)
	{
		Status previous = CurrentStatus;
		CurrentStatus = newStatus;
		foreach(ITrackableEventHandler handler in _handlers.ToArray())
			handler.OnTrackableStateChanged(previous, newStatus);
	}
}
