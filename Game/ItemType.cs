/// <summary>
/// Equipment slots; bow to character are 1 to 6, the EquipRoom tab order. Names are shown in
/// upper case when nothing is equipped.
/// </summary>
public enum ItemType
{
	None,
	bow,
	arrow,
	bowString,
	quiver,
	glove,
	character,
}
