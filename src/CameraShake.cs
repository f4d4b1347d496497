/*
 * Shakes the camera by a random offset of the given amount for the given time, then puts it back.
 * The offset is laid over the camera's position after it has followed the bike in the frame, and
 * taken off again when the shake ends.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    float shakeDuration;
    float shakeAmount;
    Vector3 offset;

    public void ShakeCamera(float duration, float amount)
    {
        shakeDuration = duration;
        shakeAmount = amount;
    }

    void LateUpdate()
    {
        if (shakeDuration <= 0f)
        {
            return;
        }
        Vector3 originalPos = transform.localPosition - offset;
        shakeDuration -= Time.deltaTime;
        offset = shakeDuration > 0f ? Random.insideUnitSphere * shakeAmount : Vector3.zero;
        transform.localPosition = originalPos + offset;
    }
}
