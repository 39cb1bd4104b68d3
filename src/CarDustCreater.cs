/*
 * Spawns dust objects under this object's parent at this object's position, once per
 * carDustCreateTime seconds while its AudioSource plays, each growing to a random scale.
 */
using UnityEngine;

public class CarDustCreater : MonoBehaviour
{
    public GameObject carDust;
    public float carDustCreateTime;
    private float nextTime;

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            nextTime-= Time.deltaTime;
            if(nextTime <= 0)
            {
                nextTime = carDustCreateTime;
                GameObject newDust=NGUITools.AddChild(transform.parent.gameObject, carDust);
                // Each dust piece tweens to a uniform scale between 0.4 and 0.8, so successive
                // puffs differ in size.
                newDust.GetComponent<TweenScale>().to = Vector3.one * Random.Range(0.4f, 0.8f);
                newDust.transform.position = transform.position;
            }

        }
        else
        {
            
            // Zeroing the timer makes the first dust appear on the very first frame the sound
            // starts again.
            nextTime = 0f;
        }
    }
}
