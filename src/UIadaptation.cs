using UnityEngine;

/// <summary>
/// The layout is made for 1024 x 768. getXY gives the screen's size over that in each direction;
/// getOnly the smaller of the two over the larger, 1 at the design size.
/// </summary>
public class UIadaptation {
	public static Vector2 getXY(){
		return new Vector2(Screen.width/1024f,Screen.height/768f);
	}
	public static float getOnly(){
		Vector2 xy = getXY();
		return xy.x < xy.y ? xy.x/xy.y : xy.y/xy.x;
	}
}
