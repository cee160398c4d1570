using UnityEngine;
using DG.Tweening;

/// <summary>
/// Controls one draggable plate of food. refleshFood binds the plate to a box, a fence and a food
/// count, hooks the box's press and release events, and randomly removes some foods. While the box
/// is pressed, Update runs updateCheck until a mostly upward swipe starts a drag, and then
/// updateDrag follows the pointer. On release over the fence's MeshCollider the plate broadcasts
/// "cookFood", hands each food to Food.setOnFence and destroys the box; otherwise the box tweens
/// back to its saved position.
/// </summary>
public class Plate : MonoBehaviour {

	public GameObject box;
	public GameObject[] foods;
	bool isCheck = false;
	bool isDrag = false;
	Vector2 pos;
	Vector3 save;
	GameObject fence;
	int maxFood;
	bool isGuide=false;
	void Start () {
	}
	void Update () {
		if(isCheck){
			updateCheck();
		}
		if(isDrag){
			updateDrag();
		}
	}
	void onUp(tk2dUIItem item){
		isCheck = false;
		if (isDrag) {
			isDrag=false;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// The ray is tested against the fence collider only, up to a distance of 20.
			if(fence.GetComponent<MeshCollider>().Raycast(ray, out hit, 20)){
				box.transform.localScale=new Vector3(1.3f,1.3f,1);
				transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y,0);
				Messenger.Broadcast<GameObject>("cookFood",this.gameObject);
				setOnFence();
			}else{
				// The box returns at a speed of 20 units per second with OutCubic easing, and its
				// sorting orders and collider are restored only once it arrives.
				box.transform.DOLocalMove(save,20).SetSpeedBased(true).SetEase(Ease.OutCubic).OnComplete(delegate{
					setSortingOrderOrigin();
					box.GetComponent<BoxCollider>().enabled=true;
				});
			}
		}
	}
	void onDown(tk2dUIItem item){
		pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		isCheck = true;
	}
	//刷新盘子上放置的食物
	public void refleshFood(GameObject box,GameObject fence,int maxFood){
		this.box = box;
		this.fence = fence;
		this.maxFood = maxFood;
		// Takes the first maxFood children of the box, so both the box and foods need at least
		// maxFood entries.
		for (int i = 1; i <= maxFood; i++) {
			foods[i-1]=box.transform.GetChild(i-1).gameObject;
		}
		box.GetComponent<tk2dUIItem>().OnDownUIItem +=onDown;
		box.GetComponent<tk2dUIItem>().OnReleaseUIItem +=onUp;
		box.GetComponent<BoxCollider>().enabled = true;
		setRandomFood();
	}
	//设置对应盘子类型对应食物类型的个数
	void setRandomFood(){
		// Random.Range with ints excludes its upper bound. For five foods, a roll of 3 picks two
		// indices to destroy, which may be the same, so one or two are removed; a roll of 4
		// removes one, and a roll of 5 removes none. For four, three or two foods there is a
		// one-in-two chance that one random food is removed. Destroyed entries then compare equal
		// to null, which the loops below skip.
		switch (maxFood) {
		case 5:
			int r = Random.Range(3,6);
			if(r==3){
				r = Random.Range(1,6);
				Destroy(foods[r-1]);
				int r1 = Random.Range(1,6);
				Destroy(foods[r1-1]);
			}else if(r==4){
				r = Random.Range(1,6);
				Destroy(foods[r-1]);
			}else{

			}
			break;
		case 4:
			int r2 = Random.Range(1,3);
			if(r2==1){
				r2 = Random.Range(1,5);
				Destroy(foods[r2-1]);
			}
			break;
		case 3:
			int r3 = Random.Range(1,3);
			if(r3==1){
				r3 = Random.Range(1,4);
				Destroy(foods[r3-1]);
			}
			break;
		case 2:
			int r4 = Random.Range(1,3);
			if(r4==1){
				r4 = Random.Range(1,3);
				Destroy(foods[r4-1]);
			}
			break;
		case 1:
			break;
		default:
			break;
		}
	}
	void setSortingOrderMax(){
		for (int i = 1; i <= foods.Length; i++) {
			if(foods[i-1]!=null){
				// Raises each food's order by currentMaxOrder − 19, and setSortingOrderOrigin
				// subtracts the same amount. For example, with currentMaxOrder 30 an order of 21
				// becomes 32 and later returns to 21; this only holds if currentMaxOrder does not
				// change in between.
				foods[i-1].GetComponent<tk2dSprite>().SortingOrder=StaticValues.currentMaxOrder+foods[i-1].GetComponent<tk2dSprite>().SortingOrder-20+1;
			}
		}
	}
	void setSortingOrderOrigin(){
		for (int i = 1; i <= foods.Length; i++) {
			if(foods[i-1]!=null){
				foods[i-1].GetComponent<tk2dSprite>().SortingOrder=foods[i-1].GetComponent<tk2dSprite>().SortingOrder-StaticValues.currentMaxOrder+20-1;
			}
		}
	}
	//当盘子上的食物烹饪好时
	void setOnFence(){
		if (isGuide) {
			Messenger.Broadcast<GameObject[]>("onGuideDone1",foods);
			isGuide=false;
		}
		AudioManagerScript.getInstance ().playFoodPut ();
		AudioManagerScript.getInstance ().playFoodPut ();
		AudioManagerScript.getInstance ().playFoodPut ();
		AudioManagerScript.getInstance ().playFoodPut ();
		for (int i = 1; i <= foods.Length; i++) {
			if(foods[i-1]!=null){
				foods[i-1].GetComponent<Food>().setOnFence(fence);
			}
		}
		Destroy (box);
	}
	void onGuide(bool isShowGuide){
		if (isShowGuide) {
			isGuide=true;
			// In guide mode the box collider's centre is moved 4 units along −z, and the plate and
			// its foods go to the "up" layer. Turning guide mode off restores only the plate's own
			// layer.
			box.GetComponent<BoxCollider>().center+=new Vector3(0,0,-4);
			GetComponent<MeshRenderer>().sortingLayerName="up";
			for (int i = 1; i <= foods.Length; i++) {
				if(foods[i-1]!=null){
					foods[i-1].GetComponent<MeshRenderer>().sortingLayerName="up";
				}
			}
		} else {
			isGuide=false;
			GetComponent<MeshRenderer>().sortingLayerName="Default";

		}
	}
	void updateCheck(){
		Vector2 temp=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 tempPos = temp - pos;
		if(tempPos.y>0){
			// A drag starts when the upward movement exceeds 1.5 times the sideways movement. A
			// move of (0.2, 0.4) qualifies because 0.4 > 0.3, while (0.4, 0.4) does not. Downward
			// or zero movement resets the anchor point instead.
			if(tempPos.y>Mathf.Abs(tempPos.x)*1.5f){
				// The object's name from its fourth character onward must parse as an int, which
				// selects the item sound.
				AudioManagerScript.getInstance().playItem(int.Parse(gameObject.name.Substring(3,gameObject.name.Length-3)));
				box.GetComponent<tk2dUIItem>().ParentUIItem.Release();
				isCheck=false;
				isDrag=true;
				setSortingOrderMax();
				save=box.transform.localPosition;
				box.GetComponent<BoxCollider>().enabled=false;
			}else{

			}
		}else{
			pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
	void updateDrag(){
		pos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The Vector2 converts to a Vector3 with z = 0, so the box follows the pointer in world
		// space on the z = 0 plane.
		box.transform.position = pos ; 	
	}
}
