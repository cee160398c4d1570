/*
 * Drives one round. Start subscribes to cookFood and onReceiveFood, puts a copy of the matching
 * box template on each of the stove's three plates, and either starts the clock or hands over to
 * the guide. A plate reported by cookFood is only queued, and Update refills the queue before
 * counting roundTime down. Reaching zero locks input and broadcasts onResult once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The round: fills the stove's plates, counts the score into StaticValues, and says onResult when
/// the clock runs out. The first game (no bb_guide saved) runs the tutorial before the clock starts.
/// </summary>
public class PanelGame : MonoBehaviour {
	public Stove stove;
	public GameObject fence;
	public GameObject[] boxInstantiate;
	public float roundTime = 60f;
	public GameObject panelRight;
	public GameObject[] liaos;
	public GameObject hand;
	public Vector3 done1V3;
	GameObject[] items;
	List<GameObject> emptyPlates = new List<GameObject>();
	bool isStart = false;
	Food guideFood;
	void Start () {
		Messenger.AddListener<GameObject>("cookFood",cookFood);
		Messenger.AddListener<GameObject,int,int>("onReceiveFood",onReceiveFood);
		// Plate order must match boxInstantiate, since fillPlate copies the template at the
		// plate's index here. A plate outside this array gives -1 and throws.
		items = new GameObject[]{stove.item1,stove.item2,stove.item3};
		for(int i = 1;i<=items.Length;i++){
			fillPlate(items[i-1]);
		}
		if(PlayerPrefs.GetInt("bb_guide",0) == 0){
			// The guide runs as a chain of messages. Step 1 hands the hand to the first remaining
			// food, steps 3 and 4 move the toppings to the up sorting layer and back, step 5 turns
			// on panelRight's guide, and the last step saves bb_guide and starts the clock.
			Messenger.AddListener<GameObject[]>("onGuideDone1",onGuideDone1);
			Messenger.AddListener<GameObject>("onGuideDone3",onGuideDone3);
			Messenger.AddListener("onGuideDone4",onGuideDone4);
			Messenger.AddListener("onGuideDone5",onGuideDone5);
			Messenger.AddListener("onGuideDoneAll",onGuideDoneAll);
			items[0].SendMessage("onGuide",true);
			panelRight.SendMessage("onGuide",false);
		}
		else{
			isStart = true;
		}
	}
	void Update () {
		// A plate is filled again on the frame after its foods went to the grill, once Plate has
		// finished with its old box.
		for(int i = 1;i<=emptyPlates.Count;i++){
			fillPlate(emptyPlates[i-1]);
		}
		emptyPlates.Clear();
		if(isStart){
			roundTime -= Time.deltaTime;
			if(roundTime <= 0){
				isStart = false;
				LockScreen.getInstance().lockAll();
				Messenger.Broadcast("onResult");
			}
		}
	}
	void fillPlate(GameObject plate){
		GameObject box = Instantiate(boxInstantiate[System.Array.IndexOf(items,plate)]) as GameObject;
		box.transform.parent = plate.transform;
		box.transform.localPosition = Vector3.zero;
		plate.GetComponent<Plate>().refleshFood(box,fence,box.transform.childCount);
	}
	void cookFood(GameObject plate){
		emptyPlates.Add(plate);
	}
	void onReceiveFood(GameObject food,int score,int foodType){
		StaticValues.currentScore += score;
		// For example, two type 2 foods scored 6 and 5 add 11 to currentScore and leave a list of
		// both under key 2.
		if(!StaticValues.resultDic.ContainsKey(foodType)){
			StaticValues.resultDic[foodType] = new List<GameObject>();
		}
		StaticValues.resultDic[foodType].Add(food);
	}
	void setLiaoLayer(string layer){
		for(int i = 1;i<=liaos.Length;i++){
			liaos[i-1].GetComponent<MeshRenderer>().sortingLayerName = layer;
		}
	}
	void onGuideDone1(GameObject[] foods){
		items[0].SendMessage("onGuide",false);
		for(int i = 1;i<=foods.Length;i++){
			if(foods[i-1] != null){
				guideFood = foods[i-1].GetComponent<Food>();
				guideFood.onGuide(hand,done1V3);
				break;
			}
		}
	}
	void onGuideDone3(GameObject food){
		setLiaoLayer("up");
	}
	void onGuideDone4(){
		guideFood.onGuideShowLiaoDone();
		setLiaoLayer("Default");
	}
	void onGuideDone5(){
		panelRight.SendMessage("onGuide",true);
	}
	void onGuideDoneAll(){
		panelRight.SendMessage("onSortingLayerName");
		PlayerPrefs.SetInt("bb_guide",1);
		isStart = true;
	}
}
