/*
 * Sets the label of the CurrentLevelText object to the given text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour {

    public static void SetText(string text)
    {
        GameObject.Find("CurrentLevelText").GetComponent<Text>().text = text;
    }
}
