/*
 * Slides its GameObject between an offset position and its starting local position using
 * TweenPosition. Awake stores the starting position as the target and the from field as the
 * offset. Show(true) jumps to the offset and tweens in, while Show(false) tweens back out.
 * DelayShow waits showdelay or hidedelay first.
 */
using System.Collections;
using UnityEngine;

public class FightChooseEffect : MonoBehaviour 
{
	private GameObject obj;
	public float duration = 1;
	public Vector3 from = Vector3.zero;
	private Vector3 _to = Vector3.zero;
	private Vector3 _from = Vector3.zero;
	public UITweener.Method mMethod = UITweener.Method.EaseInOut;
	public float showdelay;
	public float hidedelay;
	/// <summary>
	/// The from field is read only here, so changing it later has no effect.
	/// </summary>
	void Awake () 
	{
		obj = gameObject;
		if(obj)
		{
			_to = obj.transform.localPosition;
			_from = from;
		}
	}
	
	void Start () {
	}
	
	public void Show(bool show)
	{
		if(show)
		{
			obj.transform.localPosition = _from;
			TweenPosition c = TweenPosition.Begin(obj, duration, _to); 
			c.method = mMethod;
		}
		else
		{
			obj.transform.localPosition = _to;
			TweenPosition c = TweenPosition.Begin(obj, duration, _from); 
			c.method = mMethod;
		}
	}

	public void DelayShow(bool show)
	{
		StartCoroutine(_DelayShow(show));
	}
	
	/// <summary>
	/// The position is set before the wait, so the object sits at its start point during the delay.
	/// </summary>
	IEnumerator _DelayShow(bool show)
	{
		if(show)
		{
			obj.transform.localPosition = _from;
			yield return new WaitForSeconds(showdelay);
		}
		else
		{
			obj.transform.localPosition = _to;
			yield return new WaitForSeconds(hidedelay);
		}
		Show(show);	
	}
}
