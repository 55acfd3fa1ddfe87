/*
 * Animates ten child sprites named 0 to 9 as a loading indicator. Update adds speed to a counter
 * each frame, and once the counter passes 10, changeIcon restores the previously highlighted
 * sprite and enlarges the next one with the enabled sprite name. preSP carries the last
 * highlighted sprite from one call to the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingChangeIcon : MonoBehaviour {

	private UISprite preSP;
	private List<UISprite> items = new List<UISprite>();
	public string enableSpriteName = "pve_coin2_1";
	public string disableSpriteName = "pve_coin4_2";
	public float speed = 1f;
	public int defualtSize = 50;
	public int indexSize = 70;
	private int delta;
	void Awake()
	{
		for(int i = 0; i < 10; i++)
		{
			UISprite sp = transform.FindChild(""+i).GetComponent<UISprite>();
			sp.height = defualtSize;
			sp.width = defualtSize;
			items.Add(sp);
		}

	}
	// Update is called once per frame
	private float control = 1f;
	void Update () {
		if(control > 10)
		{
			changeIcon();
			control = 0;
		}else{
			control += speed;
			if(control < 0)
			{
				control = -1;
			}
		}
	}
	void changeIcon()
	{
		if(items.Count <= 0)
		{
			return;
		}
		// The index is reset before it is used, so delta stays in 0–9 and the highlight wraps from
		// sprite 9 back to sprite 0.
		if(delta > 9)
		{
			delta = 0;
		}
		setEffect(preSP,disableSpriteName,defualtSize);
		setEffect(items[delta],enableSpriteName,indexSize);
		++delta;

	}
	void setEffect(UISprite sprite,string spName,int size)
	{
		if(sprite == null)
		{
			return;
		}
		sprite.spriteName = spName;
		sprite.height = size;
		sprite.width = size;
		preSP = sprite;
	}
}
