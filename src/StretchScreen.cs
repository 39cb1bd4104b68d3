/*
 * Post-processing effect that draws each rendered frame through mat, passing StretchFactor,
 * WeakFactor and screenPos in as shader properties.
 */
using UnityEngine;
using DG.Tweening;

public class StretchScreen : MonoBehaviour
{
	public Material mat;
	
	public float StretchFactor; // 挤扁 拉伸图像的系数
	public float WeakFactor; // 图像弱化系数 
	public Vector4 screenPos;

	private static StretchScreen _instance;
	public static StretchScreen Instance {
		get{ return _instance;} 
	}

	void Awake ()
	{
		_instance = this;
		StretchFactor = 0;
	}


	public void PlayStretch(int times){
		// Tweens StretchFactor to -0.6 over 0.6 seconds and back, for the given number of yoyo
		// loops; Awake's zero is the resting value.
		DOTween.To (()=>StretchFactor,x=>StretchFactor=x,-0.6f,0.6f).SetLoops (times,LoopType.Yoyo);
		NGUITools .PlaySound (Resources .Load ("Sound/Swish")as AudioClip ,0.8f);
	}

	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		
		if (null != mat)
		{
			mat.SetFloat ("_StretchFactor", StretchFactor);
			mat.SetFloat ("_WeakFactor", WeakFactor);
			mat.SetVector ("_ScreenPos", screenPos);
		}
		Graphics.Blit (source, destination, mat);
	}
}
