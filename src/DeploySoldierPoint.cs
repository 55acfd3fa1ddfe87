/*
 * Places a spawn point at a random spot inside a rectangle, spawns soldiers there over time, and
 * shows a marker on the screen border while the spot is out of view. SetPostion must run first,
 * because the deploy coroutine sends the stored pos to the fight logic. Each StartDeploy call
 * starts its own coroutine. The deployed counter lets the object destroy itself once the last of
 * them ends. Update moves the UI marker created in Awake onto the screen edge, and OnDestroy
 * removes that marker.
 */
using UnityEngine;
using System.Collections;

public class DeploySoldierPoint : MonoBehaviour {
	
	public Vector4 pos4 = new Vector4(0f,0f,0f,0f) ;
	private Vector2 pos = new Vector2(0f,0f) ;
	
	// 第一次延时
	private float firstDelay ;
	// 间隔延时
	private float jiangeDelay ;
	// 执行次数
	private int times ;
	// 兵的型号
	private string type = string.Empty ;
	// 是否已部署
	private int deployed = 0 ;
	
	private int width ;
	private int height ;
	
	private string MAIN_UI_PATH = "UI/Panels/DeployPoint" ;
	private GameObject myui ;
	
	private Vector3 camerapos = new Vector3(0f,0f,0f) ;
	private Vector3 midpos = new Vector3(0f,0f,0f) ;
	private Vector3 _camerapos = new Vector3(0f,0f,0f) ;
	private Vector3 posx = new Vector3(0f,0f,0f) ;
	private Vector3 posy = new Vector3(0f,0f,0f) ;
	private Vector3 lastpos = new Vector3(0f,0f,0f) ;
	private Vector3 _lastpos = new Vector3(0f,0f,0f) ;
	private Vector3 ppp = new Vector3(0f,0f,0f) ;
	
	public void SetPostion(Vector4 _pos)
	{
		pos4 = _pos;
		// x is drawn from pos4.x..pos4.z and y from pos4.y..pos4.w, and y then becomes the world z
		// coordinate.
		pos = new Vector2(Random.Range(pos4.x,pos4.z),Random.Range(pos4.y,pos4.w));
		this.transform.localPosition = new Vector3(pos.x,0f,pos.y);
	}
	
	public Vector4 GetPostion() {
		return this.pos4;
	}
	
	public void StartDeploy(float _firstDelay,float _jiangeDelay,int _times,string _type) {
		
		this.firstDelay = _firstDelay ;
		this.jiangeDelay = _jiangeDelay ;
		this.times = _times ;
		this.type = _type ;
		
		StartCoroutine("_StartDeploy") ;
	}
	
	public void StopAll()
	{
		// Stopped coroutines never reach the decrement, so after this call the deploy path no
		// longer destroys the object.
		StopAllCoroutines();
	}
	
	IEnumerator _StartDeploy() {
		++deployed;
		
		float _firstDelay = this.firstDelay ;
		float _jiangeDelay = this.jiangeDelay ;
		int _times = this.times ;
		string _type = this.type ;
		
		yield return new WaitForSeconds(_firstDelay);
		
		// The loop runs _times+1 passes because of <=, and it reads the saved _times copy, so a
		// later StartDeploy does not change the count of a running coroutine.
		for(int i=0;i <= _times ; i++) {
			if (!FightCtrl.instance)
				break;
			FightCtrl.instance.fightLogic.DeploySoldier(_type,pos);
			yield return new WaitForSeconds(_jiangeDelay);
		}
		
		--deployed;
		if (deployed == 0)
			Destroy(this.gameObject);
	}
	
	void Awake() {
		width  = (int)GameObject.Find("MainCamera").camera.pixelWidth ;
		height = (int)GameObject.Find("MainCamera").camera.pixelHeight;
		
		midpos = new Vector3(Screen.width/2,Screen.height/2,0f);		
		myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "DeployPoint").gameObject;
	}


	void Update() {
		
		if(ppp == GameObject.Find("MainCamera").transform.localPosition) {
			return ;
		}
		ppp = GameObject.Find("MainCamera").transform.localPosition ;
		
		camerapos = GameObject.Find("MainCamera").camera.WorldToScreenPoint(this.transform.localPosition);
		camerapos.z = 0f ;
		
		if(camerapos.x <= width && camerapos.x >= 0f && camerapos.y <= height && camerapos.y >= 0f) {
			myui.SetActive(false);
			return ;
		} else {
			myui.SetActive(true);
		}
		
		// Scales the vector from the center to the point until it meets the left or right edge
		// (posx) or the top or bottom edge (posy). Example on a 1000x600 screen: the point
		// (1500,400) gives a difference of (1000,100) and a factor of 0.5, so posx is (1000,350).
		// That lies inside the height, so posx is kept. A point straight above the center divides
		// by zero, which makes posx.y infinite, so posy is chosen.
		posx = midpos.x / Mathf.Abs(midpos.x - camerapos.x) * (camerapos - midpos) + midpos ;
		posy = midpos.y / Mathf.Abs(midpos.y - camerapos.y) * (camerapos - midpos) + midpos ;
		
		if(posx.y > height || posx.y < 0f) {
			lastpos = posy ;
		} else {
			lastpos = posx ;
		}
		
		
		// Maps pixels to UI units centred on zero: x 1000 of width 1000 gives 550, and y 350 of
		// height 600 gives 50.
		_lastpos.x = -550f + 1100f * lastpos.x / width ;
		_lastpos.y = -300f + 600f * lastpos.y / height ;
		myui.transform.localPosition = _lastpos ;
	}
	

	void OnDestroy() {
		// The marker sits under the UI root rather than under this object, so it has to be
		// destroyed here.
		if (this.myui != null)
		{
			GameObject.Destroy(this.myui);
			this.myui = null;
		}
	}
}
