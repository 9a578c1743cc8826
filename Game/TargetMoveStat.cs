using System;

/// <summary>
/// How a moving target travels: side to side at speed (metres a second) up to range from its
/// start.
/// </summary>
[Serializable]
public class TargetMoveStat
{
	public float speed;
	public float range;
}
