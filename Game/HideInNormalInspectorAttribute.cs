using System;

/// <summary>
/// Marks a public field as runtime state: it stays serialised but is shown only in the debug
/// inspector, not the normal one.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HideInNormalInspectorAttribute : Attribute
{
}
