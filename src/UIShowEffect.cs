/*
 * Slides the object between its Hide and ToShow local positions over Duration seconds with an
 * ease-in-out tween and a roll sound. When the tween finishes, it calls the named method on go.
 */
using UnityEngine;

public class UIShowEffect : MonoBehaviour {

	//小箭头 滚动特效   

	public float Duration = 1.0f;

	public Vector3 Hide = Vector3.zero;

	public Vector3 ToShow = Vector3.zero;

	void Awake()
	{
		//如果 待显示位置 没有特别设置  那么
		if(ToShow == Vector3.zero)
		{
			ToShow = this.transform.localPosition;
		}
	}


	public void Show(bool show,GameObject go,string callWhenFinished)
	{				
		if(show)
		{
			//播出素材
			AudioManager.PlayRollInAudio();
			// Snapping to the start point first makes each slide cover the full distance, even if
			// an earlier tween left the object elsewhere.
			this.transform.localPosition = Hide;
			TweenPosition tp = TweenPosition.Begin(gameObject,Duration,ToShow);
			tp.method = UITweener.Method.EaseInOut;
			tp.eventReceiver = go;
			tp.callWhenFinished = callWhenFinished;
		}else
		{
			//播入素材
			AudioManager.PlayRollOutAudio();
			this.transform.localPosition = ToShow;
			TweenPosition tp = TweenPosition.Begin(gameObject,Duration,Hide);
			tp.method = UITweener.Method.EaseInOut;
			tp.eventReceiver = go;
			tp.callWhenFinished = callWhenFinished;
		}		
	}
}
