/*
 * Detects swipes of the first touch by saving its position when the touch begins and comparing it
 * with the end position when the touch ends. Each axis is tested against its own minimum distance,
 * so a diagonal swipe can print both a vertical and a horizontal direction.
 */
using UnityEngine;

public class SwipeMotion : MonoBehaviour {

	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];

			switch (touch.phase) {

			case TouchPhase.Began:
				startPos = touch.position;
				break;

			case TouchPhase.Ended:
				// Zeroing the other axes makes the magnitude equal the absolute y change. For
				// example, starting at y 100 and ending at y 250 gives 150, which then needs to
				// exceed minSwipeDistY.
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

				if (swipeDistVertical > minSwipeDistY) {
					// The sign of the raw difference picks the direction: +1 means up and -1 means
					// down.
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0)//up swipe
						print("UP Swipe");
					else if (swipeValue < 0)//down swipe
						print("DOWN Swipe");
				}

				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if (swipeDistHorizontal > minSwipeDistX) {
				float swipeValue2 = Mathf.Sign(touch.position.x - startPos.x);
				if (swipeValue2 > 0)//right swipe
				print("RIGHT Swipe");
				else if (swipeValue2 < 0)//left swipe
					print("LEFT Swipe");
				}
				break;
		}
		}
	}

}
