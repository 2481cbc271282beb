using UnityEngine;

/// <summary>
/// Enemy health. A kill is reported to GameManager once; the dead enemy then stays in the scene, out
/// of play, until RespawnEnemy enables its NavMeshAgent again.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public int maxHealth;
    // Set during a grenade blast so an enemy with several colliders in range is hit once.
    public bool isTakeDame;
    public bool isDie;
    private int currentHealth;
    private UnityEngine.NavMeshAgent agent;

    void Awake()
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        currentHealth = maxHealth;
    }

    void Update()
    {
        // RespawnEnemy enables the agent again: back in play, at the maxHealth that it raised.
        if (isDie && agent.enabled)
        {
            isDie = false;
            currentHealth = maxHealth;
            SetCollidersEnabled(true);
        }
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
            // Its objects stay active, so RespawnEnemy and the kill-all calls still reach it. With
            // its colliders off, shots, blasts and patrol triggers pass it by.
            isDie = true;
            agent.enabled = false;
            SetCollidersEnabled(false);
            GameManager.Instance.MissionKilled(point, type);
        }
        else
        {
            // A hit enemy goes to where the hero is.
            GetComponent<EnemyAI>().GoToHero();
        }
    }

    private void SetCollidersEnabled(bool isEnabled)
    {
        foreach (Collider col in GetComponentsInChildren<Collider>())
        {
            col.enabled = isEnabled;
        }
    }
}
