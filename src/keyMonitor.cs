using UnityEngine;

/// <summary>
/// Made on first use and kept across scene loads. Each frame, Escape and A are sent as onKeyCode
/// to CurrentReceiver while it still exists.
/// </summary>
public class keyMonitor : MonoBehaviour {
	private static keyMonitor km;
	public GameObject CurrentReceiver;
	public static keyMonitor getInstance(){
		if(km == null){
			GameObject go = new GameObject("keyMonitor");
			DontDestroyOnLoad(go);
			km = go.AddComponent<keyMonitor>();
		}
		return km;
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) && CurrentReceiver != null){
			CurrentReceiver.SendMessage("onKeyCode",KeyCode.Escape);
		}
		if(Input.GetKeyDown(KeyCode.A) && CurrentReceiver != null){
			CurrentReceiver.SendMessage("onKeyCode",KeyCode.A);
		}
	}
}
