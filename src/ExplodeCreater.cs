/*
 * Spawns random explosion effects while the local map or camp is shown and the player is at point
 * 1. Update counts down from 5 to 9 seconds, then fires a burst of one to three explosions and
 * rearms for 0 to 24 seconds. Each explosion is a random prefab parented under a background layer,
 * placed at random and scaled down with height.
 */
using System;
using UnityEngine;
public class ExplodeCreater : MonoBehaviour
{
	public GameObject[] explodePrefab;
	public float nextExplodeTime;
	private static ExplodeCreater _instance;
	public static ExplodeCreater Instance
	{
		get
		{
			return ExplodeCreater._instance;
		}
	}
	private void Awake()
	{
		ExplodeCreater._instance = this;
	}
	private void Start()
	{
		this.nextExplodeTime = UnityEngine.Random.Range(5, 10);
	}
	private void Update()
	{
		if (ReGameController.Instance.localMap.activeInHierarchy || ReGameController.Instance.campObj.activeInHierarchy)
		{
			if (ReGameController.Instance.worldData.playerPointID == 1)
			{
				this.nextExplodeTime -= Time.deltaTime;
				if (this.nextExplodeTime <= 0.0)
				{
					this.nextExplodeTime = UnityEngine.Random.Range(0, 25);
					int explodeCount = UnityEngine.Random.Range(1, 4);
					for (int i = 0; i < explodeCount; i++)
					{
						this.CreateExplode(UnityEngine.Random.Range(1, 2));
					}
				}
			}
		}
	}
	private void CreateExplode(int id)
	{
		GameObject explosion = NGUITools.AddChild(AreaGameController.Instance.backGroundNext[id], this.explodePrefab[UnityEngine.Random.Range(0, this.explodePrefab.Length)]);
		float x = UnityEngine.Random.Range(-1.77f, 1.77f);
		float y = (id != 1) ? UnityEngine.Random.Range(2f, 2.5f) : UnityEngine.Random.Range(-0.8f, 1.8f);
		// Higher explosions sit deeper; y 1.8 gives z -0.82.
		float z = -1f + y / 10f;
		// World x is set first, so the next line keeps its converted local x while replacing local
		// y and z.
		explosion.transform.position = new Vector3(x, 0f, 0f);
		explosion.transform.localPosition = new Vector3(explosion.transform.localPosition.x, y, z);
		// Scale falls as height rises: y -0.8 gives 0.5, y 1.8 gives 0.175.
		AreaGameController.Instance.ScaleLegacyParticleSystems(explosion, 0.5f * (1f - (y + 0.8f) / 4f));
	}
}
