/// <summary>
/// Shared ad state: isNativeAd is set while a native ad panel is up, so only one shows at a
/// time; the panel clears it when closed.
/// </summary>
public class AdManager
{
	public static AdManager Instance = new AdManager ();

	public bool isNativeAd;
}
