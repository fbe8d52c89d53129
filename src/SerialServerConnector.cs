/*
 * Sends a product key to a remote activation service, reports the outcome to listeners, and stores
 * in PlayerPrefs whether this device is activated. ActivateSerial starts a coroutine that checks
 * reachability, reformats the key into dashed groups, posts it with the product ID and device
 * identifier, and then raises OnResponse once with either the web response or an error message.
 */
using UnityEngine;
using System.Collections;

// handles Connection with Key activation server
public class SerialServerConnector : MonoBehaviour
{
	
	/// <summary>
	/// Set by the first Awake; later copies leave it unchanged, so other scripts always reach the
	/// first connector.
	/// </summary>
	public static SerialServerConnector instance = null;	// singleton pattern
	
	public event ResponseHandler OnResponse;
	public delegate void ResponseHandler(object sender, ServiceEventArgs e);
	
	public const int ACTIVATE_SERIAL_REQUEST = 3;

	public string productID = "ZOMBIE_GAME";

	// set device activated as a value in player prefs
	public static bool IsDeviceActivated {
		get {
			// A missing key reads as 0, so a device that never activated reports false.
			return PlayerPrefs.GetInt("DEVICE_ACTIVATED") == 1?true:false;
		}
		set {
			PlayerPrefs.SetInt("DEVICE_ACTIVATED", value?1:0);
		}
	}
	
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	public void ActivateSerial( string serial, string productID )
	{
		//try to stop the coroutine before recalling it
		StopCoroutine("ActivateSerialRoutine");
		StartCoroutine( ActivateSerialRoutine(serial, productID) );
	}

	// handles possible manual entry of serial and adds dashes in the right place
	private string FixSerialString(string serial)
	{
		//serial formatted serials are normally 19 characters, with 16 letters and numbers, and 3 dashes
		if( serial.Length >= 16 )
		{
			//remove all dashes
			string newSerial = serial.Replace("-", string.Empty);

			//make sure new serial is 16 characters
			if( newSerial.Length == 16 )
			{
				//set added 4 character returns to an array
				string[] returnArray = new string[4];
				for( int i = 0; i < returnArray.Length; i++)
				{
					// Splits the 16 characters at offsets 0, 4, 8 and 12; for example
					// abcd1234efgh5678 becomes abcd-1234-efgh-5678 after the join below.
					returnArray[i] = newSerial.Substring(i*4, 4);
				}

				//add them all together, with dashes
				newSerial = string.Empty;
				for( int i = 0; i < returnArray.Length; i++)
				{
					newSerial = newSerial + returnArray[i] + "-";
				}

				//get rid of ending dash
				newSerial = newSerial.Remove(newSerial.Length-1, 1);

				//show new correct serial
				Debug.Log("new serial was in valid format: " + newSerial);
			}

			//return the new serial
			return newSerial;
		}

		//serial is not valid and just return it
		else
		{
			// Keys under 16 characters pass through and then fail the length check in the routine;
			// a longer key whose dash-stripped form is not 16 characters comes back stripped and
			// also fails it.
			return serial;
		}
	}
	
	private IEnumerator ActivateSerialRoutine( string serial, string productID)
	{
		// Waiting one frame means ActivateSerial returns before any OnResponse fires, even on the
		// no-network path.
		yield return 0;
		
		if( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			//adjust serial if it doesn't have dashes (Manually entered Serial)
			serial = FixSerialString(serial);

			// 19 is the 16 key characters plus three dashes.
			if( serial.Length == 19 )
			{
				string requestString = string.Format ("http://serial-validator.example/service.asmx/ActivateSerialUnity");
				WWWForm form = new WWWForm();
				form.AddField("key", serial.ToUpper());		//make sure to send uppercase so there is no mismatch
				form.AddField("productID", productID);
				form.AddField("deviceUniqueID", SystemInfo.deviceUniqueIdentifier);
				
				//send the request
				WWW www = new WWW(requestString, form.data);
				// Resumes once the request finishes, whether it succeeded or failed.
				yield return www;
				
				//tell subscribers
				RaiseEventOnResponse(this, new ServiceEventArgs(ACTIVATE_SERIAL_REQUEST, www));
			}
			else
			{
				//tell subscribers about invalid entry length
				RaiseEventOnResponse(this, new ServiceEventArgs(ACTIVATE_SERIAL_REQUEST, "Invalid Key Structure"));
			}
		}
		else
		{
			//tell subscribers that there is no internet connection
			RaiseEventOnResponse(this, new ServiceEventArgs(ACTIVATE_SERIAL_REQUEST, "No internet connection"));
		}
	}
	
	//raise Event on response to tell all subscribers the result of the request
	private void RaiseEventOnResponse(object sender, ServiceEventArgs e)
	{
		if( OnResponse != null )
		{
			OnResponse(sender, e);
		}
	}

}
