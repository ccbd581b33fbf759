/*
 * Starts an endless iTween pulse that scales this object to 0.9 on x and y over half a second and
 * back, with expo easing. The three Animation methods only log their argument.
 */
using UnityEngine;
using System.Collections;

public class ScaleAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Hashtable hashtable = new Hashtable();

		hashtable.Add("scale",new Vector3(0.9f,0.9f,1));
		hashtable.Add("time",0.5f);
		hashtable.Add("easeType",iTween.EaseType.easeInOutExpo);
		hashtable.Add("loopType",iTween.LoopType.pingPong);

		iTween.ScaleTo(gameObject,hashtable);

	}

	void AnimationStart(float f)
	{
		Debug.Log("start :"+f);

	}


	void AnimationEnd(string f)
	{
		Debug.Log("end : "+f);
	}

	void AnimationUpdate(bool f)
	{
		Debug.Log("update :"+f);
	}
}
