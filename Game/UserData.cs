/*
 * Serializable player save that holds coins, owned and equipped items, daily attendance, a timed
 * enlarger bonus, game counts, per-mode records and a dictionary of int flags. Coin changes go
 * through CoinNum, which clamps the value, notifies a listener and can advance the millionaire
 * achievement; costs are checked and paid through the same property. EquipItem keeps one equipped
 * item per item type, resolved through ItemOriginalData.dict, and the options of equipped items
 * add up into one total.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class UserData
{
    public ObscuredInt coinNum;
    [System.NonSerialized]
    public DCAction<int> OnCoinNumChange;

    public List<string> purchasedItem;
    public List<string> currentEquippedItem;

    public ObscuredInt attendanceCount;
    public ObscuredDouble lastAttendanceDate;//한국시간 기준
	public ObscuredDouble lastAttendanceDatePDT;//PDT기준 출석체크
    /// <summary>
    /// One received flag per attendance day. UpdateAttendance rebuilds it with 30 entries when it
    /// is missing or shorter.
    /// </summary>
    public ObscuredBool[] attRewardGetTable;

    public ObscuredDouble startEnlargerBonusTime, endEnlargerBonusTime;//확대 지속시간 설정에 대한 변수

    public double firstPlayTime;
    public int singleGameNum, dualGameNum, huntingGameNum, eliteTargetGameNum;

    public GameRecordData recordData;
    public FriendGameData friendGameData;
    public EliteTargetGameData eliteTargetGameData;

    public int version;

    public Dictionary<string, ObscuredInt> flag;//0은 평가안함, 1은 평가함, -1은 나중에

    /// <summary>
    /// Negative values store 0. At 1,000,000 coins or more, the millionaire achievement gets one
    /// step unless it is already complete. The listener always gets the stored value, so setting
    /// -50 stores 0 and passes 0 to OnCoinNumChange.
    /// </summary>
    public int CoinNum 
    {
        get { return coinNum; }
        set
        {
            if (value < 0)
                coinNum = 0;
            else
            {
                coinNum = value;
                if (coinNum >= 1000000)
                {
                    if (!DCAchievementManager.Instance.GetAchieveEntityByName("millionaire").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("millionaire").Increase(1);
                    }
                }
            }
			OnCoinNumChange.doAction(coinNum);
        }
    }

    /// <summary>
    /// Times are OLE Automation dates. The window opens 2 seconds before the start and closes at
    /// the end, so for a start at 12:00:00 a call at 11:59:58 already counts. Any call outside the
    /// window, even one before it opens, clears both times, and later calls then return false at
    /// once.
    /// </summary>
    public bool IsEnlargerBonusTime()
    {
        if ((double)startEnlargerBonusTime == 0 && (double)endEnlargerBonusTime == 0)
            return false;

        DateTime nowDate = DateTime.Now;
        DateTime startDate = DateTime.FromOADate(startEnlargerBonusTime);

        if (nowDate >= startDate.AddSeconds(-2) && DateTime.Now < DateTime.FromOADate(endEnlargerBonusTime))
            return true;

        //보너스 타임이 아니면 변수 초기화 후 false반환
        startEnlargerBonusTime = endEnlargerBonusTime = 0;
        
        return false;
    }
    
    /// <summary>
    /// The first call ever starts day 1. A visit exactly one calendar day after the last, while the
    /// count is below 7, marks that day's slot and extends the streak. Any other day difference
    /// restarts at 1, and a same-day visit changes nothing. For example, count 2 on Monday becomes
    /// count 3 on Tuesday with slot 2 marked, which advances unremitting_efforts.
    /// </summary>
    public void UpdateAttendance()
    {
        if (attRewardGetTable == null || attRewardGetTable.Length < 30)
        {
            attRewardGetTable = new ObscuredBool[30];
            for (int i = 0; i < attRewardGetTable.Length; i++)
            {
                attRewardGetTable[i] = false;
            }
        }

        if (lastAttendanceDate == 0.0)
        {
            //처음인 경우
            lastAttendanceDate = DateTime.Today.ToOADate();

            for (int i = 0; i < attRewardGetTable.Length; i++)
            {
                attRewardGetTable[i] = false;
            }
            attRewardGetTable[0] = true;
            attendanceCount = 1;
        }
        else
        {
            DateTime otherDate = DateTime.FromOADate(lastAttendanceDate);
            TimeSpan difference = DateTime.Today - otherDate;
            
            // Once the count reaches 7, the next day falls to the restart branch, so the streak
            // runs from 1 to 7 and then begins again.
            if (difference.Days == 1 && attendanceCount < 7)
            {
                lastAttendanceDate = DateTime.Today.ToOADate();                
                attRewardGetTable[attendanceCount] = true;
                attendanceCount++;

                if (attendanceCount == 3)
                {
                    if (!DCAchievementManager.Instance.GetAchieveEntityByName("unremitting_efforts").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("unremitting_efforts").Increase(1);
                    }
                }

                if (attendanceCount == 7)
                {
                    if (!DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").Increase(1);
                    }
                }
            }
            else if (difference.Days != 0)
            {
                lastAttendanceDate = DateTime.Today.ToOADate();
                attRewardGetTable[0] = true;
                attendanceCount = 1;
            }
            else//당일에 다시 들어온 상황
            {
            }
        }
    }

    /// <summary>
    /// Returns the first equipped id whose type matches, or an empty string. Ids missing from the
    /// dictionary count as ItemType.None.
    /// </summary>
    public string GetEquipItemFromType(ItemType _type)
    {
        for (int i = 0; i < currentEquippedItem.Count; i++)
        {
            if (GetItemTypeFormID(currentEquippedItem[i]) == _type)
                return currentEquippedItem[i];
        }

        return string.Empty;
    }

    /// <summary>
    /// Skips ids not found in ItemOriginalData.dict, and returns null when nothing of that type is
    /// equipped.
    /// </summary>
    public ItemOriginalData GetEquippedItem(ItemType type)
    {
        if (currentEquippedItem == null)
            currentEquippedItem = new List<string>();

        for (int i = 0; i < currentEquippedItem.Count; i++)
        {
            if (ItemOriginalData.dict.ContainsKey(currentEquippedItem[i]))
            {
                if (ItemOriginalData.dict[currentEquippedItem[i]].itemType == type)
                {
                    return ItemOriginalData.dict[currentEquippedItem[i]];
                }
            }
        }

        return null;
    }

    public ItemType GetItemTypeFormID(string _id)
    {
        if (!string.IsNullOrEmpty(_id))
        {
            if (ItemOriginalData.dict != null)
            {
                if (ItemOriginalData.dict.ContainsKey(_id))
                {
                    return ItemOriginalData.dict[_id].itemType;
                }
            }
        }

        return ItemType.None;
    }

    /// <summary>
    /// Removes every equipped item of the same type first, so equipping replaces the current one.
    /// An unknown id has type None and clears the other None entries.
    /// </summary>
    public void EquipItem(string _id)
    {
        RemoveAllEquipItemByType(GetItemTypeFormID(_id));
        currentEquippedItem.Add(_id);
    }

    private void RemoveAllEquipItemByType(ItemType _type)
    {
        for (int i = 0; i < currentEquippedItem.Count; i++)
        {
            if (GetItemTypeFormID(currentEquippedItem[i]) == _type)
            {
                currentEquippedItem.RemoveAt(i);
                // Steps back after a removal so that the item shifted into this index is checked
                // too.
                i--;
            }
        }
    }

    /// <summary>
    /// Checks in this order: equipped gives 3, purchased gives 2, and a required item that is not
    /// purchased gives 1; anything else gives 0.
    /// </summary>
    public int GetCurrentItemState(string id)
    {
        ItemOriginalData item = ItemOriginalData.dict[id];
        if (item == null)
            return -1;

        if (currentEquippedItem.Contains(item.id))
        {
            return 3;//현재 장착중
        }
        else
        {
            if (purchasedItem.Contains(item.id))
            {
                return 2;//소유중
            }
            else if(!string.IsNullOrEmpty(item.unlockReqItem) && purchasedItem.Contains(item.unlockReqItem) == false)//잠금
            { 
                return 1;
            }
            return 0;//미소유
        }
    }

    public int GetTotalGameNum()
    {
        return singleGameNum + dualGameNum + huntingGameNum + eliteTargetGameNum;
    }

    /// <summary>
    /// Keys are stored through ObscuredString.EncryptDecrypt, so lookups must pass ids in the same
    /// way. A stored -1 cannot be told apart from a missing flag.
    /// </summary>
    public int GetFlag(string id)
    {
        if (flag == null)
            flag = new Dictionary<string, ObscuredInt>();

        //플래그가 존재하지 않을때는 값을 반환하지 않는다
        if (flag.ContainsKey(ObscuredString.EncryptDecrypt(id)))
            return flag[ObscuredString.EncryptDecrypt(id)];
        else
            return -1;//값이 존재하지 않을땐 -1을 반환
    }

    public void SetFlag(string id, int num = 1)
    {
        if (flag == null)
            flag = new Dictionary<string, ObscuredInt>();

        flag[ObscuredString.EncryptDecrypt(id)] = num;
    }

    /// <summary>
    /// Only gold compares against the balance. notAvailable and unlisted cost types give false, and
    /// free gives true.
    /// </summary>
    public bool IsExistCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.gold:
                if (CoinNum >= cost.amount)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Follows the same rules as IsExistCost, but gold is deducted through CoinNum, so the change
    /// listener fires. With 300 coins, a cost of 250 leaves 50, while a cost of 400 changes nothing
    /// and returns false.
    /// </summary>
    public bool ConsumeCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.gold:
                if (CoinNum >= cost.amount)
                {
                    CoinNum -= cost.amount;
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Null costs are ignored. Only gold adds coins, and it does so through CoinNum, which can
    /// advance the millionaire achievement.
    /// </summary>
    public void AddCost(DCCost cost)
    {
        if (cost == null)
            return;
        switch (cost.type)
        {
            case DCCostType.free:
            case DCCostType.notAvailable:
                break;
            case DCCostType.gold:
                CoinNum += cost.amount;
                break;
        }
    }

    /// <summary>
    /// Sums one option type over the six equipment slots, with empty slots adding 0. A bow with +5
    /// and a glove with +3 give 8.
    /// </summary>
    public ItemOptionData GetFinalItemOptionAmount(ItemOptionType type)
    {
        int finalAmount = 0;
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.bow), type);
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.arrow), type);
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.quiver), type);
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.glove), type);
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.bowString), type);
        finalAmount += GetOptionAmount(GetEquippedItem(ItemType.character), type);

        return new ItemOptionData(type, finalAmount);
    }

    private int GetOptionAmount(ItemOriginalData data, ItemOptionType type)
    {
        int amount = 0;

        if (data == null)
            return 0;

        for (int i = 0; i < data.itemOption.Count; i++)
        {
            if (type == data.itemOption[i].optionType)
            {
                amount += data.itemOption[i].amount;
            }
        }

        return amount;
    }

    /// <summary>
    /// Fills in missing mode data with new objects and a background id of "bg01", then marks the
    /// data as version 4.
    /// </summary>
    public void VersionMatch()
    {

        if (friendGameData == null)
            friendGameData = new FriendGameData();

        if (string.IsNullOrEmpty(friendGameData.bgId))
            friendGameData.bgId = "bg01";

        if (eliteTargetGameData == null)
            eliteTargetGameData = new EliteTargetGameData();

        if (string.IsNullOrEmpty(eliteTargetGameData.bgId))
            eliteTargetGameData.bgId = "bg01";

        version = 4;
    }
}
