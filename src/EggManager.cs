/*
 * Tracks the eggs on the current map and a static record of collected positions that outlives map
 * reloads. Collect records a position as false, meaning collected but not yet committed. A
 * checkpoint activation then sets every entry to true. When Init runs after a restart, eggs at
 * committed positions are destroyed and uncommitted ones come back. Once no object tagged "Eggs"
 * remains, the map's end point opens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EggManager : MonoBehaviour
{
    private const string TAG_NAME = "Eggs";

    public Object EggPrefap;
    public AudioClip CollectClip;

    public static bool AllowInit { get; set; }

    public List<GameObject> Eggs = new List<GameObject>();
    /// <summary>
    /// Static, keyed by grid position; true means committed at a checkpoint.
    /// </summary>
    public static Dictionary<Vector2, bool> CollectedEggs = new Dictionary<Vector2, bool>();

    public void Init(GameObject[] eggs)
    {
        Eggs.Clear();
        Eggs.AddRange(eggs);

        // AllowInit is true after Managers.Awake, so a fresh start clears the record; a later
        // reload keeps it.
        if(AllowInit)
        {
            CollectedEggs.Clear();
        }
        else
        {
            for (int i = eggs.Length - 1; i >= 0; i--)
            {
                if (CollectedEggs.ContainsKey(eggs[i].GetComponent<Egg>().CurrentPosition))
                {
                    if (CollectedEggs[eggs[i].GetComponent<Egg>().CurrentPosition])
                    {
                        // DestroyImmediate removes the egg at once, so the tag search in
                        // OpenEndPointIfCollected no longer counts it.
                        DestroyImmediate(eggs[i]);
                    }
                }
            }

            OpenEndPointIfCollected();
        }
    }

    public void Collect(GameObject key)
    {
        AudioManager.GetInstance().PlayAudio(CollectClip, gameObject, 0.4f);

        if (!CollectedEggs.ContainsKey(key.GetComponent<Egg>().CurrentPosition))
        {
            // New entries start as false, and an existing entry keeps its value, so collecting a
            // committed egg again leaves it committed.
            CollectedEggs.Add(key.GetComponent<Egg>().CurrentPosition, false);
        }

        // Destroyed at once so the tag search in the next step does not count it.
        DestroyImmediate(key);
        OpenEndPointIfCollected();
    }
    
    /// <summary>
    /// Commits every recorded position by setting it to true.
    /// </summary>
    public static void SetCollectedEggsRealCollected()
    {
        var keysList = CollectedEggs.Keys.ToList();
        for (int i = CollectedEggs.Keys.Count - 1; i >= 0; i--)
        {
            CollectedEggs[keysList[i]] = true;
        }
    }

    private void OpenEndPointIfCollected()
    {
        // Counts active objects tagged "Eggs" across the whole scene, not the Eggs list.
        if (GameObject.FindGameObjectsWithTag(TAG_NAME).Length == 0)
        {
            Managers.Instance.MapManager.OpenEndPoint();
        }
    }
}
