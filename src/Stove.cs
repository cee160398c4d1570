using UnityEngine;

/// <summary>
/// On Start, when UIadaptation.getXY() has x at least y, divides the local x of item1 and item3 by
/// getOnly() and sets their z to 0; item2 and collider are left unchanged.
/// </summary>
public class Stove : MonoBehaviour {
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject collider;
	// Use this for initialization
	void Start () {
		UIAdjustment ();
	}
	// Update is called once per frame
	void Update () {
	
	}
	void UIAdjustment(){
		if (UIadaptation.getXY ().x >= UIadaptation.getXY ().y) {
			item1.transform.localPosition = new Vector3 (item1.transform.localPosition.x/UIadaptation.getOnly (), item1.transform.localPosition.y, 0);
			item3.transform.localPosition = new Vector3 (item3.transform.localPosition.x/UIadaptation.getOnly (), item3.transform.localPosition.y, 0);
		} else {

		}
	}
}
