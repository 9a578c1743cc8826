/*
 * Waits a random delay after being enabled while filling a gauge, then sends RELEASE to the
 * storyboard FSM once.
 */
using UnityEngine;
using HutongGames.PlayMaker;


public class RivalShot : DCAnimateClose 
{
    public UnityEngine.UI.Slider gauge;

    public float startInterval = 0.2f;
    public float maxDelay;
    float startTime;
    float randInterval;

    bool isStart;

    void OnEnable ()
    {
        if (DataClass.Instance == null) return;

        startTime = Time.time;
        // Random.Range with floats can return any value from 0.3 up to maxDelay.
        randInterval = Random.Range(0.3f, maxDelay);

        isStart = true;

        gauge.value = 0;
    }

    void Update()
    {
        if (!isStart) return;

        if (Time.time > startTime + startInterval)
        {
            // The gauge fills against maxDelay, not the random delay: with startInterval 0.2,
            // maxDelay 2 and a delay of 1.1, it starts at 0.2 s and stands at 0.55 when RELEASE
            // fires at 1.3 s.
            gauge.value = (Time.time - startTime - startInterval) / maxDelay;
            if (Time.time > startTime + startInterval + randInterval)
            {
                // Clearing the flag first makes RELEASE fire only once per enable.
                isStart = false;

                GameObjectProvider.Instance.GetFSM ("storyboard").SendEvent ("RELEASE");
            }
        }
    }
}
