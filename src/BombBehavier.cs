/*
 * Acts as a proximity bomb. An enemy entering its trigger starts a one-second countdown. Then a
 * random explosion effect spawns and every enemy still listed inside takes Damage through
 * AIPLayerMovement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombBehavier : MonoBehaviour
{
    public float Damage;
    public List<GameObject> ExplosionEffect = new List<GameObject>();
    public List<GameObject> EnemyCointainer = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            // EnemyCointainer holds the enemies currently inside the trigger. Each entering enemy
            // also starts its own countdown coroutine.
            EnemyCointainer.Add(other.gameObject);
            StartCoroutine(BombExplosion());
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Enemy"))
            EnemyCointainer.Remove(other.gameObject);
    }
    IEnumerator BombExplosion()
    {

        yield return new WaitForSeconds(1.0F);
        Instantiate(ExplosionEffect[Random.Range(0, ExplosionEffect.Count)], this.gameObject.transform.position, this.gameObject.transform.rotation);
        for (int i = 0; i < EnemyCointainer.Count; i++)
        {
            EnemyCointainer[i].GetComponent<AIPLayerMovement>().SetDamage(Damage);
        }
        // The bomb object stays one more second after the blast before it is removed.
        Destroy(this.gameObject, 1.0F);
    } 
}
