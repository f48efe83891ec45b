/*
 * Tracks which checkpoint on the current map is active, keyed by grid position, along with the
 * spawned checkpoint objects. Activating a new checkpoint clears every flag and visual, checks the
 * chosen one, plays a sound, and commits the eggs collected so far. AllowInit lets InitCheckPoints
 * run once, until Managers.Awake sets it again, so the active checkpoint survives map reloads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CheckPointManager : MonoBehaviour
{
    public Object CPPrefap;
    public AudioClip CP_Clip;
    /// <summary>
    /// Managers.Awake sets this to true, and the first InitCheckPoints afterwards clears it.
    /// </summary>
    public static bool AllowInit { get; set; }

    public Dictionary<Vector2, bool> CheckPoints = new Dictionary<Vector2, bool>();
    public List<GameObject> CheckPointsGameobject = new List<GameObject>();

    public void InitCheckPoints(Vector2[] checkPoints)
    {
        if(AllowInit)
        {
            CheckPoints.Clear();
            foreach (var item in checkPoints)
            {
                // Add throws if the same position appears twice.
                CheckPoints.Add(item, false);
            }

            AllowInit = false;
        }
    }

    public void ActiveCheckPoint(Vector2 checkPoint)
    {
        // The indexer throws for a position that InitCheckPoints never registered. Activating the
        // checkpoint that is already active does nothing.
        if(!CheckPoints[checkPoint])
        {
            ResetCheckPoints();

            // Single throws unless exactly one spawned checkpoint object sits at this position.
            CheckPointsGameobject.Where(c => c.GetComponent<Checkpoint_Selector>().Position == checkPoint).Select(c => c.GetComponent<Checkpoint_Selector>()).Single().SetCheck(true);
            CheckPoints[checkPoint] = true;

            AudioManager.GetInstance().PlayAudio(CP_Clip, gameObject);
            // With this false, EggManager.Init keeps the collected-egg record on reload instead of
            // clearing it.
            EggManager.AllowInit = false;
            EggManager.SetCollectedEggsRealCollected();
        }
    }

    /// <summary>
    /// Returns the first flagged key; ActiveCheckPoint keeps at most one flag true.
    /// </summary>
    public Vector2? GetActiveCheckPoint()
    {
        var keysList = CheckPoints.Keys.ToList();
        for (int i = 0; i < keysList.Count; i++)
        {
            if(CheckPoints[keysList[i]])
            {
                return keysList[i];
            }
        }

        return null;
    }

    private void ResetCheckPoints()
    {
        var keysList = CheckPoints.Keys.ToList();
        for (int i = 0; i < keysList.Count; i++)
        {
            CheckPointsGameobject.Where(c => c.GetComponent<Checkpoint_Selector>().Position == keysList[i]).Select(c => c.GetComponent<Checkpoint_Selector>()).Single().SetCheck(false);
            CheckPoints[keysList[i]] = false;
        }
    }
}
