/*
 * Shakes the camera's local position by a random offset of the given amount for the given time,
 * then puts it back where it was when the shake began. Close calls and finished laps call it.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    float shakeDuration;
    float shakeAmount;
    Vector3 originalPos;

    public void ShakeCamera(float duration, float amount)
    {
        if (shakeDuration <= 0f)
        {
            originalPos = transform.localPosition;
        }
        shakeDuration = duration;
        shakeAmount = amount;
    }

    void Update()
    {
        if (shakeDuration > 0f)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime;
            if (shakeDuration <= 0f)
            {
                transform.localPosition = originalPos;
            }
        }
    }
}
