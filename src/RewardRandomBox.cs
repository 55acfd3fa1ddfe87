/*
 * Makes the attached position tween jump between random cells of a 3 by 3 grid, choosing new
 * endpoints every speed frames.
 */
using UnityEngine;
using System.Collections;

public class RewardRandomBox : MonoBehaviour {

	TweenPosition tPos;
	public ArrayList posList = new ArrayList(){
		new Vector3(0, 0, 0),
		new Vector3(150, 0, 0),
		new Vector3(300, 0, 0),
		
		new Vector3(0, -90, 0),
		new Vector3(150, -90, 0),
		new Vector3(300, -90, 0),
		
		new Vector3(0, -180, 0),
		new Vector3(150, -180, 0),
		new Vector3(300, -180, 0),
	};
	public int speed = 5;
	// Use this for initialization
	void Awake () {
		tPos = GetComponent<TweenPosition> ();
		RandowPos ();
	}
	
	// Update is called once per frame
	void Update () {
		RandowPos ();
	}

	public void RandowPos(){
		// With speed 5 this runs on frames 0, 5, 10 and so on, and speed must not be zero. The
		// start and end points are drawn independently, so they can be the same cell.
		if (posList != null && tPos && Time.frameCount % speed == 0) {
			int index = Random.Range (0, posList.Count);
			tPos.from = (Vector3)posList [index];
			index = Random.Range (0, posList.Count);
			tPos.to = (Vector3)posList [index];
			tPos.PlayForward ();
		}
	}

	public static ArrayList RandomSort(ArrayList array)
	{
		int aryCount = array.Count;
		System.Collections.Generic.List<int > randomArray = new System.Collections.Generic.List<int>();
		ArrayList newArray = new ArrayList ();

		// Keeps drawing until every index from 0 to count-1 has been taken once, which builds a
		// new shuffled list and leaves the input unchanged; an empty input returns an empty list.
		while (randomArray.Count < aryCount) 
		{
			int randNum = Random.Range (0, aryCount);
			if(!randomArray.Contains(randNum))
			{
				randomArray.Add(randNum);
				newArray.Add(array[randNum]);
			}
		}

		return newArray;
	}
}
