using UnityEngine;
using System.Collections;

/// <summary>
/// A button of the army menus that pops in and out. PlayEffect waits delay seconds and grows the
/// button from nothing in POP_TIME / speed seconds, so a menu can stagger its buttons; DePlayEffect
/// shrinks it away and deactivates it. Its colliders only take clicks while it is shown.
/// </summary>
public class ArmyButton : MonoBehaviour
{
	const float POP_TIME = 0.5f;
	const float HIDE_TIME = 0.1f;

	public void PlayEffect(float delay, float speed)
	{
		// Toggling stops every coroutine of an earlier show or hide.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		EnableColliders(false);
		StartCoroutine(_PlayEffect(delay, speed));
	}

	IEnumerator _PlayEffect(float delay, float speed)
	{
		yield return new WaitForSeconds(delay);
		TweenScale tween = TweenScale.Begin(gameObject, POP_TIME / (speed > 0f ? speed : 1f), Vector3.one);
		tween.method = UITweener.Method.EaseOut;
		EnableColliders(true);
	}

	public void DePlayEffect()
	{
		EnableColliders(false);
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		StopAllCoroutines();
		TweenScale tween = TweenScale.Begin(gameObject, HIDE_TIME, Vector3.zero);
		tween.method = UITweener.Method.EaseIn;
		StartCoroutine(_DePlayEffect());
	}

	IEnumerator _DePlayEffect()
	{
		yield return new WaitForSeconds(HIDE_TIME);
		gameObject.SetActive(false);
	}

	void EnableColliders(bool enable)
	{
		foreach (BoxCollider box in GetComponentsInChildren<BoxCollider>())
		{
			box.enabled = enable;
		}
	}
}
