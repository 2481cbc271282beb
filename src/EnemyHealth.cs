using UnityEngine;

/// <summary>
/// Enemy health. A kill is reported to GameManager once; the enemy's root is then deactivated until
/// RespawnEnemy brings it back.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int maxHealth;
    // Set during a grenade blast so an enemy with several colliders in range is hit once.
    public bool isTakeDame;
    private int currentHealth;
    private bool isDie;

    void OnEnable()
    {
        // Full health on every respawn, with the maxHealth that RespawnEnemy raised.
        currentHealth = maxHealth;
        isDie = false;
    }

    /// <summary>
    /// point 1 is a headshot. A dead enemy ignores damage, so a kill is never counted twice.
    /// </summary>
    public void TakeDame(int point, int dame, WeaponDetails.GunType type)
    {
        if (isDie)
        {
            return;
        }
        currentHealth -= dame;
        if (currentHealth <= 0)
        {
            isDie = true;
            GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
            GameManager.Instance.MissionKilled(point, type);
            transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // A hit enemy goes to where the hero is.
            GetComponent<EnemyAI>().GoToHero();
        }
    }
}
