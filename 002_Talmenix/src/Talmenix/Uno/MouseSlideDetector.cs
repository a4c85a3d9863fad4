/*
 * Checks whether a mouse drag between Start and Stop went far enough and roughly in a given
 * direction, measured against a screen-relative minimum length and an angle tolerance.
 */
namespace Talmenix.Uno
{
	using UnityEngine;

	/// <summary>
	/// 鼠标滑动检测器
	/// 定下一个方向,之后检测方向在Stop()的时候判断是否和我们的这个方向一致,并且滑动距离必须大于屏幕宽/高的一段比例
	/// </summary>
	public class MouseSlideDetector
	{
		/// <summary>
		/// 角度误差容忍
		/// </summary>
		public float AngleTolerance { get; set; }

		/// <summary>
		/// 最短滑动距离,是以横屏分辨率宽/竖屏高为分母算出来的百分比
		/// </summary>
		public float MinSlideLength { get; set; }

		public bool Started { get; private set; }

		private Vector3 startMouse;
		/// <summary>
		/// Target direction in degrees, in the range -180 to 180 given by Atan2.
		/// </summary>
		private float dirAngle;

		public MouseSlideDetector()
		{
			this.AngleTolerance = 45.0f;
			this.MinSlideLength = 0.1f;
		}

		public void Start(Vector3 direction)
		{
			this.startMouse = Input.mousePosition;
			direction.Normalize();
			this.dirAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
			this.Started = true;
		}

		public bool Stop()
		{
			this.Started = false;
			var deltaLength = Input.mousePosition - this.startMouse;
			var angle = Mathf.Atan2(deltaLength.y, deltaLength.x);
			var deltaAngle = angle * Mathf.Rad2Deg;

			// 获取最短滑动距离的分母
			var cosO = Mathf.Cos(angle);
			var sinO = Mathf.Sin(angle);
			var screenWidth = Screen.width;
			var screenHeight = Screen.height;
			// Half the edge-to-edge length of the line through the screen centre in the drag
			// direction. On 1920×1080 a horizontal drag gives 960, so with 0.1 it needs 96 px; a
			// vertical one gives 540, so 54 px.
			var shortLength = Mathf.Abs(screenWidth * Mathf.Abs(sinO) < screenHeight * Mathf.Abs(cosO) ? screenWidth / cosO : screenHeight / sinO) / 2.0f;
			if (deltaLength.magnitude < shortLength * this.MinSlideLength)
			{
				return false;
			}

			// 角度判定
			if (Mathf.Abs(this.dirAngle - deltaAngle) < this.AngleTolerance)
			{
				return true;
			}

			// Handles the wrap at ±180: target 170 and drag -170 differ by 340, so the drag
			// becomes 190 and the gap of 20 passes.
			if (Mathf.Abs(this.dirAngle - deltaAngle) > 180.0f)
			{
				deltaAngle += deltaAngle < 0 ? 360.0f : -360.0f;
				if (Mathf.Abs(this.dirAngle - deltaAngle) < this.AngleTolerance)
				{
					return true;
				}
			}
			return false;
		}
	}
}
