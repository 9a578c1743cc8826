/*
 * Finds the objects tagged TargetCenter and returns the transform with the smallest z position, or
 * null when none exist. On a tie the earlier one is kept.
 */
using UnityEngine;

public static class TargetCenter
{
    public static Transform GetTargetCenter()
    {
        GameObject[] center = GameObject.FindGameObjectsWithTag("TargetCenter");
        if (center == null || center.Length == 0)
            return null;

        Transform bestPos = center[0].transform;
        for (int i = 0; i < center.Length; i++)
            if (center[i].transform.position.z < bestPos.position.z) bestPos = center[i].transform;
        return bestPos;
    }
}
