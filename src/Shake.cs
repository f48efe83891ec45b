/*
 * Shakes the main camera. While shake is positive, each frame places the camera at a random offset
 * within a sphere of radius shakeAmount, with z held at -10, and counts shake down by the elapsed
 * seconds. When it runs out, the saved rest position and the default strength of 0.2 are restored.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public float shakeAmount = 0.2F;
    float decreaseFactor = 1.0f;
    public float shake;
    Vector3 OrigianlPos;
    const float orginY = -1.65F;
    bool doShake;

    void Start()
    {
        OrigianlPos = transform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            doShake = true;
            Vector3 shakePos = UnityEngine.Random.insideUnitSphere * shakeAmount;
            Camera.main.transform.localPosition = shakePos;
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, -10);
            shake -= Time.deltaTime * decreaseFactor;
        }
        else if (doShake)
        {
            transform.localPosition = OrigianlPos;
            shake = 0F;
            doShake = false;
            shakeAmount = 0.2F;
        }
    }

    /// <summary>
    /// For example, ShakeCamera(0.5, 0.3) gives about half a second of offsets of up to 0.3 units.
    /// </summary>
    public void ShakeCamera(float period, float strenght)
    {
        // The camera's Shake restores the rest position, so it keeps it, taken while it isn't shaken.
        if (!Camera.main.GetComponent<Shake>().doShake)
        {
            Camera.main.GetComponent<Shake>().OrigianlPos = Camera.main.transform.localPosition;
        }
        Camera.main.GetComponent<Shake>().shakeAmount = strenght;
        Camera.main.GetComponent<Shake>().shake = period;
    }
}
