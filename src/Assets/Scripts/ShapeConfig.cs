/*
 * Builds cell-offset lists for shapes of two, three and four pieces in Awake and groups them by
 * piece count into doubleCapsList, threeCapsList and fourCapsList. Each offset is relative to a
 * piece at (0,0). Instance is assigned only after every list is filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShapeConfig : MonoBehaviour {

	private static ShapeConfig _instance;
	
	public static ShapeConfig Instance{
		get{
			return _instance;
		}
	}

	public List<List<Vector2>> doubleCapsList = new List<List<Vector2>>(); 

	public List<Vector2> double1 = new List<Vector2>();
	public List<Vector2> double2 = new List<Vector2>();
	public List<Vector2> double3 = new List<Vector2>();
	public List<Vector2> double4 = new List<Vector2>();

	public List<List<Vector2>> threeCapsList = new List<List<Vector2>>();

	public List<Vector2> three1 = new List<Vector2>();//正三角

	public List<List<Vector2>> fourCapsList = new List<List<Vector2>>();

	public List<Vector2> four1 = new List<Vector2>();//正方形
	public List<Vector2> four2 = new List<Vector2>();//横的直线
	public List<Vector2> four3 = new List<Vector2>();//碑

	// Use this for initialization
	void Awake () {

			
		// The four two-piece shapes pair the origin with its right, left, upper and lower
		// neighbour, in that order.
		double1.Add(new Vector2(0,0));
		double1.Add(new Vector2(1,0));

		doubleCapsList.Add (double1);
		
		double2.Add(new Vector2(0,0));
		double2.Add(new Vector2(-1,0));
				
		doubleCapsList.Add (double2);
		
		double3.Add(new Vector2(0,0));
		double3.Add(new Vector2(0,1));

		doubleCapsList.Add (double3);

		double4.Add(new Vector2(0,0));
		double4.Add(new Vector2(0,-1));

		doubleCapsList.Add(double4);
		
		//three
		
		three1.Add(new Vector2(0,0));
		three1.Add(new Vector2(1,0));
		// The apex sits 0.9 high rather than 1, above the midpoint of the base.
		three1.Add(new Vector2(0.5f,0.9f));
		
		threeCapsList.Add (three1);


		//Four
		
		four1.Add(new Vector2(0,0));
		// The corners go counter-clockwise from the origin.
		four1.Add(new Vector2(1,0));
		four1.Add(new Vector2(1,1));
		four1.Add(new Vector2(0,1));
		
		fourCapsList.Add(four1);
		
		four2.Add(new Vector2(0,0));
		four2.Add(new Vector2(1,0));
		four2.Add(new Vector2(2,0));
		four2.Add(new Vector2(3,0));
		
		fourCapsList.Add (four2);
		
		// This shape holds the origin, its right neighbour, the cell above that neighbour and the
		// cell below the origin.
		four3.Add(new Vector2(0,0));
		four3.Add(new Vector2(1,0));
		four3.Add(new Vector2(1,1));
		four3.Add(new Vector2(0,-1));
		
		fourCapsList.Add(four3);

		_instance = this;

	}

}
