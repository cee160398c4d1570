//单例类
public class LockScreen {
	private static LockScreen ls = new LockScreen();
	public static LockScreen getInstance(){
		return ls;
	}
	/// <summary>
	/// Turns the toolkit's touch input off until unlockAll.
	/// </summary>
	public void lockAll(){
		tk2dUIManager.Instance.InputEnabled = false;
	}
	public void unlockAll(){
		tk2dUIManager.Instance.InputEnabled = true;
	}
}
