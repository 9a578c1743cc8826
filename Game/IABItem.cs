/*
 * Serializable in-app item record with one id per store and an obscured int state that is hidden
 * from the normal inspector.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class IABItem
{
	public string GPItemID;
	public string IOSItemID;
	[HideInNormalInspector]
	public ObscuredInt state;
}
