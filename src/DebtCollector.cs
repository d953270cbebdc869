/*
 * Returns its car to the spawner's pool; it does nothing without a spawner.
 */
using UnityEngine;

public class DebtCollector : MonoBehaviour {

    [HideInInspector]
    public CarSplineSpawner spawner;

	public void Collect()
	{
		if(spawner != null)
		{
			spawner.PoolObject(gameObject);
		}
	}
}
