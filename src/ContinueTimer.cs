/*
 * Counts down on the continue window while it shows. MNUseExample sets it going again after the
 * not-enough-coins popup.
 */
using UnityEngine;

public class ContinueTimer : MonoBehaviour
{
    public bool isContinueTimerStarted;
}
