/*
 * The camera follows target in LateUpdate, which runs after the target has moved, then clamps its
 * position into bounds.
 */
using UnityEngine;

namespace DorviRo.Filters2D.Demo
{
	public class CameraPlatformer : MonoBehaviour
	{

		public Transform		target;
		public Vector2			offset;
		public Vector2			easing;
		public Rect				bounds;

		Camera	_cam;	

		private void Start()
		{
			_cam = GetComponent<Camera>();
		}

		// Update is called once per frame
		void LateUpdate()
		{
			if (!target)
			{
				return;
			}

			// The gap from the camera to the goal point, target − offset.
			float diffX = target.position.x - offset.x - _cam.transform.position.x;
			float diffY = target.position.y - offset.y - _cam.transform.position.y;

			// Each frame the camera moves this fraction of the gap. With easing 0.1 and a gap of
			// 10, it moves 1 unit; 1 snaps to the goal, and 0 keeps that axis still.
			float easingX = diffX * easing.x;
			float easingY = diffY * easing.y;

			_cam.transform.position += new Vector3(easingX, easingY);

			Vector3 temp = _cam.transform.position;

			// Each axis is clamped separately, after easing, so the camera never leaves bounds
			// even when the target does.
			if (temp.x <= bounds.xMin)
			{
				temp.x = bounds.xMin;
			}
			else if (temp.x >= bounds.xMax)
			{
				temp.x = bounds.xMax;
			}

			if (temp.y <= bounds.yMin)
			{
				temp.y = bounds.yMin;
			}
			else if (temp.y >= bounds.yMax)
			{
				temp.y = bounds.yMax;
			}
			_cam.transform.position = temp;
		}

	}

}
