/*
 * Drives the sky backdrop from the world clock and weather. Each frame it moves a sun or moon
 * sprite along an arc between two anchors, creates stars at night and keeps cloud count and base
 * cloud alpha in line with the weather. It also spawns birds on a random timer and flashes
 * thunder. The main camera's colour grading exposure follows the area type and hour, rises during
 * a flash and is 0 indoors or on quit. Clouds and birds are created on enable and destroyed on
 * disable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.PostProcessing;

public class SkyController : MonoBehaviour {
	public CloudState cloudState;
	public GameObject baseCloud;
	public GameObject cloudPrefab;
	public List<GameObject> cloud;
	public int[] cloudNumRange;
	public int cloudStateAddNum;
	public float[] cloudSpeedRange;
	public bool starShown;
	public GameObject starPrefab;
	public List<GameObject> star;
	public int[] starNumRange;
	public List<GameObject> bird;
	public GameObject[] birdPrefabs;
	public float lastGenerateBirdTime;
	public GameObject sun;
	public Sprite sunSprite;
	public Sprite[] moonSprite;
	bool sunSetted;
	bool moonSetted;
	/// <summary>
	/// Indexed by (int)cloudState, so cloud states must map to 0 to 2.
	/// </summary>
	float[] CloudStateBaseAlpha = new float[3]{0.4f, 0.65f, 0.9f};
	public Transform sunRise;
	public Transform sunSet;
	public GameObject thunderPrefab;
	public Sprite[] thunderSprite;
	public float nextThunderTime;
	public float totalThunderTime;
	public float leftThunderTime;

	private Vector3 center;
	private Vector3 riseRelCenter;
	private Vector3 setRelCenter;
	static SkyController _instance;


	public static SkyController Instance{
		get {
			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}

	void Start(){
		sunSetted = false;
		moonSetted = false;
		// The arc center lies midway between the rise and set anchors and 45 units lower; slerping
		// the anchor offsets from it traces a curved path.
		center = (sunRise.localPosition + sunSet.localPosition) * 0.5f;
		center -= new Vector3(0,45,0);
		riseRelCenter = sunRise.localPosition - center;
		setRelCenter = sunSet.localPosition - center;
	}

	void SetMoon(){
		int nowDay = ReGameController.Instance.worldData.day;
		// Picks one of five moon sprites: days run in 15-day halves with one sprite per 3 days.
		// E.g. day 20 is an odd half, giving index 19%15/3=1 unflipped; day 5 gives 4-1=3 flipped.
		if((nowDay - 1) / 15 % 2 == 1){
			sun.GetComponent<SpriteRenderer>().sprite = moonSprite[(nowDay - 1) % 15 / 3];
			sun.GetComponent<SpriteRenderer>().flipX = false;
		}else{
			sun.GetComponent<SpriteRenderer>().sprite = moonSprite[4 - (nowDay - 1) % 15 / 3];
			sun.GetComponent<SpriteRenderer>().flipX = true;
		}
	}

	void OnEnable(){
		GenerateCloud();
		RandomGenerateBirdTime();

	}

	void OnDisable(){
		ClearCloud();
		ClearBird();
	}

	void RandomGenerateBirdTime(){
		// Integer Range excludes 90, so the next flock comes after 5 to 89 seconds.
		lastGenerateBirdTime = Random.Range(5,90); 
	}

	void GenerateBird(){
		// 0 to 3 birds, so a flock can be empty.
		int totalBirdNum = Random.Range(0,4);
		for(int i = 0; i < totalBirdNum; i++){
			GameObject oneBird = NGUITools.AddChild(gameObject, birdPrefabs[Random.Range(0, birdPrefabs.Length)]);
			oneBird.GetComponent<BirdController>().ResetBird();
			bird.Add(oneBird);
		}
	}

	void ClearBird(){
		for(int i = bird.Count - 1; i >= 0; i--){
			Destroy(bird[i]);
		}
		bird.Clear();
	}

	void GenerateCloud(){
		// The upper bound is excluded, so cloudNumRange[1] clouds are never chosen.
		int totalCloudNum = Random.Range(cloudNumRange[0], cloudNumRange[1]);
		for(int i = 0; i < totalCloudNum; i++){
			AddCloud(false);
		}
	}

	void GenerateStar(){
		// Old stars are destroyed first, so each night gets a fresh set.
		for(int i = star.Count - 1; i >= 0; i--){
			Destroy(star[i]);
		}
		star.Clear();
		int totalStarNum = Random.Range(starNumRange[0], starNumRange[1]);
		for(int i = 0; i < totalStarNum; i++){
			AddStar();
		}
	}
	void AddStar(){
		GameObject oneStar = NGUITools.AddChild(gameObject, starPrefab);
		oneStar.name = "star";
		oneStar.GetComponent<SpriteRenderer>().color = Color.white * Random.Range(0.5f,1);
		oneStar.transform.localScale = Vector3.one * Random.Range(0.05f, 0.5f);
		// X spreads across the width of this object's own sprite, centred on it.
		float starXPos = Random.Range(-0.5f * GetComponent<SpriteRenderer>().sprite.bounds.size.x, 0.5f * GetComponent<SpriteRenderer>().sprite.bounds.size.x);
		float starYPos = Random.Range(3f,5f);
		oneStar.transform.localPosition = new Vector3(starXPos, starYPos, -0.1f);
		star.Add(oneStar);
	}
	void AddCloud(bool useAnimation){
		GameObject oneCloud = NGUITools.AddChild(gameObject, cloudPrefab);
		oneCloud.GetComponent<Cloud>().ResetCloud(false);
		cloud.Add(oneCloud);
		if(useAnimation){
			oneCloud.GetComponent<TweenAlpha>().PlayForward();
		}

	}
	void HideCloud(bool useAnimation){
		// Picks a random cloud, so the list must not be empty.
		GameObject tmp = cloud[Random.Range(0,cloud.Count)];
		cloud.Remove(tmp);
		if(useAnimation){
			tmp.GetComponent<TweenAlpha>().PlayReverse();
			// The cloud fades out and is destroyed one second after the fade ends.
			tmp.GetComponent<DestroyAfterTimeOld>().lifeTime = tmp.GetComponent<TweenAlpha>().duration + 1;
			tmp.GetComponent<DestroyAfterTimeOld>().enabled = true;
		}else{
			Destroy(tmp);
		}
	}
	void ClearCloud(){
		for(int i = cloud.Count - 1; i >= 0; i--){
			Destroy(cloud[i]);
		}
		cloud.Clear();
	}

	void Update(){
		float nowHour = ReGameController.Instance.worldData.hour;
		float nowPercent;
		// Day covers hours 6 to 18 inclusive, mapped to 0 to 1 along the arc.
		if(nowHour >= 6 && nowHour <= 18){
			nowPercent = (nowHour - 6) / 12;
			if(!sunSetted){
				sun.GetComponent<SpriteRenderer>().sprite = sunSprite;
				sun.GetComponent<SpriteRenderer>().flipX = false;
				sun.GetComponent<SpriteRenderer>().flipY = false;
				sunSetted = true;
			}
			moonSetted = false;
			if(starShown){
				starShown = false;
			}
		}else{
			// Night also maps to 0 to 1: hour 18 gives 0 and midnight 0.5; e.g. hour 3 gives
			// (3+6)/12=0.75.
			if(nowHour > 18){
				nowPercent = (nowHour - 18) / 12;
			}else{
				nowPercent = (nowHour + 6) / 12;
			}
			// The flags let each sprite swap run once per day or night change instead of every
			// frame.
			if(!moonSetted){
				SetMoon();
				moonSetted = true;
			}
			sunSetted = false;
			if(!starShown){
				starShown = true;
				GenerateStar();
			}
		}
		sun.transform.localPosition = Vector3.Slerp(riseRelCenter, setRelCenter,  nowPercent);
		sun.transform.localPosition += center;
		// Z is forced to -1 after slerping, so the arc is only planar in x and y.
		sun.transform.localPosition = new Vector3(sun.transform.localPosition.x, sun.transform.localPosition.y, -1);
		ManageCloudNum();

		lastGenerateBirdTime -= Time.deltaTime;
		if(lastGenerateBirdTime <= 0){
			RandomGenerateBirdTime();
			GenerateBird();
		}

		if(EnvironmentController.Instance.nowWeather.generateThunder){
			nextThunderTime -= Time.deltaTime;
			if(nextThunderTime <= 0){
				// The next strike comes after 4 to 13 seconds, and each flash lasts 0.45 to 0.55
				// seconds.
				nextThunderTime = Random.Range(4f,13f);
				totalThunderTime = Random.Range(0.45f, 0.55f);
				leftThunderTime = totalThunderTime;
				GameObject tmp = NGUITools.AddChild(gameObject, thunderPrefab);
				tmp.GetComponent<SpriteRenderer>().sprite = thunderSprite[Random.Range(0, thunderSprite.Length)];
				tmp.GetComponent<SpriteRenderer>().flipX = Random.Range(0,2) == 0 ? true : false;
				tmp.transform.localScale = 0.3f * Vector3.one;
				tmp.transform.localPosition = new Vector3(Random.Range(-8f, 8f), 5.4f, -5);
				// Integer Range picks one of the clips numbered 0 to 5.
				NGUITools.PlaySound(Resources.Load ("Sound/Thunder/" + Random.Range(0,6).ToString()) as AudioClip, 0.6f);
			}

		}

		float areaExposure = GetAreaExposure();
		if(LocalEventController.Instance.isIndoor){
			SetExposure(0);
		}else{
			if(leftThunderTime > 0){
				// Exposure jumps by 9 at the start of a flash and falls linearly back to the area
				// value; e.g. halfway through it is area + 4.5.
				SetExposure(areaExposure + 9 * leftThunderTime / totalThunderTime);
				leftThunderTime -= Time.deltaTime;
				if(leftThunderTime <= 0){
					leftThunderTime = 0;
					SetExposure(areaExposure);
				}
			}else{
				// Writes only on a change, because SetExposure replaces the whole colour grading
				// settings.
				if(GetExposure() != areaExposure){
					SetExposure(areaExposure);
				}
			}
		}

	}

	void OnApplicationQuit(){
		SetExposure(0);
	}

	void SetExposure(float postExposureNum){
		// Curves and channel mixer are kept, but contrast, hue, saturation, temperature and tint
		// are reset to neutral values on every call.
		PostProcessingBehaviour ppBehaviour = Camera.main.GetComponent<PostProcessingBehaviour>();
		var currCurves = ppBehaviour.profile.colorGrading.settings.curves;
		var currChannelMixer = ppBehaviour.profile.colorGrading.settings.channelMixer;
		ppBehaviour.profile.colorGrading.settings = new ColorGradingModel.Settings()
		{
			basic = 
				new ColorGradingModel.BasicSettings
				{
					postExposure = postExposureNum,
					contrast = 1f,
					hueShift = 0,
					saturation = 1,
					temperature = 0,
					tint = 0
				},
			curves = currCurves,
			channelMixer = currChannelMixer,

		};
	}

	float GetExposure(){
		PostProcessingBehaviour ppBehaviour = Camera.main.GetComponent<PostProcessingBehaviour>();
		var currSetting = ppBehaviour.profile.colorGrading.settings;
		return currSetting.basic.postExposure;
	}

	float GetAreaExposure(){
		// With no player point the exposure is 0; otherwise the area type indexes areaTypeData.
		float baseExposure = ReGameController.Instance.worldData.playerPoint == null ? 0 : ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].baseExposure;
		if(baseExposure == 0){
			return 0;
		}
		float nowHour = ReGameController.Instance.worldData.hour;
		// Full exposure runs from 6 to 18 and none from 20 to 4, with two-hour linear ramps at
		// dusk and dawn; e.g. base 2 at hour 19 gives 2*(20-19)*0.5=1.
		if(nowHour >= 6 && nowHour < 18){
			baseExposure = baseExposure;
		}else if (nowHour >= 20 || nowHour < 4){
			baseExposure = 0;
		}else if (nowHour >= 18 && nowHour < 20){
			baseExposure = baseExposure * (20 - nowHour) * 0.5f;
		}else{
			baseExposure = baseExposure * (nowHour - 4) * 0.5f;
		}
		return baseExposure;
	}

	void ManageCloudNum(){
		if(cloudState != EnvironmentController.Instance.nowWeather.cloudState){
			cloudState = EnvironmentController.Instance.nowWeather.cloudState;
			// Each cloud-state step adds cloudStateAddNum clouds; the loop adds or fades clouds
			// one at a time until the count matches.
			int shouldCloudNum = Random.Range(cloudNumRange[0], cloudNumRange[1]) + cloudStateAddNum * (int)cloudState;
			while(shouldCloudNum != cloud.Count){
				if(shouldCloudNum > cloud.Count){
					AddCloud(true);
				}else{
					HideCloud(true);
				}
			}
		}

		// The base cloud fades toward its state's alpha. If the tween is already running, only its
		// target changes and it is not restarted.
		float shouldCloudAlpha = CloudStateBaseAlpha[(int)cloudState];
		if(baseCloud.GetComponent<SpriteRenderer>().color.a != shouldCloudAlpha){
			baseCloud.GetComponent<TweenAlpha>().to = shouldCloudAlpha;
			if(!baseCloud.GetComponent<TweenAlpha>().enabled){
				baseCloud.GetComponent<TweenAlpha>().from = baseCloud.GetComponent<SpriteRenderer>().color.a;
				baseCloud.GetComponent<TweenAlpha>().ResetToBeginning();
				baseCloud.GetComponent<TweenAlpha>().PlayForward();
			}
		}



	}
}
