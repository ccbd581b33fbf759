/*
 * Turns this object while a finger is held, using each frame's finger movement around the screen
 * centre. The touch callbacks set isTouching and the start point. Update rotates the object,
 * copies the rotation onto magnetShadow and, during guide step 1, advances the guide once enough
 * turning has accumulated.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Rotate : MonoBehaviour {

	public int maxSpeed = 10;

	public float damping = 0.3f;

	private bool isTouching;

	public Slider dampingSlider;

	public Text dampingNum;

	public Slider maxSpeedSlider;

	public Text maxSpeedgNum;

	public GameObject magnetShadow;

	// Use this for initialization
	void OnEnable () {
		isTouching = false;
	}

	private float rotateAngleCount = 0;

	private Vector2 downPos;

	void Start(){
		TouchHandle.AddOnTouchDown(delegate() {
			downPos = Input.mousePosition;
			isTouching = true;
		});

		TouchHandle.AddOnTouchUp(delegate() {
			isTouching = false;
		});
			
	}

	// Update is called once per frame
	void Update () {
		
		// Rotation happens only during a started, unpaused, unfinished game that is flagged to
		// continue.
		if (isTouching && GameManager.Instance.isContinue && GameManager.Instance.isStart == true && GameManager.Instance.isEnd == false && !GameManager.Instance.isPause)
		{
			Vector2 posStart = downPos;
			Vector2 posEnd = Input.mousePosition;
			
			float swipeDis = Vector2.Distance(posStart, posEnd);
			
			Vector2 center = new Vector2(Screen.width / 2, Screen.height / 2);
			
			Vector2 downPosVector = posStart - center;
			Vector2 touchPosVector = posEnd - center;
			
			downPosVector.Normalize();
			touchPosVector.Normalize();
			
			float crossValue = Cross(downPosVector, touchPosVector);
			float dotValue = Vector2.Dot(downPosVector, touchPosVector);
			
			
			// The clamps catch float overshoot just past the unit range.
			if (crossValue > 1)
			{
				crossValue = 1;
			}
			else if (crossValue < -1)
			{
				crossValue = -1;
			}
			
			if (dotValue > 1)
			{
				dotValue = 1;
			}
			else if (dotValue < -1)
			{
				dotValue = -1;
			}

			float curClockWiseAngle = 0f;

			// Only the sign of this angle is used below. A positive cross, which is a
			// counter-clockwise finger move, gives a negative value. A touch exactly at the centre
			// normalizes to zero and lands in the PI branch.
			if (crossValue > 0) 
			{
				curClockWiseAngle = -Vector2.Angle(downPosVector, touchPosVector);
			}
			else if (crossValue < 0)
			{
				curClockWiseAngle = Vector2.Angle(downPosVector, touchPosVector);
			}
			else 
			{
				if (dotValue > 0)
				{
					curClockWiseAngle = 0;

				} else {
				
					curClockWiseAngle = Mathf.PI;

				}
			}

			if (curClockWiseAngle > 0)
			{
				// The magnitude is swipe length times damping: 20 pixels at 0.3 gives 6 degrees,
				// and 50 pixels gives 15, which is clamped to maxSpeed 10.
				curClockWiseAngle = damping * swipeDis;
			}
			else
			{
				curClockWiseAngle = -damping * swipeDis;
			}


			if (curClockWiseAngle > maxSpeed)
			{
				curClockWiseAngle = maxSpeed;
			}

			if (curClockWiseAngle < -maxSpeed)
			{
				curClockWiseAngle = -maxSpeed;
			}

			transform.Rotate(0.0f, 0.0f, -curClockWiseAngle);

			if (PlayerPrefs.GetInt("Guide")==1)
			{
				rotateAngleCount += Mathf.Abs(-curClockWiseAngle);

				// At 10 degrees a frame, the guide advances after 9 frames.
				if(rotateAngleCount >= 90)
				{
					ActionController.Instance.GuidePanleOutAction();
					PlayerPrefs.SetInt("Guide",2);

					ActionController.Instance.GuidePart2InAction();
					rotateAngleCount = 0;
				}
			}

			magnetShadow.transform.rotation = transform.rotation;
		
			// Resetting the start point makes swipeDis the movement in one frame, not the distance
			// from the first touch.
			downPos = Input.mousePosition;
		}
		
	}

	private float Cross(Vector2 self,Vector2 other)
	{
		return self.x*other.y-self.y*other.x;
	}
}
