using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A placed defence. Enemy tanks that see it are listed as its targets, each once; it faces the
/// first and fires a shell at it, at most one a second.
/// </summary>
public class HandleDefence : MonoBehaviour
{
    public List<GameObject> Targets = new List<GameObject>();
    public GameObject Shell;
    public Transform BulletSpawnPoint;
    float NextFireTime;

    void Update()
    {
        if (Targets.Count > 0 && Time.time >= NextFireTime)
        {
            NextFireTime = Time.time + 1;
            transform.LookAt(new Vector3(Targets[0].transform.position.x, transform.position.y, Targets[0].transform.position.z));
            // Fired level at the spawn point's height.
            Tanks.BulletMovement.Fire(Shell, BulletSpawnPoint.position,
                BulletSpawnPoint.position - new Vector3(transform.position.x, BulletSpawnPoint.position.y, transform.position.z));
        }
    }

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
