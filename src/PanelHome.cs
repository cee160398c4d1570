/*
 * Sets up the home screen when it loads. Start unlocks input through LockScreen, rescales the
 * layout when UIadaptation.getXY() has x at least y, and makes this object the keyMonitor receiver
 * so that onKeyCode gets key presses. It then restores the sound settings and asks the object
 * tagged "Android" to show the HOME table screen, naming "onPayResult" as the callback. onStart
 * loads the "game" scene, and A or Escape sends "UTAshowExitAD" to the same Android object.
 */
using UnityEngine;

public class PanelHome : MonoBehaviour {
	public GameObject down;
	public GameObject buttonStart;
	public GameObject role;
	// Use this for initialization
	void Start () {
		LockScreen.getInstance ().unlockAll ();
		UIAdjustment ();
		setCurrentGO ();
		initSound ();
		GameObject.FindGameObjectWithTag ("Android").GetComponent<AndroidUnityInteraction> ().UTAshowTableScreen (TableScreenEnum.HOME, gameObject, "onPayResult");
	}
	void UIAdjustment(){
		if (UIadaptation.getXY ().x >= UIadaptation.getXY ().y) {
			down.transform.GetComponent<tk2dSprite>().scale = new Vector3 (1.02f, UIadaptation.getOnly(), 1);
			buttonStart.transform.localScale = new Vector3 (UIadaptation.getOnly(), UIadaptation.getOnly(), 1);
			role.transform .localScale= new Vector3 (UIadaptation.getOnly(), UIadaptation.getOnly(), 1);
			// The anchor's x offset is reset to 0 and its y offset is scaled by getOnly();
			// ForceUpdateTransform applies the new offset at once rather than on a later update.
			buttonStart.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels=new Vector2(0,buttonStart.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels.y*UIadaptation.getOnly());
			buttonStart.GetComponent<tk2dCameraAnchor>().ForceUpdateTransform();
		} else {

		}
	}
	void setCurrentGO(){
		keyMonitor.getInstance ().CurrentReceiver = this.gameObject;
	}
	void onKeyCode(KeyCode kc){
		if(kc==KeyCode.A||kc==KeyCode.Escape){
			onQuit();
		}
	}
	void onStart(){
		AudioManagerScript.getInstance ().playButton ();
		Application.LoadLevel ("game");
	}
	void initSound(){
		// Both settings are stored as strings and read with bool.Parse, and each defaults to
		// "true" when the key has never been saved.
		Exchange.isBGSound = bool.Parse (PlayerPrefs.GetString ("bgSound", "true"));
		Exchange.isEffect = bool.Parse (PlayerPrefs.GetString ("effectSound", "true"));
		if (Exchange.isBGSound) {
			AudioManagerScript.getInstance().setBGmusic(true);
		}
		AudioManagerScript.getInstance ().playLu (false);
		AudioManagerScript.getInstance ().closeFoodPut ();
		AudioManagerScript.getInstance ().playEffect (1);
	}
	void onQuit(){
		GameObject.FindGameObjectWithTag("Android").SendMessage("UTAshowExitAD",string.Empty);
	}
}
