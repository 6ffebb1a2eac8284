using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A placed defence. Enemy tanks that see it are listed as its targets, each once.
/// </summary>
public class HandleDefence : MonoBehaviour
{
    public List<GameObject> Targets = new List<GameObject>();

    void Start()
    {
        // The level's enemy tanks look for this defence from now on.
        foreach (GameObject enemy in TextFileReader.instance.AllEnemies)
        {
            if (enemy.GetComponent<AIPLayerMovement>() != null)
            {
                enemy.GetComponent<AIPLayerMovement>().Defence = gameObject;
            }
        }
    }

    public void AddTarget(GameObject enemy)
    {
        if (!Targets.Contains(enemy))
        {
            Targets.Add(enemy);
        }
    }

    public void RemoveTarget(GameObject enemy)
    {
        Targets.Remove(enemy);
    }
}
