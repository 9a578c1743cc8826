/*
 * Sets the event system's drag threshold from a physical distance in centimetres, so drags need
 * the same finger travel on any screen density.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Drag Threshold unit = cm
public class PhysicalDragThreshold : MonoBehaviour
{

    private const float inchToCm = 2.54f;

    [SerializeField]
    private EventSystem eventSystem;

    [SerializeField]
    private float dragThresholdCM = 0.5f;

    private void Start()
    {
        if (eventSystem == null)
        {
            eventSystem = GetComponent<EventSystem>();
        }
        SetDragThreshold();
    }

    private void SetDragThreshold()
    {
        if (eventSystem != null)
        {
            // Pixels equal cm × dpi / 2.54, truncated. For example, 0.5 cm at 320 dpi gives 62.99,
            // which becomes 62.
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
        }
    }
}
