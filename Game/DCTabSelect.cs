/// <summary>
/// The DCTab driven by DCButtonToTabSelect buttons.
/// </summary>
public class DCTabSelect : DCTab
{
}
