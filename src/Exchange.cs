/// <summary>
/// The two sound settings, read by PanelHome from PlayerPrefs.
/// </summary>
public class Exchange {
	public static bool isBGSound = true;
	public static bool isEffect = true;
}
