// Stand-in for the phone's ad bridge: prints what the phone would show. Nothing is bought, so the
// table screen calls nothing back; the exit dialog quits, as it would once confirmed.
using UnityEngine;

public enum TableScreenEnum { HOME }

public class AndroidUnityInteraction : MonoBehaviour {
	public void UTAshowTableScreen(TableScreenEnum screen, GameObject caller, string method) {
		System.Console.WriteLine("ad: table screen " + screen);
	}

	public void UTAshowExitAD() {
		System.Console.WriteLine("ad: exit");
		Application.Quit();
	}
}
