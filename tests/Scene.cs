// Test helpers: every test runs on the scene the Player builds, in a data folder of its own.
using System;
using System.IO;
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
}
