/*
 * Turns this bomb into an explosion. It spawns the prefab under the first next-background object,
 * plays a random explosion sound and damages every living hero within 0.25 units horizontally. It
 * then destroys the bomb.
 */
using UnityEngine;

public class SingleAirBomb : MonoBehaviour {
	public GameObject explosionPrefab;
	public AudioClip[] explosionSounds;
	public float damageRate = 1f;

	public void CreateExplode(){
		// The explosion's z is fixed at -2.51, so only x and y come from the bomb.
		GameObject explosionObject = NGUITools.AddChild(AreaGameController.Instance.backGroundNext[0], explosionPrefab);
		explosionObject.transform.position = new Vector3(transform.position.x, transform.position.y, -2.51f);
		explosionObject.GetComponent<AudioSource>().clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
		explosionObject.GetComponent<AudioSource>().Play();
		foreach(Transform child in PlayerArmy.Instance.transform){
			if(child.GetComponent<Hero>() != null && child.GetComponent<Hero>().heroData.hp > 0){
				if(Mathf.Abs(child.position.x - explosionObject.transform.position.x) < 0.25f){
					// Integer Random.Range excludes the maximum, so base damage is 5 to 9, scaled
					// by damageRate; e.g. a rate of 1.5 gives 7.5 to 13.5.
					child.GetComponent<Hero>().TakeDamage(Random.Range(5,10) * damageRate, null, true, child.transform );
				}
			}
		}
		Destroy(gameObject);

	}
}
