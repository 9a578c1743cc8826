// The start program: builds the start scene on the data folder and plays the engine loop.
// Standard input: "back" is the device's back key, "yes" / "no" answer the open dialog.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public class Program
{
	static void Main(string[] args)
	{
		string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "save";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
				dataPath = args[i + 1];
			else if (args[i] == "--time-server")
				SettingData.Instance.timeServer = args[i + 1];
		}
		StartScene.Build(Path.GetFullPath(dataPath));
		UserData save = DataClass.Instance.userData;
		Debug.Log(string.Format("save loaded: coins {0}, attendance day {1}, slot 0 claimable {2}, seasons unlocked: single {3}, duel {4}, hunting {5}",
			save.CoinNum, (int)save.attendanceCount, (bool)save.attRewardGetTable[0],
			save.recordData.singleSeasonInfo.FindAll(s => s.isUnlock).Count, save.recordData.dualSeasonInfo.FindAll(s => s.isUnlock).Count,
			save.recordData.huntingSeasonInfo.FindAll(s => s.isUnlock).Count));

		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Enqueue(line.Trim()); });
		reader.IsBackground = true;
		reader.Start();

		while (!Engine.QuitRequested)
		{
			string command;
			if (lines.TryDequeue(out command))
				Command(command);
			Engine.Frame();
			Thread.Sleep(16);
		}
	}

	public static void Command(string command)
	{
		if (command == "back")
			Input.PressKey(KeyCode.Escape);
		else if (command == "yes" || command == "no")
			Answer(command == "yes");
	}

	/// <summary>
	/// Presses a button of the open dialog: a native pop-up first, else the newest dialog under UIAnchor.
	/// </summary>
	public static void Answer(bool yes)
	{
		if (AndroidPopUpBase.open.Count > 0)
		{
			AndroidPopUpBase.open[AndroidPopUpBase.open.Count - 1].Answer(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
			return;
		}
		Transform anchor = StartScene.UIAnchor.transform;
		for (int i = anchor.childCount - 1; i >= 0; i--)
		{
			GameObject dialog = anchor.GetChild(i).gameObject;
			if (dialog.activeSelf && dialog.GetComponent<Dialogue>() != null)
			{
				dialog.SendMessage("ButtonActSelect", yes ? 0 : 1);
				return;
			}
		}
	}
}
