using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: ShakeCamera(amount, duration) moves it around its rest place by
/// up to amount hundredths of a unit, fading out over duration seconds.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private float amount;
    private float duration;
    private float timeLeft;
    private Vector3 shakeOffset;

    public void ShakeCamera(float amount, float duration)
    {
        this.amount = amount * 0.01f;
        this.duration = duration;
        timeLeft = duration;
    }

    private void LateUpdate()
    {
        // Runs after the follow; the previous frame's offset is taken back first.
        transform.localPosition -= shakeOffset;
        shakeOffset = Vector3.zero;
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            float power = amount * Mathf.Clamp01(timeLeft / duration);
            shakeOffset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            transform.localPosition += shakeOffset;
        }
    }
}
