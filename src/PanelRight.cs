using UnityEngine;
using DG.Tweening;


/// <summary>
/// Manages a queue of four trays that collect food. The "onReceiveFood" message adds a food to the
/// front tray. At five foods the tray slides out, its foods are parked at (20,20) and deactivated,
/// and the trays rotate so the next one comes to the front. The "onResult" message sets isResult
/// and either flushes a partly filled tray or shows the result panel. isShowPanelResult makes sure
/// the panel is instantiated only once.
/// </summary>
public class PanelRight : MonoBehaviour {
	public GameObject panel_resultInstantiate;
	public GameObject[] dones;
	public GameObject tip;
	/// <summary>
	/// Counts the foods on currentDone and also indexes foods. It returns to 0 only after a
	/// rotation finishes.
	/// </summary>
	int currentFoodNum;
	GameObject currentDone;
	public GameObject[] foods;
	bool isResult=false;
	bool isShowPanelResult=false;
	void Start () {
		currentDone = dones [0];
		Messenger.AddListener<GameObject,int,int> ("onReceiveFood", onReceiveFood);
		Messenger.AddListener ("onResult", onResult);
	}
	void onReceiveFood(GameObject food,int score,int foodType){
		// Unity's overloaded null check treats a destroyed tip as null, so the tip is removed on
		// the first food only.
		if(tip!=null){
			tip.transform.DOKill();
			Destroy(tip);
		}
		currentFoodNum++;
		foods [currentFoodNum - 1] = food;
		if (currentFoodNum >= 5) {
			currentDone.GetComponent<BoxCollider>().enabled=false;
			currentDone.transform.DOLocalMoveX (1.8f,0.3f).OnComplete(delegate{
				for (int i = 1; i <= currentFoodNum; i++) {
					foods[i-1].transform.parent=null;
					foods[i-1].transform.position=new Vector3(20,20,0);
					foods[i-1].SetActive(false);
				}
				// If a result was requested while the full tray was leaving, the result panel is
				// shown instead of rotating the trays.
				if(isResult&&!isShowPanelResult){
					isShowPanelResult=true;
					Instantiate(panel_resultInstantiate);
				}else{
					// The remaining trays each move one place forward and the tray that left goes
					// to the back. The z values run from −1 at the front to −0.25 at the back, so
					// depth follows queue position.
					dones [0] = dones [1];
					dones [1] = dones [2];
					dones [2] = dones [3];
					dones [3] = currentDone;
					dones [0].transform.localPosition=new Vector3(dones [0].transform.localPosition.x,dones [0].transform.localPosition.y,-1);
					dones [1].transform.localPosition=new Vector3(dones [1].transform.localPosition.x,dones [1].transform.localPosition.y,-0.75f);
					dones [2].transform.localPosition=new Vector3(dones [2].transform.localPosition.x,dones [2].transform.localPosition.y,-0.5f);
					// The returning tray takes dones[2]'s y, which is the lowest slot; that slot
					// is being vacated as the other three rise by 0.8.
					dones [3].transform.localPosition=new Vector3(1.8f,dones [2].transform.localPosition.y,-0.25f);
					dones[3].transform.DOLocalMoveX(0.8f,0.3f);
					// When the front tray reaches x −1.4 it becomes currentDone with its collider
					// enabled and the count reset. isResult is checked again here in case the
					// result arrived during the animation.
					dones [0].transform.DOLocalMoveY (0.8f,0.3f).SetRelative(true).OnComplete(delegate{
						dones[0].transform.DOLocalMoveX (-1.4f,0.3f).OnComplete(delegate{
							dones [0].GetComponent<BoxCollider>().enabled=true;
							currentDone=dones[0];
							currentFoodNum=0;
							if(isResult&&!isShowPanelResult){
								isShowPanelResult=true;
								Instantiate(panel_resultInstantiate);
							}
						});
					});
					dones [1].transform.DOLocalMoveY (0.8f,0.3f).SetRelative(true);
					dones [2].transform.DOLocalMoveY (0.8f,0.3f).SetRelative(true);
				}
			});	
		}
	}
	void onResult(){
		isResult=true;
		// Nothing is done for a full tray, because its departure callback already checks isResult.
		if(currentFoodNum>=5){
		}else if(currentFoodNum>0){
			currentDone.GetComponent<BoxCollider>().enabled=false;
			currentDone.transform.DOLocalMoveX (1.8f,0.3f).OnComplete(delegate{
				for (int i = 1; i <= currentFoodNum; i++) {
					foods[i-1].transform.parent=null;
					foods[i-1].transform.position=new Vector3(20,20,0);
					foods[i-1].SetActive(false);
				}
				if(!isShowPanelResult){
					isShowPanelResult=true;
					Instantiate(panel_resultInstantiate);
				}
			});	
		}else{
			currentDone.GetComponent<BoxCollider>().enabled=false;
			if(!isShowPanelResult){
				isShowPanelResult=true;
				Instantiate(panel_resultInstantiate);
			}
		}
	}
	void onGuide(bool isShowPlate){
		if (!isShowPlate) {
			// When the guide hides the plate, the front tray waits at x 0.8 with its collider off.
			// When the guide shows it, the tray and its hand1 and hand2 children move to the "up"
			// layer and slide to −1.4 before the collider is enabled. onSortingLayerName returns
			// these three to "Default".
			dones[0].transform.localPosition = new Vector3 (0.8f,dones[0].transform.localPosition.y,dones[0].transform.localPosition.z);
			dones[0].GetComponent<BoxCollider>().enabled=false;
		} else {
			dones[0].GetComponent<MeshRenderer>().sortingLayerName="up";
			dones[0].transform.FindChild("hand1").GetComponent<MeshRenderer>().sortingLayerName="up";
			dones[0].transform.FindChild("hand2").GetComponent<MeshRenderer>().sortingLayerName="up";
			dones[0].transform.DOLocalMoveX (-1.4f,0.5f).OnComplete(delegate{
				dones[0].GetComponent<BoxCollider>().enabled=true;
			});
		}
	}
	void onSortingLayerName(){
		dones[0].GetComponent<MeshRenderer>().sortingLayerName="Default";
		dones[0].transform.FindChild("hand1").GetComponent<MeshRenderer>().sortingLayerName="Default";
		dones[0].transform.FindChild("hand2").GetComponent<MeshRenderer>().sortingLayerName="Default";
	}
}
