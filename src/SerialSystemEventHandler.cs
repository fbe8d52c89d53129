/*
 * Drives the key-entry screen: the submit handler asks the connector to activate the typed key,
 * and DoOnResponse, subscribed in Start, turns the result into activation or a message on
 * errorLabel. Activation and the basic-game button both enable the game camera, bring zombies on
 * screen if the target is already tracked, and hide the entry UI; only activation saves the device
 * flag.
 */
using UnityEngine;

// this handles the entry of the serial key and also allows a button to play the basic game mode
public class SerialSystemEventHandler : MonoBehaviour
{
	public static SerialSystemEventHandler instance = null;	// singleton pattern
	public UIRoot	activationUI;			// reference to Root for serial activation UI
	public UILabel	errorLabel;				// Error Label for Activation of application
	public UILabel	serialLabel;			// text box where players can enter serial
	public Camera	zombieUICamera;			// Camera to activate once player recognizes serial or chooses to play basic game with no serial
	public bool 	startedBasicGame; 		// bool set when player chooses to play the basic game
	public FieldEventHandler fieldEventHandler;	// event handler to check if we are already in tracking mode
	
	// Singleton initialize instance
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Relies on the connector's Awake having run first to set its instance, which Unity does
		// before any Start in the same scene load.
		SerialServerConnector.instance.OnResponse += DoOnResponse;
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	// handle event of response from Serial server connector script
	private void DoOnResponse(object sender, ServiceEventArgs e)
	{
		//make sure we are checking the right request
		if( e.requestType == SerialServerConnector.ACTIVATE_SERIAL_REQUEST)
		{
			//make sure www is not null
			if( e.wwwResponse != null)
			{
				//make sure it was a success
				if( e.wwwResponse.error == null || e.wwwResponse.error == string.Empty )
				{
					//make sure response was successful
					if( e.wwwResponse.text.ToLower().Contains("Success in activating key".ToLower()) )
					{
						//activate application
						ActivateApp();
					}
					//key exist and this device was already activated
					else if( e.wwwResponse.text.ToLower().Contains("Key Exists and this device was already activated".ToLower()) )
					{
						//activate application
						ActivateApp();
					}
					//response was not successful
					else
					{
						// A clean reply containing neither phrase is shown verbatim after the
						// Error prefix; both phrases are matched case-insensitively.
						errorLabel.text = "Error: " + e.wwwResponse.text;
					}
					// Returning here keeps a handled reply out of the branches below, which only
					// run for a null response or a non-empty web error.
					return;
				}
			}
			
			//www is null just show server error
			if( e.wwwResponse == null )
			{
				// A null response means the connector never sent a request, so its errorText, such
				// as No internet connection or Invalid Key Structure, is shown.
				errorLabel.text = e.errorText;
			}
			
			//show the www error text
			else
			{
				// The user sees a generic message while the underlying web error goes only to the
				// log.
				errorLabel.text = "Network Error";
					Debug.Log("Network Error:" + e.wwwResponse.error);
			}
		}
	}
	
	//activate app
	private void ActivateApp()
	{
		//set device as activated so the Serial field is not shown again
		SerialServerConnector.IsDeviceActivated = true;
		
		//activate camera to show the game
		zombieUICamera.GetComponent<UICamera>().enabled = true;
		// Unlike PlayBasic, this path has already saved the activated flag to PlayerPrefs.
		zombieUICamera.enabled = true;
		
		//Make sure if we are already in tracking mode, zombies come onscreen
		if( fieldEventHandler.mTrackableBehaviour.CurrentStatus == TrackableBehaviour.Status.DETECTED || fieldEventHandler.mTrackableBehaviour.CurrentStatus == TrackableBehaviour.Status.TRACKED )
		{
			//zombies come onscreen
			fieldEventHandler.OnTrackingFound();
		}
		
		// Deactivate Serial Entry Menu
		activationUI.gameObject.SetActive(false);
	}

	// called when player wants to play the basic game without entering a serial
	public void PlayBasic()
	{
		//activate camera to show the game
		zombieUICamera.GetComponent<UICamera>().enabled = true;
		zombieUICamera.enabled = true;
		
		// Only recorded on this component; nothing is written to PlayerPrefs here.
		startedBasicGame = true;
		
		//Make sure if we are already in tracking mode, zombies come onscreen
		if( fieldEventHandler.mTrackableBehaviour.CurrentStatus == TrackableBehaviour.Status.DETECTED || fieldEventHandler.mTrackableBehaviour.CurrentStatus == TrackableBehaviour.Status.TRACKED )
		{
			//zombies come onscreen
			fieldEventHandler.OnTrackingFound();
		}
		
		// Deactivate Serial Entry Menu
		activationUI.gameObject.SetActive(false);
	}

	// called when user chooses to enter serial
	private void OnSubmitButtonPressed()
	{
		// Shown immediately; DoOnResponse later replaces it with the outcome or an error.
		errorLabel.text = "[FFFFFF]Sending Request";
		
		//if not activated then see if this serial is good
		if(Application.internetReachability != NetworkReachability.NotReachable)
			SerialServerConnector.instance.ActivateSerial(serialLabel.text, SerialServerConnector.instance.productID);
		else
		{
			// The connector repeats a stricter reachability test, so a no-connection message can
			// also come back through DoOnResponse.
			errorLabel.text = "No Internet Connection";
		}
	}
}
