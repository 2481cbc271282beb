using UnityEngine;

/// <summary>
/// Walks the patrol points, looks around at each, goes after the hero when it sees it or is shot,
/// and fires at the hero while it is in range during a match.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public enum EnemyState
    {
        Going_to_point_patrol,
        Look_around,
        Going_to_point_player,
        Came_point_player
    }

    public int idEnemy;
    public EnemyState stateEnemy;
    // 0 or more walks the patrol points forward, below 0 backward.
    public int direc;
    public int indexPointCome;
    public Transform[] pointPatrol;
    public Transform pointTarget;
    // Seconds between shots.
    public float hitchFire;
    // Damage of one shot.
    public int enemyDam;
    [SerializeField]
    private float rangeSight;
    [SerializeField]
    private float rangeFire;
    [SerializeField]
    private float timeLookAround;
    [SerializeField]
    private float speedLookAround;

    private UnityEngine.NavMeshAgent agent;
    private HeroHealth hero;
    private float timeLook;
    private float timeFire;

    void Start()
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        hero = FindObjectOfType<HeroHealth>();
        // The target's PatrolController only reacts to the enemy whose id it holds.
        pointTarget.GetComponent<PatrolController>().id = idEnemy;
    }

    void Update()
    {
        // A dead enemy's agent is disabled, and a disabled agent takes no destination. It waits in
        // the state it starts with until RespawnEnemy enables the agent again.
        if (!agent.enabled)
        {
            stateEnemy = EnemyState.Going_to_point_patrol;
            timeLook = 0;
            timeFire = 0;
            return;
        }
        Vector3 toHero = hero.transform.position - transform.position;
        toHero.y = 0;
        // Enemies only notice and shoot the hero while a match is on and the hero lives.
        bool isPlaying = !GameManager.Instance.isGameEnd && !hero.isDie;
        if (isPlaying && toHero.magnitude <= rangeFire)
        {
            agent.destination = transform.position;
            transform.rotation = Quaternion.LookRotation(toHero);
            timeFire += Time.deltaTime;
            if (timeFire >= hitchFire)
            {
                timeFire = 0;
                hero.Takedame(enemyDam);
            }
            return;
        }
        timeFire = 0;
        if (isPlaying && toHero.magnitude <= rangeSight)
        {
            GoToHero();
        }
        switch (stateEnemy)
        {
            case EnemyState.Look_around:
                agent.destination = transform.position;
                transform.Rotate(0, speedLookAround * Time.deltaTime, 0);
                timeLook += Time.deltaTime;
                if (timeLook >= timeLookAround)
                {
                    timeLook = 0;
                    stateEnemy = EnemyState.Going_to_point_patrol;
                }
                break;
            case EnemyState.Came_point_player:
                // Back to the patrol from the point it was heading for.
                pointTarget.position = pointPatrol[indexPointCome].position;
                stateEnemy = EnemyState.Going_to_point_patrol;
                break;
            default:
                agent.destination = pointTarget.position;
                break;
        }
    }

    /// <summary>
    /// Puts the target where the hero is now and walks there.
    /// </summary>
    public void GoToHero()
    {
        pointTarget.position = hero.transform.position;
        stateEnemy = EnemyState.Going_to_point_player;
    }
}
