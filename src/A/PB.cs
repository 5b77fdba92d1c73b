using UnityEngine;

namespace A
{
	/// <summary>
	/// The battle camera: a position (the entity's position, height in the third component) and a
	/// point it looks at, with the world's third axis up. Its controller (N) moves both; the camera
	/// maps screen points onto the ground plane and world points onto the screen with a
	/// perspective of FieldOfView degrees across the screen height.
	/// </summary>
	public sealed class PB : L
	{
		/// <summary>Vertical field of view, in degrees.</summary>
		private const float FieldOfView = 60f;

		private CQ lookAt;

		public JL N
		{
			get;
			set;
		}

		/// <summary>
		/// Taking the scene's camera object also takes its place and view direction: the look-at
		/// point is where the view meets the ground (or one unit ahead when it does not).
		/// </summary>
		public override GameObject GameObject
		{
			get { return base.GameObject; }
			set
			{
				base.GameObject = value;
				if (value != null)
				{
					Vector3 p = value.transform.position;
					Vector3 f = value.transform.forward;
					this.position = new CQ(p.x, p.z, p.y);
					Vector3 forward = new Vector3(f.x, f.z, f.y);
					float t = forward.z < 0f && p.y > 0f ? -p.y / forward.z : 1f;
					this.lookAt = new CQ(p.x + forward.x * t, p.z + forward.y * t, p.y + forward.z * t);
				}
			}
		}

		public CQ get_O()
		{
			return this.lookAt;
		}

		public void set_O(CQ point)
		{
			this.lookAt = point;
		}

		/// <summary>Looking down onto the ground, the way the battle is seen.</summary>
		public bool IsValidFront
		{
			get { return this.lookAt.z < this.Position.z; }
		}

		/// <summary>Moves the camera and its look-at point by the same offset.</summary>
		public void P(CQ offset)
		{
			this.Position = this.Position + offset;
			this.lookAt = this.lookAt + offset;
		}

		/// <summary>
		/// Turns the camera and its look-at point about the upright axis through pivot by angle
		/// degrees.
		/// </summary>
		public void O(ZP angle, CQ pivot)
		{
			Quaternion turn = Quaternion.AngleAxis(angle.ToFloat(), new Vector3(0f, 0f, 1f));
			this.Position = pivot + (CQ)(turn * (Vector3)(this.Position - pivot));
			this.lookAt = pivot + (CQ)(turn * (Vector3)(this.lookAt - pivot));
		}

		/// <summary>
		/// Zooms by factor about a world point: the camera and its look-at point move toward the
		/// point (factor above one) or away from it.
		/// </summary>
		public void Zoom(ZP factor, CQ point)
		{
			this.Position = point + (this.Position - point) / factor;
			this.lookAt = point + (this.lookAt - point) / factor;
		}

		/// <summary>
		/// The ground point (third component zero) under a screen point, measured from the top left;
		/// null when the ray through it does not go down.
		/// </summary>
		public Vector3? cte(BQ screenPoint)
		{
			Vector3 dir = RayDirection(screenPoint.x.ToFloat(), screenPoint.y.ToFloat());
			Vector3 pos = (Vector3)this.Position;
			if (dir.z >= 0f)
			{
				return null;
			}
			float t = -pos.z / dir.z;
			return new Vector3(pos.x + dir.x * t, pos.y + dir.y * t, 0f);
		}

		/// <summary>
		/// The screen point of a world point, measured from the top left, with the distance along
		/// the view in the third component; null for a point behind the camera.
		/// </summary>
		public CQ? WorldToScreen(CQ worldPoint)
		{
			Vector3 forward, right, up;
			Basis(out forward, out right, out up);
			Vector3 d = (Vector3)(worldPoint - this.Position);
			float depth = Vector3.Dot(d, forward);
			if (depth <= 0f)
			{
				return null;
			}
			float tanHalf = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Stage.ScreenWidth / Stage.ScreenHeight;
			float x = Vector3.Dot(d, right) / (depth * tanHalf * aspect);
			float y = Vector3.Dot(d, up) / (depth * tanHalf);
			return new CQ((x + 1f) * 0.5f * Stage.ScreenWidth, (1f - y) * 0.5f * Stage.ScreenHeight, depth);
		}

		/// <summary>
		/// How much the overlays above the models show: 1 up to the near zoom distance, fading to
		/// 0 at the far one (the map view).
		/// </summary>
		public ZP GUIAlphaMult
		{
			get
			{
				ZP near = Global.Consts.Battle.Camera.ZoomDistance1;
				ZP far = Global.Consts.Battle.Camera.ZoomDistance2;
				return MathUtil.Clamp01((far - LookAtDistance) / (far - near));
			}
		}

		public CQ? GetWorldToScreen(CQ worldPoint)
		{
			return WorldToScreen(worldPoint);
		}

		public CQ? WorldToGUIPoint(CQ worldPoint)
		{
			return WorldToScreen(worldPoint);
		}

		/// <summary>Distance from the camera to its look-at point.</summary>
		public ZP LookAtDistance
		{
			get { return (this.lookAt - this.Position).Magnitude(); }
		}

		private Vector3 RayDirection(float sx, float sy)
		{
			Vector3 forward, right, up;
			Basis(out forward, out right, out up);
			float tanHalf = Mathf.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Stage.ScreenWidth / Stage.ScreenHeight;
			float x = (2f * sx / Stage.ScreenWidth - 1f) * tanHalf * aspect;
			float y = (1f - 2f * sy / Stage.ScreenHeight) * tanHalf;
			return forward + right * x + up * y;
		}

		private void Basis(out Vector3 forward, out Vector3 right, out Vector3 up)
		{
			forward = ((Vector3)(this.lookAt - this.Position)).normalized;
			right = Vector3.Cross(forward, new Vector3(0f, 0f, 1f)).normalized;
			up = Vector3.Cross(right, forward);
		}
	}
}
