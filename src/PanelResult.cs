using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Shows the end-of-round result panel. Start takes over key input, saving the previous receiver in
/// caller, then adapts the layout and slides the panel into place. init builds one plate per entry
/// of StaticValues.resultDic and moves that entry's collected objects onto it. It scrolls the list
/// if it is longer than the visible area, then merges currentScore into a top-six table kept in
/// PlayerPrefs. The first A or Escape press reveals the text through onText and the second resets
/// the shared static state and loads "home"; onRetry does the same reset and loads "game".
/// </summary>
public class PanelResult : MonoBehaviour {
	public GameObject plateInstantiate;
	public tk2dUIScrollableArea scrollableArea;
	public GameObject content;
	GameObject caller;
	public GameObject text;
	public GameObject[] plates;
	public GameObject role1;
	public GameObject buttonRetry;
	public GameObject tx;
	public tk2dSprite star;
	public Color color;
	bool isShowText=false;
	float deltaTime;
	bool isTx=false;

	static TweenCallback cb;
	static TweenCallback cc;
	void Start () {
		setCurrentGO ();
		UIAdjustment ();
		init ();
	}
	void Update(){
		// deltaTime grows at twice real time and PingPong(t, 1) has a period of 2, so the star
		// fades fully in and out once per second. For example, alpha is 0.5 at 0.25 s, 1 at 0.5 s
		// and 0.5 again at 0.75 s.
		deltaTime+=2*Time.deltaTime;
		color.a=Mathf.PingPong(deltaTime,1);
		star.color=color;
	}
	void OnEnable(){
	}
	void OnDisable(){
	}
	void UIAdjustment(){
		if (UIadaptation.getXY ().x >= UIadaptation.getXY ().y) {
			// The panel always starts at y −7.68 and tweens over 0.4 s, after a 0.2 s delay, to
			// −7.68·(1−getOnly())/2, unlocking the screen when it arrives. With getOnly() = 0.8
			// the target is −0.768.
			transform.localPosition = new Vector3 (0, -7.68f, -4);
			transform.DOLocalMoveY (-7.68f * (1 - UIadaptation.getOnly ()) / 2, 0.4f).SetDelay (0.2f).OnComplete(delegate{
				LockScreen.getInstance().unlockAll();});
			text.transform.localPosition = new Vector3 (0,text.transform.localPosition.y*UIadaptation.getOnly(),0);
			scrollableArea.VisibleAreaLength *= UIadaptation.getOnly();
			buttonRetry.transform.localPosition = new Vector3 (buttonRetry.transform.localPosition.x,buttonRetry.transform.localPosition.y*UIadaptation.getOnly(),0);
			// Only plates[0] is scaled; the loop then stacks plates[1]..plates[5] 0.92 below the
			// plate before each one. If plates[0].y is 2, the next ones sit at 1.08 and 0.16.
			plates [0].transform.localPosition=new Vector3(plates[0].transform.localPosition.x,plates[0].transform.localPosition.y/UIadaptation.getOnly(),0); 
			for (int i = 2; i <= 6; i++) {
				plates [i-1].transform.localPosition=new Vector3(plates[i-1].transform.localPosition.x,plates[i-2].transform.localPosition.y-0.92f,0);
			}
			role1.transform.localPosition = new Vector3 (role1.transform.localPosition.x, role1.transform.localPosition.y/UIadaptation.getOnly(), 0);
		} else {
			// In this branch the panel slides all the way to y 0, and the plates' base position is
			// multiplied by getOnly() rather than divided.
			transform.localPosition = new Vector3 (0, -7.68f, -4);
			transform.DOLocalMoveY (0, 0.4f).SetDelay (0.2f).OnComplete(delegate{
				LockScreen.getInstance().unlockAll();});
			buttonRetry.transform.localPosition = new Vector3 (buttonRetry.transform.localPosition.x,buttonRetry.transform.localPosition.y/UIadaptation.getOnly(),0);
			star.transform.parent.localPosition = new Vector3 (star.transform.parent.localPosition.x*UIadaptation.getOnly(),star.transform.parent.localPosition.y,0);
			plates [0].transform.localPosition=new Vector3(plates[0].transform.localPosition.x,plates[0].transform.localPosition.y*UIadaptation.getOnly(),0); 
			for (int i = 2; i <= 6; i++) {
				plates [i-1].transform.localPosition=new Vector3(plates[i-1].transform.localPosition.x,plates[i-2].transform.localPosition.y-0.92f,0);
			}
		}
	}
	void setCurrentGO(){
		caller=keyMonitor.getInstance().CurrentReceiver;
		keyMonitor.getInstance ().CurrentReceiver = this.gameObject;
	}
	void onKeyCode(KeyCode kc){
		if(kc==KeyCode.A||kc==KeyCode.Escape){
			// isShowText is set only by onText, so the first press reveals the text and the second
			// leaves for the home scene.
			if(isShowText){
				// Each list is emptied before the dictionary is replaced, and the score and max
				// sorting order go back to their starting values of 0 and 20. onRetry performs the
				// same reset.
				if(StaticValues.resultDic.Count>0){
					foreach (KeyValuePair<int,List<GameObject>> item in StaticValues.resultDic) {
						item.Value.Clear();
					}
					StaticValues.resultDic.Clear();	
					StaticValues.resultDic=null;
					StaticValues.resultDic=new Dictionary<int, List<GameObject>>();
				}
				StaticValues.currentMaxOrder=20;
				StaticValues.currentScore=0;
				Application.LoadLevel("home");
			}else{
				onText();
			}
		}
	}
	void init(){
		AudioManagerScript.getInstance ().playLu (false);
		AudioManagerScript.getInstance ().closeFoodPut ();
		int i = 0;
		// With no results, a single plate labelled "*0" is shown, so i ends as 1 and the content
		// length below is 2.
		if (StaticValues.resultDic.Count <= 0) {
			i=1;
			GameObject p=Instantiate(plateInstantiate) as GameObject;
			p.transform.parent=content.transform;
			// Plates are spaced 2 units apart: i = 1 gives y −1.8 and i = 2 gives y −3.8. The
			// ContentLength of i·2 further down matches this spacing.
			p.transform.localPosition=new Vector3(-1.77f,-(i-1)*2-1.8f,0);
			p.transform.FindChild("num").GetComponent<tk2dTextMesh>().text="*0";
			// Each plate starts 8 units to the left and slides 8 units right with a delay of 0.3 +
			// i·0.3 s, so plate 1 moves at 0.6 s and plate 2 at 0.9 s.
			p.transform.localPosition -= new Vector3(8,0,0);
			p.transform.DOLocalMoveX(8,0.5f).SetRelative(true).SetDelay(0.3f+i*0.3f);
		}else{
			foreach (KeyValuePair<int,List<GameObject>> item in StaticValues.resultDic) {
				i++;
				GameObject p=Instantiate(plateInstantiate) as GameObject;
				p.transform.parent=content.transform;
				p.transform.localPosition=new Vector3(-1.77f,-(i-1)*2-1.8f,0);
				p.transform.FindChild("num").GetComponent<tk2dTextMesh>().text="*"+item.Value.Count.ToString();
				// The first object is centred on the plate and the rest are scattered within ±1 on
				// x and ±0.3 on y. Each is put on the "up" sorting layer and activated.
				for (int j = 1; j <= item.Value.Count; j++) {
					item.Value[j-1].transform.parent=p.transform;
					if(j==1){
						item.Value[j-1].transform.localPosition=new Vector3(0,0,0);
					}else{
						item.Value[j-1].transform.localPosition=new Vector3(Random.Range(-1.0f,1.0f),Random.Range(-0.3f,0.3f),0);
					}
					item.Value[j-1].GetComponent<Renderer>().sortingLayerName="up";
					item.Value[j-1].SetActive(true);
				}
				p.transform.localPosition -= new Vector3(8,0,0);
				p.transform.DOLocalMoveX(8,0.5f).SetRelative(true).SetDelay(0.3f+i*0.3f);
			}
		}
		scrollableArea.ContentLength = i * 2;
		// Y is how far the content overflows the visible area; the list scrolls up by that amount
		// after 1.1 s. For example, with 4 plates and a visible length of 5, it scrolls 3 units
		// over 0.9 s.
		float Y = scrollableArea.ContentLength - scrollableArea.VisibleAreaLength;
		if(Y>0){
			content.transform.DOLocalMoveY(Y,0.3f+(i-2)*0.3f).SetDelay(1.1f);
		}
		List<int> tops = new List<int> ();
		tops.Add (PlayerPrefs.GetInt ("bb_top1", 0));
		tops.Add (PlayerPrefs.GetInt ("bb_top2", 0));
		tops.Add (PlayerPrefs.GetInt ("bb_top3", 0));
		tops.Add (PlayerPrefs.GetInt ("bb_top4", 0));
		tops.Add (PlayerPrefs.GetInt ("bb_top5", 0));
		tops.Add (PlayerPrefs.GetInt ("bb_top6", 0));
		bool isNew = false;
		int tempP = 0;
		int tempIndex=0;
		// This performs a sorted insert into the six saved scores. The first slot whose score is
		// at most currentScore takes currentScore, every later slot takes the previous slot's old
		// value, and the sixth old value is dropped. For example, [50,40,30,0,0,0] with a score of
		// 45 becomes [50,45,40,30,0,0] with tempIndex 2. Because the comparison is >=, a tie ranks
		// above the existing equal score.
		for (int j = 1; j <= 6; j++) {
			if (!isNew) {
				if (StaticValues.currentScore >= tops [j-1]) {
					tempP = tops [j-1];
					tops[j-1]=StaticValues.currentScore;
					isNew=true;
					PlayerPrefs.SetInt ("bb_top"+j, StaticValues.currentScore);
					tempIndex=j;
				}
			}else{
				PlayerPrefs.SetInt ("bb_top"+j, tempP);
				int temp =tops[j-1];
				tops[j-1]=tempP;
				tempP=temp;
			}
		}
		for (int j = 1; j <= 6; j++) {
			plates[j-1].transform.FindChild("num").GetComponent<tk2dTextMesh>().text =tops[j-1].ToString();
		}
		// A tempIndex of 0 means the score did not reach the table. Rank 1 gets an endless yoyo
		// pulse, yellow text and tx placed on the plate, and it sets isTx so that onText plays the
		// new-score sounds; other ranks only turn yellow.
		if (tempIndex != 0) {
			if (tempIndex == 1) {
				plates [tempIndex - 1].transform.DOScale (new Vector3 (0.75f, 0.75f, 1), 0.5f).SetLoops(-1,LoopType.Yoyo);
				plates [tempIndex - 1].transform.FindChild ("num").GetComponent<tk2dTextMesh> ().color = Color.yellow;
				tx.transform.localPosition = plates [tempIndex - 1].transform.localPosition;
				isTx = true;
			} else {
				plates [tempIndex - 1].transform.FindChild ("num").GetComponent<tk2dTextMesh> ().color = Color.yellow;
			}
		}
	}
	void onText(){
		AudioManagerScript.getInstance ().playNext ();
		AudioManagerScript.getInstance ().playTop ();
		isShowText = true;
		// The text button is disabled so it cannot fire twice, and the screen stays locked until
		// the 0.2 s tween ends.
		text.GetComponent<tk2dButton> ().enabled = false;
		LockScreen.getInstance ().lockAll ();
		text.transform.DOLocalMoveY (0, 0.2f).OnComplete (delegate {
			LockScreen.getInstance().unlockAll();
			role1.GetComponent<tk2dSpriteAnimator>().Play();
			if(isTx){
				AudioManagerScript.getInstance ().playNewScore ();
				tx.SetActive(true);
				AudioManagerScript.getInstance ().playEffect (5);
			}else{

				AudioManagerScript.getInstance ().playEffect (4);
			}
		});
	}
	void onRetry(){
		AudioManagerScript.getInstance ().playButton ();
		if(StaticValues.resultDic.Count>0){
			foreach (KeyValuePair<int,List<GameObject>> item in StaticValues.resultDic) {
				item.Value.Clear();
			}
			StaticValues.resultDic.Clear();	
			StaticValues.resultDic=null;
			StaticValues.resultDic=new Dictionary<int, List<GameObject>>();
		}
		StaticValues.currentMaxOrder = 20;
		StaticValues.currentScore = 0;
		Application.LoadLevel ("game");
	}
	void onTouchDown(){
		// Stops the automatic scroll tween so that it does not fight a manual drag of the list.
		content.transform.DOKill ();
	}
}
