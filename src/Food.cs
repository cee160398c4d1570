/*
 * Drives one piece of food through cooking on a fence. setOnFence parents it, settles it fully
 * inside and starts a half-second onTime tick that cooks the current side. A tap flips it. A drop
 * fully off the fence onto an object named "done" scores it, and any partial drop slides it back.
 * setCokeStateRightNow turns the current side's time into a sprite suffix and smoke, and also
 * advances the isGuide states shared with onTouch, onRelease and moveToFence.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Food : MonoBehaviour{
	/// <summary>
	/// Local top vertices of the collider. Each is raycast toward the fence centre: the food counts
	/// as placed only when every ray is clear.
	/// </summary>
	private List<Vector3> vertices = new List<Vector3>();
	/// <summary>
	/// One-based position in vertices from which moveToFence resumes its per-update check, so
	/// earlier clear vertices are not retested; reset to 1 before each placement test.
	/// </summary>
	private int index = 1;
	/// <summary>
	/// True only while the food is settled and may be dragged, flipped or cooked; it is false while
	/// a tween is moving it.
	/// </summary>
	private bool isReady = false;
	private bool isHold = false;
	private Vector3 distance;
	public GameObject smokeInstantiate;
	public GameObject scoreInstantiate;
	private int foodType = 1;
	private Vector3 v3;
	private bool isCook = false;
	private GameObject fence;
	/// <summary>
	/// Current side, "a" or "b"; onTime adds cook time to this side, and face sprites include it in
	/// their name.
	/// </summary>
	private string AorB = "a";
	private string spriteName = string.Empty;
	/// <summary>
	/// Set per instance in Start to within 2.5 of the type's table values; t1 and t2 bound every
	/// cook band below.
	/// </summary>
	private float cookTime_t1;
	private float cookTime_t2;
	/// <summary>
	/// Seconds cooked on each side; currentTime mirrors the current side so setCokeStateRightNow
	/// reads a single value.
	/// </summary>
	private float currentTimeA;
	private float currentTimeB;
	private float currentTime = 0;
	private float cookScore;
	private bool isHaveFace = false;
	private Vector3 v3Click;
	private GameObject smoke = null;
	private bool isHaveLiao1 = false;
	private bool isHaveLiao2 = false;
	private bool isHaveLiao3 = false;
	/// <summary>
	/// Guide state: 0 means no guide, onGuide sets 1, and later steps move it through 2, -1, -2 or
	/// -3, and finally -4.
	/// </summary>
	public int isGuide = 0;
	private GameObject guideHand;
	private Vector3 done1V3;
	/// <summary>
	/// Cleared by onGuideShowLiaoDone; decides whether guide state -1 pauses at -2 or goes straight
	/// to -3.
	/// </summary>
	public bool isWaitLiao = true;

	// Use this for initialization
	void Start () {
		// Only vertices with positive local z are kept for the fence tests.
		Vector3[] verticesTmp = GetComponent<MeshCollider>().sharedMesh.vertices;
		for(int i = 1;i<=verticesTmp.Length;i++){
			if(verticesTmp[i-1].z > 0f){
				vertices.Add(verticesTmp[i-1]);
			}
		}

		string[] nameTmp = GetComponent<tk2dSprite>().CurrentSprite.name.Split('_');
		// The name is split on underscores. For "bb_food03_x_a", "food03" gives type 3 from
		// characters 4–5, the base becomes "bb_food03_x", and a fourth part marks a face and its
		// side.
		foodType = int.Parse(nameTmp[1].Substring(4,2));
		spriteName = "bb_food"+foodType.ToString("d2")+"_"+nameTmp[2];
		if(nameTmp.Length >= 4){
			isHaveFace = true;
			if(nameTmp[3].Equals("a")){
				AorB = "a";
			}
			else{
				AorB = "b";
			}
		}

		cookTime_t1 = StaticValues.cooktimeDic[foodType].T1 + UnityEngine.Random.Range(-2.5f,2.5f);
		cookTime_t2 = StaticValues.cooktimeDic[foodType].T2 + UnityEngine.Random.Range(-2.5f,2.5f);
		cookScore = StaticValues.cooktimeDic[foodType].Point1;
	}
	
	// Update is called once per frame
	void Update () {
		if(isHold){
			// The offset stored in onTouch keeps the grab point under the pointer, and z is kept
			// so dragging does not change depth.
			v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition) + distance;
			v3.z = transform.position.z;
			transform.position = v3;
		}
	}

	/// <summary>
	/// Works only when settled. It kills running tweens and puts the sprite above all others by
	/// bumping the shared StaticValues.currentMaxOrder. It then lifts the food to z -0.2, stores
	/// the start position for tap detection, and hides smoke and the guide hand.
	/// </summary>
	void onTouch(tk2dUIItem food){
		if(isReady){
			isHold = true;
			transform.DOKill();
			distance = food.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
			GetComponent<tk2dSprite>().SortingOrder = StaticValues.currentMaxOrder + 1;
			StaticValues.currentMaxOrder++;
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,-0.2f);
			v3Click = transform.position;
			if(smoke != null){
				smoke.SetActive(false);
			}
			if(isGuide == 2){
				if(guideHand != null){
					guideHand.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else if(isGuide == -4){
				if(guideHand != null){
					guideHand.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			
		}
	}

	void onRelease(){
		if(isReady){
			isHold = false;
			transform.parent = fence.transform;
			int hitCount = 0;
			int clearCount = 0;
			index = 1;
			// Equal x and y to three decimals means a tap. The food stays and sinks back, and it
			// flips only when isGuide is 0 or 2; in state 2 the tap also ends that guide step (-1)
			// and hides the hand.
			if(v3Click.x.ToString("f3").Equals(transform.position.x.ToString("f3")) 
			   && v3Click.y.ToString("f3").Equals(transform.position.y.ToString("f3"))){
				// A z offset of sortingOrder × 0.001 separates stacked food, e.g. order 12 moves
				// it 0.012 further along negative z.
				transform.localPosition += new Vector3(0,0,-GetComponent<tk2dSprite>().SortingOrder*0.001f);
				if(isGuide == 0){
					onFlip();
				}
				else if(isGuide == 1){
				
				}
				else if(isGuide == 2){
					guideHand.GetComponent<MeshRenderer>().enabled = true;
					isGuide = -1;
					guideHand.SetActive(false);
					onFlip();
				}
				else if(isGuide == -1){
 
				}
				else if(isGuide == -2){

				}
				else if(isGuide == -3){

				}
				else if(isGuide == -4){
					if(guideHand != null){
						guideHand.GetComponent<MeshRenderer>().enabled = true;
					}
				}
				return;
			}
			// Counts rays that meet the fence collider within 20 units; all, none or some hitting
			// picks the outcome below.
			foreach(Vector3 vertex in vertices){
				Ray ray = new Ray();
				ray.origin = transform.TransformPoint(vertex);
				ray.direction = transform.parent.position - transform.TransformPoint(vertex);
				RaycastHit hit;
				if(transform.parent.GetComponent<MeshCollider>().Raycast(ray,out hit,20f)){
					hitCount++;
				}
				else{
					clearCount++;
				}
			}

			// No vertex on the fence: the pointer is raycast, and an object named "done" takes the
			// food; anywhere else it slides back.
			if(hitCount == vertices.Count){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit,10f)){
					if(hit.collider.gameObject.name.Equals("done")){
						isReady = false;
						moveToDone(hit.collider.gameObject);
					}
					else{
						isReady = false;
						moveToFence();
					}
				}
				else{
					isReady = false;
					moveToFence();
				}
			}
			else if(clearCount == vertices.Count){
				// Every vertex clear: the food stays where dropped, becomes ready and redraws. In
				// guide states 2 and -4 the hand reappears, and in -4 it also restarts its loop.
				isReady = true;
				transform.localPosition += new Vector3(0,0,-GetComponent<tk2dSprite>().SortingOrder*0.001f);
				if(isGuide == 2){
					if(guideHand != null){
						guideHand.GetComponent<MeshRenderer>().enabled = true;
					}
				}
				else if(isGuide == -4){
					if(guideHand != null){
						guideHand.GetComponent<MeshRenderer>().enabled = true;
						loopHand();
					}
				}
				setCokeStateRightNow();
			}
			else{
				// Straddling the edge: slide toward the centre until clear.
				isReady = false;
				moveToFence();
			}
		}
	}


	void onFlip(){
		if(isReady){

			// Switches side, loads that side's own time into currentTime, mirrors the food
			// horizontally and redraws; faceless food changes only its cook suffix.
			AudioManagerScript.getInstance().playFoodPick();
			if(AorB.Equals("a")){
				AorB = "b";
				currentTime = currentTimeB;
				if(isHaveFace){
					GetComponent<tk2dSprite>().SetSprite(spriteName+"_"+AorB);
				}
				else{
				}
			}
			else{
				AorB = "a";
				currentTime = currentTimeA;
				if(isHaveFace){
					GetComponent<tk2dSprite>().SetSprite(spriteName+"_"+AorB);
				}
				else{
				}
			}
			transform.localScale = new Vector3(-1f*transform.localScale.x,transform.localScale.y,transform.localScale.z);
			setCokeStateRightNow();
		}
	}

	void onClick(){
		
	}

	/// <summary>
	/// Each onLiao method acts at most once per food: it plays a sound and floats a self-destroying
	/// "+6"; getScore adds 6 per flag.
	/// </summary>
	void onLiao1(){
		if(!isHaveLiao1){
			AudioManagerScript.getInstance().playFoodPut();
			isHaveLiao1 = true;
			GameObject scoreText = Instantiate(scoreInstantiate) as GameObject;
			scoreText.GetComponent<tk2dTextMesh>().text = "+6";
			scoreText.transform.position = transform.position + new Vector3(0,0.2f,0);
			scoreText.transform.DOLocalMoveY(0.5f,0.4f).SetRelative().OnComplete(()=>{
				Destroy(scoreText);
			});
		}
	}

	void onLiao2(){
		if(!isHaveLiao2){
			AudioManagerScript.getInstance().playFoodPut();
			isHaveLiao2 = true;
			GameObject scoreText = Instantiate(scoreInstantiate) as GameObject;
			scoreText.GetComponent<tk2dTextMesh>().text = "+6";
			scoreText.transform.position = transform.position + new Vector3(0,0.2f,0);
			scoreText.transform.DOLocalMoveY(0.5f,0.4f).SetRelative().OnComplete(()=>{
				Destroy(scoreText);
			});
		}
	}

	void onLiao3(){
		if(!isHaveLiao3){
			// In guide mode this one also reports guide step 4.
			if(isGuide != 0){
				Messenger.Broadcast("onGuideDone4");
			}
			AudioManagerScript.getInstance().playFoodPut();
			isHaveLiao3 = true;
			GameObject scoreText = Instantiate(scoreInstantiate) as GameObject;
			scoreText.GetComponent<tk2dTextMesh>().text = "+6";
			scoreText.transform.position = transform.position + new Vector3(0,0.2f,0);
			scoreText.transform.DOLocalMoveY(0.5f,0.4f).SetRelative().OnComplete(()=>{
				Destroy(scoreText);
			});
		}
	}

	/// <summary>
	/// Disables further touches, reparents the food to "done" and resets its scale to unit size,
	/// keeping any mirror. It then removes the collider, scores the food and broadcasts
	/// onReceiveFood with the object, the score and the type.
	/// </summary>
	void moveToDone(GameObject done){
		if(guideHand != null){
			guideHand.SetActive(false);
		}
		GetComponent<tk2dUIItem>().enabled = false;
		transform.parent = done.transform;
		// Food 0.9 or more from the centre is first tweened to radius 0.9 in the same direction,
		// e.g. local (1.2, 0.9, 0) goes to (0.72, 0.54, 0), and is scored when the tween ends;
		// nearer food is scored at once.
		if(Vector3.Distance(transform.localPosition,Vector3.zero) >= 0.9f){
			if(transform.localScale.x < 0f){
				transform.DOScale(new Vector3(-1f,1f,1f),0.2f);
			}
			else{
				transform.DOScale(new Vector3(1f,1f,1f),0.2f);
			}
			transform.DOLocalMove(transform.localPosition.normalized*0.9f,0.2f).OnComplete(()=>{
				Destroy(GetComponent<MeshCollider>());
				int tmpScore = getScore();
				AudioManagerScript.getInstance().playScore();
				if(isGuide != 0){
					Messenger.Broadcast("onGuideDoneAll");
				}
				Messenger.Broadcast<GameObject,int,int>("onReceiveFood",gameObject,tmpScore,foodType);
				GameObject scoreText = Instantiate(scoreInstantiate) as GameObject;
				scoreText.GetComponent<tk2dTextMesh>().text = "+"+tmpScore.ToString();
				scoreText.transform.position = transform.position+new Vector3(-1,0,0);
				scoreText.transform.DOLocalMoveY(0.5f,0.3f).SetRelative().OnComplete(()=>{
					Destroy(scoreText);
				});
			});
		}
		else{
			if(isGuide != 0){
				Messenger.Broadcast("onGuideDoneAll");
			}
			if(transform.localScale.x < 0f){
				transform.DOScale(new Vector3(-1f,1f,1f),0.2f);
			}
			else{
				transform.DOScale(new Vector3(1f,1f,1f),0.2f);
			}
			Destroy(GetComponent<MeshCollider>());
			int tmpScore = getScore();
			AudioManagerScript.getInstance().playScore();
			Messenger.Broadcast<GameObject,int,int>("onReceiveFood",gameObject,tmpScore,foodType);
			GameObject scoreText = Instantiate(scoreInstantiate) as GameObject;
			scoreText.GetComponent<tk2dTextMesh>().text = "+"+tmpScore.ToString();
			scoreText.transform.position = transform.position+new Vector3(-1,0,0);
			scoreText.transform.DOLocalMoveY(0.5f,0.3f).SetRelative().OnComplete(()=>{
				Destroy(scoreText);
			});
		}
	}

	void moveToFence(){
		// Moves toward the fence centre at 8 units per second. On each update it raycasts the
		// remaining vertices, and as soon as none hits, the tween is killed, so the food stops
		// just inside the edge rather than at the centre.
		transform.DOLocalMove(new Vector3(0f,0f,-0.2f),8).SetSpeedBased().OnUpdate(()=>{
			bool isClear = true;
			// Breaks at the first vertex still hitting; index keeps the last clear one for the
			// next update.
			for(int i = index;i<=vertices.Count;i++){
				Ray ray = new Ray();
				ray.origin = transform.TransformPoint(vertices[i-1]);
				ray.direction = transform.parent.position - transform.TransformPoint(vertices[i-1]);
				RaycastHit hit;
				if(transform.parent.GetComponent<MeshCollider>().Raycast(ray,out hit,20f)){
					isClear = false;
					break;
				}
				else{
					index = i;
				}
			}
			if(isClear){
				if(isGuide == 2){
					if(guideHand != null){
						guideHand.GetComponent<MeshRenderer>().enabled = true;
					}
				}
				else if(isGuide == -4){
					if(guideHand != null){
						guideHand.GetComponent<MeshRenderer>().enabled = true;
						loopHand();
					}
				}
				transform.DOKill();
				isReady = true;
				transform.localPosition += new Vector3(0,0,-GetComponent<tk2dSprite>().SortingOrder*0.001f);
				setCokeStateRightNow();
			}
			else{
			}
		});
	}

	void moveToSpread(Vector3 v3){
		// Nudges the food 0.2 to 0.4 units along the direction of its local position from before
		// setOnFence reparented it, then marks it ready; onTime adds nothing until then.
		Vector3 targetPosition = v3.normalized * UnityEngine.Random.Range(0.2f,0.4f) + transform.localPosition;
		targetPosition.z = -0.2f;
		transform.DOLocalMove(targetPosition,0.2f).SetEase(Ease.OutCubic).OnComplete(()=>{
			isReady = true;
			transform.localPosition += new Vector3(0,0,-GetComponent<tk2dSprite>().SortingOrder*0.001f);
		});
	}

	/// <summary>
	/// Each side scores by its own time in six bands: nothing below t1/3, then a third, two thirds,
	/// the full Point1 up to a third of the way from t1 to t2, then two thirds, a third, and
	/// nothing from t2. With Point1 30, t1 10 and t2 16, side A at 11 gives 30, side B at 5 gives
	/// 10, and one flag makes 46.
	/// </summary>
	private int getScore(){
		int liaoTmpScore = 0;
		float AfoodTmpScore = 0f;
		if(currentTimeA < cookTime_t1/3){
			AfoodTmpScore = 0f;
		}else if(currentTimeA < (cookTime_t1/3f*2f)){
			AfoodTmpScore = cookScore/3f;
		}else if(currentTimeA < cookTime_t1){
			AfoodTmpScore = cookScore*2f/3f;
		}else if(currentTimeA < cookTime_t1+(cookTime_t2-cookTime_t1)/3f){
			AfoodTmpScore = cookScore;
		}else if(currentTimeA < (cookTime_t1+(cookTime_t2-cookTime_t1)/3f*2f)){
			AfoodTmpScore = cookScore*2f/3f;
		}else if(currentTimeA < cookTime_t2){
			AfoodTmpScore = cookScore/3f;
		}else if(currentTimeA >= cookTime_t2){
			AfoodTmpScore = 0f;
			if(AorB.Equals("a")){
				// Integer Random.Range(1,100) returns 1 to 99, so the sound plays on 20 of 99
				// draws, only for a side past t2 that is also the current side.
				if(UnityEngine.Random.Range(1,100) >= 80){
					AudioManagerScript.getInstance().playEffect(6);
				}
			}
		}

		float BfoodTmpScore = 0f;
		if(currentTimeB < cookTime_t1/3){
			BfoodTmpScore = 0f;
		}else if(currentTimeB < (cookTime_t1/3f*2f)){
			BfoodTmpScore = cookScore/3f;
		}else if(currentTimeB < cookTime_t1){
			BfoodTmpScore = cookScore*2f/3f;
		}else if(currentTimeB < cookTime_t1+(cookTime_t2-cookTime_t1)/3f){
			BfoodTmpScore = cookScore;
		}else if(currentTimeB < (cookTime_t1+(cookTime_t2-cookTime_t1)/3f*2f)){
			BfoodTmpScore = cookScore*2f/3f;
		}else if(currentTimeB < cookTime_t2){
			BfoodTmpScore = cookScore/3f;
		}else if(currentTimeB >= cookTime_t2){
			BfoodTmpScore = 0f;
			if(AorB.Equals("b")){
				if(UnityEngine.Random.Range(1,100) >= 80){
					AudioManagerScript.getInstance().playEffect(6);
				}
			}
		}
		if(isHaveLiao1){
			liaoTmpScore += 6;
		}
		if(isHaveLiao2){
			liaoTmpScore += 6;
		}
		if(isHaveLiao3){
			liaoTmpScore += 6;
		}
		// Side scores are added before truncating, so 10.5 + 10.5 gives 21.
		return (int)(AfoodTmpScore+BfoodTmpScore) + liaoTmpScore;
	}

	/// <summary>
	/// Applies getScore's six bands to currentTime to pick the suffix (none, then _t1 to _t6). From
	/// _t4 on, a smoke child is shown; it is created once and reused.
	/// </summary>
	private void setCokeStateRightNow(){
		string text = string.Empty;
		if(currentTime < cookTime_t1/3f){
			text = string.Empty;
			if(smoke != null){
				smoke.SetActive(false);
			}
		}else if(currentTime < (cookTime_t1/3f*2f)){
			text = "_t1";
			if(smoke != null){
				smoke.SetActive(false);
			}
			// In guide state -1, on reaching _t1 the food either pauses at -2, where onTime stops
			// counting, or moves to -3 if isWaitLiao is already cleared.
			if(isGuide == -1){
				if(isWaitLiao){
					isGuide = -2;
					Messenger.Broadcast<GameObject>("onGuideDone3",gameObject);
				}
				else{
					isGuide = -3;
				}
			}
		}else if(currentTime < cookTime_t1){
			text = "_t2";
			if(smoke != null){
				smoke.SetActive(false);
			}
		}else if(currentTime < cookTime_t1+(cookTime_t2-cookTime_t1)/3f){
			text = "_t3";
			if(smoke != null){
				smoke.SetActive(false);
			}
			// In state 1 the hand appears and the state becomes 2. In state -3 the food reports
			// step 5 and the mirrored hand starts looping toward done1V3.
			if(isGuide == 1){
				guideHand.SetActive(true);
				isGuide = 2;
			}
			else if (isGuide == -3){
				Messenger.Broadcast("onGuideDone5");
				isGuide = -4;
				guideHand.SetActive(true);
				guideHand.transform.localScale = new Vector3(-guideHand.transform.localScale.x,guideHand.transform.localScale.y,1f);
				loopHand();
			}
		}else if(currentTime < (cookTime_t1+(cookTime_t2-cookTime_t1)/3f*2f)){
			text = "_t4";
			if(smoke != null){
				smoke.SetActive(true);
			}else{
				smoke = Instantiate(smokeInstantiate) as GameObject;
				smoke.transform.parent = transform;
				smoke.transform.localPosition = Vector3.zero;
			}
		}else if(currentTime < cookTime_t2){
			text = "_t5";
			if(smoke != null){
				smoke.SetActive(true);
			}else{
				smoke = Instantiate(smokeInstantiate) as GameObject;
				smoke.transform.parent = transform;
				smoke.transform.localPosition = Vector3.zero;
			}
		}else if(currentTime >= cookTime_t2){
			text = "_t6";	
			// Once both sides are past t2, the onTime tick stops; after that, only flips and drops
			// redraw the food.
			if(currentTimeA >= cookTime_t2 && currentTimeB >= cookTime_t2){
				CancelInvoke("onTime");
			}
			if(smoke != null){
				smoke.SetActive(true);
			}else{
				smoke = Instantiate(smokeInstantiate) as GameObject;
				smoke.transform.parent = transform;
				smoke.transform.localPosition = Vector3.zero;
			}
		}
		
		if(isHaveFace){
			GetComponent<tk2dSprite>().SetSprite(spriteName+"_"+AorB+text);
		}
		else{
			GetComponent<tk2dSprite>().SetSprite(spriteName+text);
		}
	}

	/// <summary>
	/// Remembers the fence, reparents to it, raises StaticValues.currentMaxOrder to at least this
	/// sprite's order, and runs the vertex test. Every path starts the 0.5 s onTime tick, so
	/// cooking begins only after this call.
	/// </summary>
	public void setOnFence(GameObject target){
		fence = target;
		Vector3 tmpPosition = transform.localPosition;
		transform.parent = fence.transform;
		if(StaticValues.currentMaxOrder < GetComponent<tk2dSprite>().SortingOrder){
			StaticValues.currentMaxOrder = GetComponent<tk2dSprite>().SortingOrder;
		}
		int hitCount = 0;
		int clearCount = 0;

		index = 1;
		foreach(Vector3 vertex in vertices){
			Ray ray = new Ray();
			ray.origin = transform.TransformPoint(vertex);
			ray.direction = transform.parent.position - transform.TransformPoint(vertex);
			RaycastHit hit;
			if(transform.parent.GetComponent<MeshCollider>().Raycast(ray,out hit,20f)){
				hitCount++;
			}
			else{
				clearCount++;
			}
		}
		if(hitCount == vertices.Count){
			moveToFence();
			InvokeRepeating("onTime",0f,0.5f);
		}
		else if(clearCount == vertices.Count){
			// Fully on the fence: spread outward instead of sliding to the centre.
			moveToSpread(tmpPosition);
			InvokeRepeating("onTime",0f,0.5f);
		}
		else{
			moveToFence();
			InvokeRepeating("onTime",0f,0.5f);
		}
	}

	/// <summary>
	/// Adds 0.5 to the current side each tick while the food is ready, not held and not paused at
	/// guide state -2.
	/// </summary>
	private void onTime(){
		if(!isHold && isReady && isGuide != -2){
			if(AorB.Equals("a")){
				currentTimeA += 0.5f;
				currentTime = currentTimeA;
			}
			else{
				currentTimeB += 0.5f;
				currentTime = currentTimeB;
			}
			setCokeStateRightNow();
		}
	}

	/// <summary>
	/// Parents the hidden hand to the food and enters state 1; done1V3 is the world point loopHand
	/// moves toward.
	/// </summary>
	public void onGuide(GameObject hand,Vector3 done1V3){
		this.done1V3 = done1V3;
		isGuide = 1;
		hand.transform.parent = transform;
		hand.transform.localPosition = new Vector3(0f,0f,0f);
		hand.SetActive(false);
		guideHand = hand;
	}

	public void onGuideShowLiaoDone(){
		isWaitLiao = false;
		if(isGuide == -2){
			isGuide = -3;
		}
	}

	/// <summary>
	/// Resets the hand to the food's centre on frame 5 and moves it to done1V3 at 6 units per
	/// second, calling itself on arrival.
	/// </summary>
	private void loopHand(){
		guideHand.transform.DOKill();
		guideHand.transform.localPosition = new Vector3(0f,0f,0f);
		guideHand.GetComponent<tk2dSpriteAnimator>().Stop();
		guideHand.GetComponent<tk2dSpriteAnimator>().SetFrame(5);
		guideHand.transform.DOMove(done1V3,6f).SetSpeedBased().OnComplete(()=>{
			loopHand();
		});
	}
}
