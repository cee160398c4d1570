/*
 * Sends the method named by liaoName to colliders whose parent is named "fence".
 */
using UnityEngine;

public class Liao : MonoBehaviour {
	public string liaoName;
	void OnTriggerEnter(Collider other){
		if(other.gameObject.transform.parent != null && other.gameObject.transform.parent.gameObject.name.Equals("fence")){
			other.gameObject.SendMessage(liaoName);
		}
	}
}
