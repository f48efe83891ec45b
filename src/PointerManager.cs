/*
 * Holds the flags that gate pointer movement and line movement, the pointer object and a shared
 * movement speed. LoseEffect fades the pointer sprite out.
 */
using System.Collections;
using UnityEngine;

public class PointerManager : MonoBehaviour
{
    public Object PointerPrefap;

    public bool CanMove { get; private set; }
    public bool IsLineMovementActive { get; private set; }

    public GameObject PointerGameObject { get; set; }

    /// <summary>
    /// Static, so one value is shared by every PointerManager.
    /// </summary>
    public static float MovementSpeed = 6;

    public void AllowMovement()
    {
        CanMove = true;
    }

    public void BlockMovement()
    {
        CanMove = false;
    }

    public void AllowineMovement()
    {
        IsLineMovementActive = true;
    }

    public void BlockineMovement()
    {
        IsLineMovementActive = false;
    }

    /// <summary>
    /// Runs about ten frame steps with t at 0, 0.1, 0.2 and so on, each lerping the current alpha
    /// toward 0 by t, so the fade speeds up: alpha 1 becomes 1, then 0.9, then 0.72. Alpha is then
    /// forced to 0.
    /// </summary>
    public IEnumerator LoseEffect()
    {
        if (Managers.Instance.PointerManager.PointerGameObject != null)
        {
            var sr = Managers.Instance.PointerManager.PointerGameObject.GetComponent<SpriteRenderer>();

            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, sr.color.a);

            for (float t = 0f; t < 1f; t += 0.1f)
            {
                // Skips the write if the pointer object has been cleared mid-fade.
                if (Managers.Instance.PointerManager.PointerGameObject != null)
                {
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, 0f, t));
                }

                yield return new WaitForEndOfFrame();
            }

            if (Managers.Instance.PointerManager.PointerGameObject != null)
            {
                sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0f);
            }
        }
    }
}
