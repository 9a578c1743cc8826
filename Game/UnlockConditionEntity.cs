/*
 * Describes what unlocks something: a list of typed thresholds plus a cost. The conditions can be
 * turned into localized text with one line per condition, and a missing or empty list means there
 * is nothing to meet.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UnlockConditionEntity
{
    public UnlockType unlockType;
    /// <summary>
    /// The threshold for that counter, kept as an ObscuredInt from the anti-cheat library.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt unlockNum;
}

[System.Serializable]
public class UnlockCondition
{
    public List<UnlockConditionEntity> unlockCond;
    public DCCost unlockCost;

    /// <summary>
    /// Returns true straight away when there are no conditions.
    /// </summary>
    public bool IsUnlockAvailable()
    {
        UserData data = DataClass.Instance.userData;

        if (unlockCond == null || unlockCond.Count == 0)
            return true;

        CodeStage.AntiCheat.ObscuredTypes.ObscuredBool availability = true;
        for (int i = 0; i < unlockCond.Count; i++)
        {
        }

        return availability;
    }

    /// <summary>
    /// Each known type fills its localized template with unlockNum, and lines are joined by
    /// newlines with none after the last. For two conditions, 10 total kills and 2 rebirths, the
    /// result is the kill line, a newline, then the rebirth line.
    /// </summary>
    public string GetUnlockCondString()
    {
        string unlockStr = string.Empty;

        if (unlockCond == null || unlockCond.Count == 0)
            return unlockStr;

        for (int i = 0; i < unlockCond.Count; i++)
        {
            // A type not listed here adds no text, but it still gets a separator when it is not
            // the last condition.
            switch (unlockCond[i].unlockType)
            {
                case UnlockType.TotalKillNum:
                    unlockStr += string.Format(Localization.Get("unlock-totalKillNum"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalRebirthNum:
                    unlockStr += string.Format(Localization.Get("unlock-totalRebirthNum"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalTowerClearNum:
                    unlockStr += string.Format(Localization.Get("unlock-totalTowerClearNum"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalKill_0_Num:
                    unlockStr += string.Format(Localization.Get("unlock-totalKill-0-num"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalKill_1_Num:
                    unlockStr += string.Format(Localization.Get("unlock-totalKill-1-num"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalKill_2_Num:
                    unlockStr += string.Format(Localization.Get("unlock-totalKill-2-num"), unlockCond[i].unlockNum);
                    break;
                case UnlockType.TotalKill_3_Num:
                    unlockStr += string.Format(Localization.Get("unlock-totalKill-3-num"), unlockCond[i].unlockNum);
                    break;
            }

            if (i < unlockCond.Count - 1)
            {
                unlockStr += "\n";
            }
        }

        return unlockStr;
    }
}
