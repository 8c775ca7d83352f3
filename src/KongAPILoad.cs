using UnityEngine;

public class KongAPILoad : MonoBehaviour
{
	public class KongregateAPI : MonoBehaviour
	{
		public delegate void OnConnectDelegate();
		public event OnConnectDelegate OnConnect;
		
		/// <summary>
		/// Static, so the connection state is shared by every instance.
		/// </summary>
		public static bool Connected { get; private set; }
		public static int UserId { get; private set; }
		public static string Username { get; private set; }
		public static string GameAuthToken { get; private set; }
		
		void Start()
		{
			//Connects to API on Start
			Connect();
		}
		
		#region Methods
		public void Connect()
		{
			//Safety Check to ensure that we aren't connecting multiple times
			if( !Connected ) {
				//Connects to the Kongregate API and calls OnKongregateAPILoaded upon completion
				Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined') {" + "kongregateUnitySupport.initAPI('" + this.gameObject.name + "', 'OnKongregateAPILoaded');" + "}");
				
			} else {
				
				Debug.LogWarning("You are attempting to connect to Kongregate's API multiple times. You only need to connect once.");
			}
		}
		
		/// <summary>
		/// Submits a statistic to Kongregate
		/// </summary>
		public void Submit(string statisticName, int value)
		{
			//Make sure that we've connected first before we can submit to Kongregate's API
			if(Connected) {
				//Submit the value to the Kongregate API with the given statistic name
				Application.ExternalCall("kongregate.stats.submit", statisticName, value);
				
			} else {
				
				Debug.LogWarning("You are attempting to submit a statistic without being connected to Kongregate's API. Connect first, then submit.");
			}
		}
		#endregion
		
		#region Callbacks
		/// <summary>
		/// Callback function for when Kongregate's API is loaded
		/// </summary>
		void OnKongregateAPILoaded(string userInfoString)
		{
			//Parse out the user info and assign it to our properties
			Connected = true;
			
			// Expects "id|name|token"; fewer fields throw, and a non-numeric id fails ToInt32.
			string[] userInfo = userInfoString.Split( '|' );
			
			// Connected is already true before parsing, so a failure here still leaves it set.
			UserId = System.Convert.ToInt32(userInfo[0]);
			Username = userInfo[1];
			GameAuthToken = userInfo[2];

			//Call the OnConnect event
			if(OnConnect != null) {
				OnConnect();
			}
		}
		#endregion
	}
}
