using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadSceneTime : MonoBehaviour {
    public string loadSceneName;
    public float loadSceneTime;

    private float timePassed;
	// Use this for initialization
	void Start () {
        timePassed = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // This is scaled time, so a timeScale of 0 stops the countdown. loadSceneTime is in
        // seconds.
        timePassed += Time.deltaTime;
        if (timePassed > loadSceneTime)
        {
            SceneManager.LoadScene(loadSceneName);
        }
        
	}
}
