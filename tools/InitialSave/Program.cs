// Writes the initial save that DCFileManager falls back to (Resources/data/userData): a fresh
// UserData in the game's own file format (DES + BinaryFormatter of a DCFileData).
// Run: dotnet run --project tools/InitialSave -- Game/Resources/data/userData.bytes
using System.Collections.Generic;

class Program
{
	static void Main(string[] args)
	{
		ItemOriginalData.MakeList();
		SingleSeasonOrigianlData.MakeList();
		DualSeasonOrigianlData.MakeList();
		HuntingSeasonOriginalData.MakeList();

		// The default arrow and one item of each other type, owned and equipped.
		List<string> items = new List<string> { "aw01", "bw01", "st01", "qv01", "gl01", "ch01" };
		UserData userData = new UserData();
		userData.coinNum = 0;
		userData.purchasedItem = new List<string>(items);
		userData.currentEquippedItem = new List<string>(items);
		userData.flag = new Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>();
		userData.version = 4;
		userData.friendGameData = new FriendGameData();
		userData.eliteTargetGameData = new EliteTargetGameData();
		userData.VersionMatch();
		// The first season of each mode, unlocked with its first round; DataInit appends the rest.
		userData.recordData = new GameRecordData();
		userData.recordData.singleSeasonInfo.Add(new SingleSeasonData(SingleSeasonOrigianlData.list[0]));
		userData.recordData.dualSeasonInfo.Add(new DualSeasonData(DualSeasonOrigianlData.list[0]));
		userData.recordData.huntingSeasonInfo.Add(new HuntingSeasonData(HuntingSeasonOriginalData.list[0]));

		DCFileManager.EncryptAndSerialize(args[0], new DCFileData("userData", userData));
	}
}
