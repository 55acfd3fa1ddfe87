/*
 * One player marker on the star map: setValue stores the uid, name and client position, shows the
 * name and moves the marker there, and a click opens StarUserInfo for that uid and position.
 */
using UnityEngine;

public class StarSystemItem : MonoBehaviour
{
	private UILabel userNameL;

	private int mUid;

	private string mUserName;

	private Vector2 myPos;

	private void Awake()
	{
		this.userNameL = base.transform.FindChild("Name").GetComponent<UILabel>();
	}

	public void setValue(int uid, string userName, Vector2 myPos)
	{
		this.mUid = uid;
		this.mUserName = userName;
		this.myPos = myPos;
		if (this.userNameL)
		{
			this.userNameL.text = userName;
		}
		base.transform.localPosition = new Vector3(myPos.x, myPos.y, 0f);
	}

	public void setValue(StarSystemMap.ItemBean bean)
	{
		this.setValue(bean.uid, bean.name, bean.pos);
	}

	public void OnClick()
	{
		StarUserInfo.Show(this.mUid, this.myPos);
	}
}
