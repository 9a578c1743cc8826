// Stands in for the Standard Assets image effects Blur and ColorCorrectionCurves: camera effects
// the title screen switches on and off through `enabled` (nothing is rendered here).
using UnityEngine;

public class Blur : MonoBehaviour { }

public class ColorCorrectionCurves : MonoBehaviour { }
