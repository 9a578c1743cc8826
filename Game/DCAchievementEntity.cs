/*
 * Holds one achievement's local progress and flags, and passes newly reached goals to
 * DCAchievementManager. Progress moves only while Google Play Games is connected.
 */
using UnityEngine;

[System.Serializable]
public class DCAchievementEntity
{

    public string achieveName;
    public string identifierGC, identifierGPG;
    public string chainedAcheveGC, chainedAcheveGPG;
    public bool isComplete;
    public bool isHidden;

    public int goalStep;
    public int currentStep;
    public bool fireImmediatly;
    public bool isStepType;

    public void ResetStep()
    {
        currentStep = 0;
    }

    /// <summary>
    /// Newly complete means the goal is reached but the entry is not yet complete and not hidden.
    /// </summary>
    public bool IsNewlyComplete()
    {
        if (currentStep >= goalStep && !isComplete && !isHidden)
            return true;
        return false;
    }

    /// <summary>
    /// With goalStep -1, any increase fires, because currentStep is always at least -1. With
    /// goalStep 3 and currentStep 2, Increase(1) reaches 3 and fires.
    /// </summary>
    public void Increase(int num)
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
            return;

        if (goalStep == -1 || currentStep < goalStep)
        {
            if (!isHidden && !isComplete)
            {
                currentStep += num;

                if (currentStep >= goalStep)
                {
                    FireAchievement();
                }
            }
        }
    }

    public void FireAchievement()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
            return;

        if (IsNewlyComplete())
        {
            DCAchievementManager.Instance.FireAchievement(achieveName);
        }
    }
}
