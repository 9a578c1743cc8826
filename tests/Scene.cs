// Test helpers: every test runs on the scene the Player builds, in a data folder of its own.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "archery-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>The start scene on a new, empty data folder, after its first frame.</summary>
	public static string Start()
	{
		string path = NewDataPath();
		StartScene.Build(path);
		Engine.Frame();
		return path;
	}

	public static void NoErrors()
	{
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// An object as the scene holds it under the parent (UIAnchor if none), still inactive, its
	/// fields filled by the scene builder.
	/// </summary>
	public static T Add<T>(GameObject parent = null) where T : Component
	{
		GameObject obj = StartScene.Add(parent ?? StartScene.UIAnchor, typeof(T).Name, null);
		obj.SetActive(false);
		return StartScene.Wire(obj.AddComponent<T>());
	}

	/// <summary>The object added as above, set up, then shown.</summary>
	public static T Show<T>(GameObject parent = null, Action<T> setup = null) where T : Component
	{
		T component = Add<T>(parent);
		setup?.Invoke(component);
		component.gameObject.SetActive(true);
		return component;
	}

	/// <summary>
	/// The game scene's target stand: a ring face of radius 0.5 with its collider and tagged center,
	/// the animal, and the bonus round's 30 piles.
	/// </summary>
	public static TargetProvider Targets(GameObject parent)
	{
		return Show<TargetProvider>(parent, targets =>
		{
			StartScene.Wire(targets.ringTarget.gameObject.AddComponent<TargetControl>()).center.tag = "TargetCenter";
			targets.ringTarget.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
			for (int i = 0; i < 30; i++)
				StartScene.Add(targets.bonusPiles.gameObject, "pile" + i, null, typeof(Rigidbody)).transform.localPosition = new Vector3(i, 0, 0);
			targets.bonusPiles.gameObject.AddComponent<DetectStable>().stableEvent = "STABLE";
		});
	}

	/// <summary>The numbers of a space-separated list.</summary>
	public static float[] Values(string list)
	{
		return list.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
	}
}
