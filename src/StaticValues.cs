using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cooking thresholds of one food type: a side is perfect from T1 seconds and burnt at T2, and
/// Point1 is the score of a perfect side.
/// </summary>
public class CookTime {
	public float T1;
	public float T2;
	public float Point1;
	public CookTime(float t1,float t2,float point1){
		T1 = t1;
		T2 = t2;
		Point1 = point1;
	}
}

/// <summary>
/// The state of a round, kept across scene loads: PanelResult resets it when the round is left.
/// </summary>
public class StaticValues {
	public static Dictionary<int,CookTime> cooktimeDic = new Dictionary<int,CookTime>(){
		{1,new CookTime(30f,60f,9f)},
		{2,new CookTime(20f,40f,6f)},
		{3,new CookTime(24f,48f,12f)}
	};
	public static int currentMaxOrder = 20;
	public static Dictionary<int,List<GameObject>> resultDic = new Dictionary<int,List<GameObject>>();
	public static int currentScore = 0;
}
