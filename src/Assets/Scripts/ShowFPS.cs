/*
 * Sets the target frame rate to 60 and draws a red frames-per-second label, recomputed after at
 * least f_UpdateInterval seconds of real time.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
	public float f_UpdateInterval = 0.5F;
	private float f_LastInterval;
	private int i_Frames = 0;
	private float f_Fps;
	
	private GUIStyle labelStyle;

	void Start() {
	
		Application.targetFrameRate = 60;
		f_LastInterval = Time.realtimeSinceStartup;
		i_Frames = 0;

		labelStyle= new GUIStyle ();
		labelStyle.fontSize = 30;
		labelStyle.normal.textColor = Color.red;
	}

	void OnGUI(){

		GUI.Label (new Rect (0, 100, 500, 500), "FPS:" + f_Fps.ToString("f2"), labelStyle);
		
	}

	void Update() {
		++i_Frames;
		if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval) {
			// Frames are divided by elapsed real time, so 31 frames over 0.52 seconds gives about
			// 59.6.
			f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
			i_Frames = 0;
			f_LastInterval = Time.realtimeSinceStartup;
		}
	}
}
