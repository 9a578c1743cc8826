using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootsFromTheShippedSave()
	{
		Scene.Start();
		Engine.Run(2);
		UserData save = DataClass.Instance.userData;
		Assert.Equal(0, save.CoinNum);
		Assert.Equal(1, (int)save.attendanceCount);
		Assert.True(save.attRewardGetTable[0]);
		Assert.Contains("aw01", save.currentEquippedItem);
		Assert.True(save.recordData.singleSeasonInfo[0].isUnlock && save.recordData.singleSeasonInfo[0].roundInfo[0].isUnlock);
		Assert.False(save.recordData.singleSeasonInfo[1].isUnlock);
		Assert.True(save.recordData.dualSeasonInfo[0].isUnlock && save.recordData.huntingSeasonInfo[0].isUnlock);
		Assert.NotNull(GameControl.Instance);
		Assert.NotNull(DCAchievementManager.Instance);
		Assert.NotEqual(0, save.firstPlayTime);
		Scene.NoErrors();
	}

	[Fact]
	public void SecondManagersAndOnesOutsideTheStartSceneDestroyThemselves()
	{
		Scene.Start();
		Engine.Run(1);
		DataClass first = DataClass.Instance;
		GameObject copy = StartScene.Add(StartScene.Root, "copy", null, typeof(DataClass), typeof(GameControl), typeof(SocialManager), typeof(GameObjectProvider));
		Engine.Run(2);
		Assert.True(copy == null);
		Assert.Same(first, DataClass.Instance);

		StartScene.Root.tag = "Untagged";
		DataClass.Instance = null;
		GameObject outside = new GameObject("outside");
		outside.AddComponent<DataClass>();
		Engine.Run(1);
		Assert.True(outside == null);
		Assert.Null(DataClass.Instance);
	}

	[Fact]
	public void CoinsAndAchievementsSavedInOneRunAreThereOnTheNext()
	{
		string path = Scene.Start();
		SocialManager.Instance.SignToSocial();
		DataClass.Instance.userData.CoinNum = 1234;
		DataClass.Instance.SaveUserData();
		DCAchievementEntity beating = DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry");
		beating.Increase(3);
		DCAchievementManager.Instance.SaveAchiveListData();

		StartScene.Build(path);
		Engine.Run(1);
		Assert.Equal(1234, DataClass.Instance.userData.CoinNum);
		Assert.Equal(3, DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry").currentStep);

		// Progress made after a restart is saved too.
		SocialManager.Instance.SignToSocial();
		DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry").Increase(4);
		DCAchievementManager.Instance.GetAchieveEntityByName("lucky_number").Increase(1);
		DCAchievementManager.Instance.SaveAchiveListData();
		StartScene.Build(path);
		Engine.Run(1);
		Assert.Equal(7, DCAchievementManager.Instance.GetAchieveEntityByName("beating_rivalry").currentStep);
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("lucky_number").isComplete);
		Scene.NoErrors();
	}

	[Fact]
	public void AReturnOnTheNextDayAdvancesTheAttendanceStreakToThreeAndSeven()
	{
		string path = Scene.Start();
		foreach (int count in new[] { 2, 6 })
		{
			DataClass.Instance.userData.lastAttendanceDate = DateTime.Today.AddDays(-1).ToOADate();
			DataClass.Instance.userData.attendanceCount = count;
			DataClass.Instance.SaveUserData();

			// A new process: no achievement manager has started yet.
			DCAchievementManager.Instance = null;
			StartScene.Build(path);
			UserData save = DataClass.Instance.userData;
			Assert.Equal(count + 1, (int)save.attendanceCount);
			Assert.True(save.attRewardGetTable[count]);
			// Not signed in, the attendance achievements do not count.
			Assert.Equal(0, DCAchievementManager.Instance.GetAchieveEntityByName(count == 2 ? "unremitting_efforts" : "great_effort").currentStep);
		}
		Scene.NoErrors();
	}

	[Fact]
	public void TheInnerSaveHandsOverItsCoinsOnce()
	{
		DCFileManager.userID = "archery-test-" + Guid.NewGuid().ToString("N") + "-";
		string innerFile = DCFileManager.internalPath + "/" + DCFileManager.userID + "userData.bytes";
		try
		{
			UserData inner = DCFileManager.DecryptAndDeserializeFromTextAsset<DCFileData>("data/userData").FileBody as UserData;
			inner.coinNum = 50;
			DCFileManager.EncryptAndSerialize(innerFile, new DCFileData("userData", inner));
			StartScene.Build(Scene.NewDataPath());
			Assert.Equal(50, DataClass.Instance.userData.CoinNum);
			Assert.Equal(0, (DCFileManager.DecryptAndDeserialize<DCFileData>(innerFile).FileBody as UserData).CoinNum);
		}
		finally
		{
			DCFileManager.userID = string.Empty;
			System.IO.File.Delete(innerFile);
		}
	}

	[Fact]
	public void ANewerSaveShowsTheVersionErrorAndNoQuits()
	{
		string path = Scene.Start();
		DataClass.Instance.userData.version = 5;
		DCFileManager.writeCacheFile("userData");

		StartScene.Build(path);
		Assert.Single(AndroidPopUpBase.open);
		Assert.Equal("Version Error", AndroidPopUpBase.open[0].title);
		Program.Answer(false);
		Engine.Run(2);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TransferredDataIsReadBackAsTheGamesDataOnly()
	{
		Scene.Start();
		DataClass.Instance.userData.CoinNum = 77;
		DCFileManager.FromString(DCFileManager.ObjectToByteArray("userData"));
		string sent = Convert.ToBase64String(DCFileManager.ToByteArray(DCFileManager.GetDCFileData("userData")));
		Assert.Equal(77, (DCFileManager.StringToObject<DCFileData>(sent).FileBody as UserData).CoinNum);
		string other = Convert.ToBase64String(DCFileManager.ToByteArray(new System.Text.StringBuilder("text")));
		Assert.Throws<System.Runtime.Serialization.SerializationException>(() => DCFileManager.StringToObject<object>(other));
	}

	[Fact]
	public void FileVersionControlOverwritesAppendsAndUpdates()
	{
		DCFileData overwrite = new DCFileData(new Version(1, 0, 0), "a", DCFileVersionControlType.noControl, new List<string> { "old" });
		overwrite.versionControl(new DCFileData(new Version(2, 0, 0), "a", DCFileVersionControlType.overwrite, new List<string> { "new" }));
		Assert.Equal("new", ((List<string>)overwrite.FileBody)[0]);
		Assert.Equal(new Version(2, 0, 0), overwrite.version);

		Hashtable mine = new Hashtable { { "kept", 1 }, { "gone", 2 } };
		DCFileData append = new DCFileData(new Version(1, 0, 0), "b", DCFileVersionControlType.noControl, mine);
		append.versionControl(new DCFileData(new Version(2, 0, 0), "b", DCFileVersionControlType.append, new Hashtable { { "kept", 9 }, { "added", 3 } }));
		Assert.Equal(1, mine["kept"]);
		Assert.Equal(3, mine["added"]);
		Assert.Equal(2, mine["gone"]);

		Hashtable old = new Hashtable { { "kept", 1 }, { "gone", 2 } };
		DCFileData update = new DCFileData(new Version(1, 0, 0), "c", DCFileVersionControlType.noControl, old);
		update.versionControl(new DCFileData(new Version(2, 0, 0), "c", DCFileVersionControlType.update, new Hashtable { { "kept", 9 }, { "added", 3 } }));
		Assert.Equal(1, old["kept"]);
		Assert.Equal(3, old["added"]);
		Assert.False(old.ContainsKey("gone"));

		Dictionary<string, Hashtable> tables = new Dictionary<string, Hashtable> { { "kept", new Hashtable { { "a", 1 }, { "gone", 2 } } }, { "gone", new Hashtable() } };
		DCFileData dictionary = new DCFileData(new Version(1, 0, 0), "e", DCFileVersionControlType.noControl, tables);
		dictionary.versionControl(new DCFileData(new Version(2, 0, 0), "e", DCFileVersionControlType.update, new Dictionary<string, Hashtable> { { "kept", new Hashtable { { "a", 9 }, { "b", 3 } } }, { "added", new Hashtable() } }));
		Assert.Equal(new[] { "added", "kept" }, tables.Keys.OrderBy(k => k));
		Assert.Equal(new object[] { 1, 3 }, new[] { tables["kept"]["a"], tables["kept"]["b"] });
		Assert.False(tables["kept"].ContainsKey("gone"));

		DCFileData none = new DCFileData(new Version(1, 0, 0), "d", DCFileVersionControlType.noControl, "x");
		none.versionControl(new DCFileData(new Version(2, 0, 0), "d", DCFileVersionControlType.noControl, "y"));
		Assert.Equal("x", none.FileBody);
	}
}
