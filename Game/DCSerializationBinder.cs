using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Lets the binary formatter build only what the game's data files hold: the game's own classes,
/// the obscured values, strings and primitives, Version and the collections they are kept in. Any
/// other type in received data is refused with a SerializationException.
/// </summary>
public class DCSerializationBinder : SerializationBinder
{
	static readonly Type[] collectionTypes = {
		typeof(Version), typeof(Hashtable), typeof(ArrayList), typeof(List<>), typeof(Dictionary<,>),
		typeof(EqualityComparer<>).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1")
	};

	public override Type BindToType(string assemblyName, string typeName)
	{
		Type type = Type.GetType(typeName + ", " + assemblyName);
		if (type == null || !IsDataType(type))
			throw new SerializationException("Type not allowed in data: " + typeName);
		return type;
	}

	static bool IsDataType(Type type)
	{
		if (type.IsArray)
			return IsDataType(type.GetElementType());
		if (type.IsGenericType)
		{
			foreach (Type argument in type.GetGenericArguments())
				if (!IsDataType(argument))
					return false;
			type = type.GetGenericTypeDefinition();
		}
		return type.IsPrimitive || type == typeof(string) || type.Assembly == typeof(DCFileData).Assembly
			|| type.Namespace == "CodeStage.AntiCheat.ObscuredTypes" || Array.IndexOf(collectionTypes, type) >= 0;
	}
}
