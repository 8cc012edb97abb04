/*
 * Survives scene loads and asks the hosting page, through JavaScript, to start Kongregate support,
 * naming this object and OnKongregateAPILoaded as the callback; username is static so any script
 * can read it.
 */
using UnityEngine;

/*
 * KongregateAPI loader.
 */
[System.Serializable]
public class KongregateAPI:  MonoBehaviour {
	public bool isKongregate;
	public int userId;
	[System.NonSerialized]
	public static string username = "Guest";
	public string gameAuthToken = "YOUR_GAME_AUTH_TOKEN";
	
	public void  OnKongregateAPILoaded ( object userInfoString  ){
		isKongregate = true;
		Debug.Log("ON KONG");
		// Expects a pipe-separated id, name and token; fewer fields or a non-numeric id throws.
		var holder = userInfoString.ToString().Split('|');
		userId = int.Parse(holder[0]);
		username =  holder[1];
		gameAuthToken = holder[2];
 	}
	
	public void  Awake (){
		Object.DontDestroyOnLoad(this);
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){"+
  		" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}");
	}
	
	public void Main() {
	}
}
