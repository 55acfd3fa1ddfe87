/*
 * Snaps a vertical list to 60-unit slots and highlights the slot nearest the pointer while it is
 * dragged. The script sits on a child of the list container and moves that parent. On touch-down,
 * OnPress counts the parent's active children to set the scroll range. OnDrag moves the parent,
 * then rescales and fades the item0..item9 children by their distance from the nearest slot. On
 * release, the parent springs to a limit or slot, and that slot is recorded in end for ScrollEnd.
 */
using UnityEngine;

public class ArenaScrollEffect : MonoBehaviour
{
	private int _count;

	private int end;

	/// <summary>
	/// The y position of slot 0; slot j sits at startpos + j * 60.
	/// </summary>
	private float startpos = -1365f;

	private float endpos = -825f;

	/// <summary>
	/// With 5 active children endpos becomes -1365 + 240 = -1125; with none it equals startpos.
	/// </summary>
	private void SetRange(int length)
	{
		this._count = length;
		if (length < 1)
		{
			this.endpos = this.startpos;
		}
		else
		{
			this.endpos = this.startpos + (float)((length - 1) * 60);
		}
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			int num = 0;
			if (base.transform.parent.childCount > 0)
			{
				for (int i = 0; i < base.transform.parent.childCount; i++)
				{
					if (base.transform.parent.GetChild(i).gameObject.activeSelf)
					{
						num++;
					}
				}
			}
			this.SetRange(num);
		}
		else if (base.transform.parent.localPosition.y < this.startpos)
		{
			// Released below slot 0, the parent springs back to startpos with strength 20.
			Vector3 localPosition = base.transform.parent.localPosition;
			localPosition.y = this.startpos;
			SpringPosition.Begin(base.transform.parent.gameObject, localPosition, 20f);
			this.end = 0;
		}
		else if (base.transform.parent.localPosition.y > this.endpos)
		{
			Vector3 localPosition2 = base.transform.parent.localPosition;
			localPosition2.y = this.endpos;
			SpringPosition.Begin(base.transform.parent.gameObject, localPosition2, 20f);
			this.end = this._count - 1;
		}
		else
		{
			// Inside the range, this picks the first of the ten slots within 30 units of the
			// current y, which with 60-unit spacing is the nearest one.
			for (int j = 0; j < 10; j++)
			{
				if (Mathf.Abs((float)((int)this.startpos + j * 60) - base.transform.parent.localPosition.y) <= 30f)
				{
					Vector3 localPosition3 = base.transform.parent.localPosition;
					localPosition3.y = this.startpos + (float)(j * 60);
					this.end = j;
					SpringPosition.Begin(base.transform.parent.gameObject, localPosition3, 20f);
					break;
				}
			}
		}
	}

	private void OnDrag(Vector2 delta)
	{
		Vector3 localPosition = base.transform.parent.localPosition;
		// The list moves by half of the pointer's vertical delta.
		localPosition.y += delta.y * 0.5f;
		base.transform.parent.localPosition = localPosition;
		int i = 0;
		if (base.transform.parent.localPosition.y < this.startpos)
		{
			i = 0;
		}
		else if (base.transform.parent.localPosition.y > this.endpos)
		{
			i = this._count - 1;
		}
		else
		{
			// If no slot matches, i ends at 10 and every item is treated as unfocused.
			for (i = 0; i < 10; i++)
			{
				if (Mathf.Abs((float)((int)this.startpos + i * 60) - base.transform.parent.localPosition.y) <= 30f)
				{
					break;
				}
			}
		}
		// Expects children named item0 to item9 under the parent, and inactive ones are skipped.
		// Items one, two and three slots away scale to 0.97, 0.92 and 0.85, and farther ones to 1
		// - 0.07 * distance. Alpha falls by 0.25 per slot, so an item two slots away gets 0.92
		// scale and 0.5 alpha.
		for (int j = 0; j < 10; j++)
		{
			if (base.transform.parent.FindChild("item" + j.ToString()).gameObject.activeSelf)
			{
				if (j == i)
				{
					base.transform.parent.FindChild("item" + j.ToString() + "/search").gameObject.SetActive(true);
					TweenScale.Begin(base.transform.parent.FindChild("item" + j.ToString() + "/content").gameObject, 0.05f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.EaseOut;
					TweenAlpha.Begin(base.transform.parent.FindChild("item" + j.ToString() + "/content").gameObject, 0.05f, 1f).method = UITweener.Method.EaseOut;
				}
				else
				{
					base.transform.parent.FindChild("item" + j.ToString() + "/search").gameObject.SetActive(false);
					float num = (float)((Mathf.Abs(j - i) != 1) ? ((Mathf.Abs(j - i) != 2) ? ((Mathf.Abs(j - i) != 3) ? (1f - (float)Mathf.Abs(j - i) * 0.07f) : 0.85f) : 0.92f) : 0.97f);
					TweenScale.Begin(base.transform.parent.FindChild("item" + j.ToString() + "/content").gameObject, 0.05f, new Vector3(num, num, 1f)).method = UITweener.Method.EaseOut;
					TweenAlpha.Begin(base.transform.parent.FindChild("item" + j.ToString() + "/content").gameObject, 0.05f, 1f - (float)Mathf.Abs(j - i) * 0.25f).method = UITweener.Method.EaseOut;
				}
			}
		}
	}

	private void ScrollEnd()
	{
		// Shows the search marker of the slot recorded by the last release.
		base.transform.parent.FindChild("item" + this.end.ToString() + "/search").gameObject.SetActive(true);
	}
}
