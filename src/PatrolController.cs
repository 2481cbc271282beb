/*
 * Advances an enemy to its next patrol point, or marks it as arrived at the player, when that
 * enemy enters the trigger with a matching id.
 */
using UnityEngine;

public class PatrolController : MonoBehaviour {
	public int id;

	void OnTriggerEnter(Collider col)
	{
		EnemyAI enemy = col.gameObject.GetComponentInParent<EnemyAI> ();
		if (enemy == null) {
			return;
		}
		if (enemy.idEnemy == id) {
			if (enemy.stateEnemy == EnemyAI.EnemyState.Going_to_point_player) {
				enemy.stateEnemy = EnemyAI.EnemyState.Came_point_player;
			} else {
			
				if (enemy.direc >= 0) {
					enemy.indexPointCome = (enemy.indexPointCome + 1) % enemy.pointPatrol.Length;
				} else {
					// Adding the array length before taking the modulo keeps the index
					// non-negative. For example, with 4 points and index 0, (0 + 4 - 1) % 4 gives
					// 3.
					enemy.indexPointCome = (enemy.indexPointCome + enemy.pointPatrol.Length - 1) % enemy.pointPatrol.Length;
				}
				enemy.pointTarget.position = enemy.pointPatrol [enemy.indexPointCome].position;
				enemy.stateEnemy = EnemyAI.EnemyState.Look_around;
			}
		}
	}
}
