/*
 * Sits on the checkpoint prefab: remembers the checkpoint's matrix position and shows it
 * active (checked) or not by the colour of its sprite.
 */
using UnityEngine;

public class Checkpoint_Selector : MonoBehaviour
{
    public Color CheckedColor = new Color(0.3f, 0.85f, 0.3f, 1f);
    public Color UncheckedColor = new Color(1f, 1f, 1f, 1f);

    public Vector2 Position { get; set; }

    public void SetCheck(bool check)
    {
        GetComponent<SpriteRenderer>().color = check ? CheckedColor : UncheckedColor;
    }
}
