/*
 * Turns a held on-screen pointer into a joystick direction on a grid of -1, 0 and 1 and sends
 * fighter moves from it. While the pointer is down, Update takes the pointer's offset from the
 * container and snaps it to a direction. It moves the knob and calls Walk, Jump or Duck on the
 * master's fighter.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoystickController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public GameObject joystickContainer;
	public GameObject joystick;
	public MasterController master;

	private Vector2 distancePos;
	private bool isDown = false;
	private Vector3 lastPointerPos;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (isDown) {
			Vector3 pointerPos = Input.mousePosition;
			// With several touches, the touch nearest the last frame's pointer is followed.
			if (Input.touchCount > 1) {
				Touch[] touches = Input.touches;

				float distance = int.MaxValue;
				int index = 0;
				for (int i = 0; i < touches.Length; i++) {
					if (Vector3.Distance (touches [i].position, lastPointerPos) < distance) {
						distance = Vector3.Distance (touches [i].position, lastPointerPos);
						index = i;
					}
				}

				pointerPos = touches [index].position;

				distancePos = pointerPos - joystickContainer.transform.position;
			} else {
				distancePos = Input.mousePosition - joystickContainer.transform.position;
			}

			Vector3 predictionDirection = new Vector3(0, 0, 0);
			// The dominant axis becomes ±1, and the other axis is snapped from its ratio to it. An
			// offset of (100, 60) gives ratio 0.6 and direction (1, 1), which walks right and
			// jumps.
			if (Mathf.Abs(distancePos.x) > Mathf.Abs(distancePos.y))
			{
				if (distancePos.x > 0)
				{
					predictionDirection = new Vector3 (1, SimplifiedGridder(distancePos.y / Mathf.Abs(distancePos.x)));
				}
				else
				{
					predictionDirection = new Vector3 (-1, SimplifiedGridder(distancePos.y / Mathf.Abs(distancePos.x)));
				}
			} else {
				if (distancePos.y > 0)
				{
					predictionDirection = new Vector3 (SimplifiedGridder(distancePos.x / Mathf.Abs(distancePos.y)), 1);
				}
				else
				{
					predictionDirection = new Vector3 (SimplifiedGridder(distancePos.x / Mathf.Abs(distancePos.y)), -1);
				}
			}

			// Ignores drags within 25 pixels as a dead zone, measured with the chosen pointer.
			bool distanceMatter = Vector3.Distance (pointerPos, this.transform.position) > 25;
			if (distanceMatter) {
				joystick.transform.position = joystickContainer.transform.position + predictionDirection * 50;
			} else {
				joystick.transform.position = joystickContainer.transform.position;
			}

			// A downward y blocks walking, so (1, -1) ducks without moving.
			if (predictionDirection.x == 1 && distanceMatter && predictionDirection.y != -1) {
				master.mainController.Walk (1f);
			} else if (predictionDirection.x == -1 && distanceMatter && predictionDirection.y != -1) {
				master.mainController.Walk (-1f);
			}

			if (predictionDirection.y == 1 && distanceMatter) {
				master.mainController.Jump ();
			} else if (predictionDirection.y == -1 && distanceMatter) {
				master.mainController.Duck ();
			}

			lastPointerPos = pointerPos;
		}
	}

	float SimplifiedGridder(float value)
	{
		// Ratios of 0.5 or more map to 1, ratios between -0.5 and 0.5 map to 0, and everything
		// else maps to -1.
		if(value >= 0.5)
		{
			value = 1;
		}
		else
		{
			if (value < 0.5 && value > -0.5)
			{
				value = 0;
			}
			else
			{
				value = -1;
			}
		} 

		return value;
	}

	public void OnPointerDown(PointerEventData eventData) {
		isDown = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		isDown = false;
		joystick.transform.position = joystickContainer.transform.position;
	}

}
