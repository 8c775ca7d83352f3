/*
 * When a collider leaves this trigger, its parent object is destroyed, unless the collider is
 * tagged as a shell.
 */
using UnityEngine;

public class BoundaryDestroy : MonoBehaviour 
{
	private Transform parentkiller;

	void OnTriggerExit (Collider other)
	{
		parentkiller = other.transform;

		if (parentkiller.tag != "EnemyShell" && parentkiller.tag != "PlayerShell"){
			Destroy(other.transform.parent.gameObject);
		}
	}//ontriggerexit
}//BoundaryDestroy
