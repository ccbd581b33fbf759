/*
 * Shakes this transform for 0.2 seconds at strength 0.2, and shakes each shakeOB object at
 * strength 3, with 4 vibrations and 90 randomness.
 */
using UnityEngine;
using DG.Tweening;

public class ShakeCamera : MonoBehaviour {

	private static ShakeCamera _instance;
	
	public static ShakeCamera Instance{
		get{
			return _instance;
		}
	}

	public GameObject[] shakeOB;

	void Awake()
	{
		_instance = this;
	}

	public void Shake()
	{
		transform.DOShakePosition(0.2f,0.2f,4,90);
		for(int i=0;i<shakeOB.Length;i++)
		{
			shakeOB[i].transform.DOShakePosition(0.2f,3f,4,90);
		}
	}
}
