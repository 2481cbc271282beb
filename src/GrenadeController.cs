using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrenadeController : MonoBehaviour
{
    [SerializeField]
    private GameObject boomEffect;
    [SerializeField]
    private float dameBoom;
    [SerializeField]
    private float time;
    [SerializeField]
    private float radius;
    private AudioSource audioSource;
    int layerMask;

    /// <summary>
    /// The fuse is started here, so re-enabling the object starts a new countdown.
    /// </summary>
    private void OnEnable()
    {
        audioSource = GetComponent<AudioSource>();
        layerMask = LayerMask.GetMask("Enemy");
        StartCoroutine(DoDame());
    }
    IEnumerator DoDame()
    {
        yield return new WaitForSeconds(time);
        Instantiate(boomEffect, transform.position, transform.rotation);
        AreaDamageEnemies(transform.position, radius, dameBoom);
        audioSource.Play();
        // Waits for 75% of the clip, e.g. 1.5 s of a 2 s clip, before removing the grenade.
        yield return new WaitForSeconds((audioSource.clip.length * 75) / 100);
        Destroy(gameObject);
    }
    private void AreaDamageEnemies(Vector3 location, float radius, float damage)
    {
        // lấy những collider thằng nào bị gây dame
        Collider[] cols = Physics.OverlapSphere(location, radius, layerMask);
        foreach (var hit in cols)
        {
            EnemyHealth eneHealth = hit.GetComponentInParent<EnemyHealth>();
            // The flag lets an enemy with several colliders in range take damage once per blast.
            if (eneHealth != null && eneHealth.isTakeDame == false)
            {
                //tinh dame bị giảm dần theo khoảng cách
                var distance = (location - eneHealth.transform.position).magnitude;
                // Each enemy starts from the full damage, not from the last one's.
                float dameEnemy = damage;
                if (distance != 0)
                {
                    // Damage drops by up to 70 across the radius. With 100 damage and radius 5, an
                    // enemy 2.5 away takes 65.
                    dameEnemy = dameBoom - 70 * (distance / radius);
                }
                eneHealth.TakeDame(2,Mathf.RoundToInt(dameEnemy), WeaponDetails.GunType.Grenade);
                eneHealth.isTakeDame = true;
            }

        }

        // Clears the flags so the next blast can hit these enemies again.
        foreach (var hit in cols)
        {
            EnemyHealth eneHealth = hit.GetComponentInParent<EnemyHealth>();
            if (eneHealth != null && eneHealth.isTakeDame)
            {
                eneHealth.isTakeDame = false;
            }
        }

    }
}
