/*
 * Deals 100000 damage to any collider entering this trigger that carries HeroHealth.
 */
using UnityEngine;
public class KillAll : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        HeroHealth heroHealth = col.GetComponent<HeroHealth>();
        if (heroHealth != null)
        {
            heroHealth.Takedame(100000);
        }
    }
}
