using System;
using UnityEngine;

// result of a request to the Key activation server
public class ServiceEventArgs : EventArgs
{
	public int requestType;
	public WWW wwwResponse;
	public string errorText;

	public ServiceEventArgs(int requestType, WWW wwwResponse)
	{
		this.requestType = requestType;
		this.wwwResponse = wwwResponse;
	}

	public ServiceEventArgs(int requestType, string errorText)
	{
		this.requestType = requestType;
		this.errorText = errorText;
	}
}
