/*
 * Level object built on W, holding its grid cell, soul link, size factor, enable flag and visual
 * state. The EffectState, Collapse and Damage setters call UpdateAppearance only when the value
 * changes. It picks a shader mode and a tint: collapse past a threshold overrides the effect
 * state, each effect state has its own tint, and Normal (the default branch) tints by Damage.
 * ApplyShaderMode remembers the current mode and swaps the shader on the first MeshRenderer in the
 * children only when the mode changes.
 */
namespace A
{
	public sealed partial class V: W
	{
		protected enum EShaderMode
		{
			Opaque = 0,
			Transparent = 1
		}

		public enum EEffectState
		{
			NoEffect = 0,
			Highlighted = 1,
			AltHighlighted = 2,
			Normal = 3
		}

		private ELevelObj levelObjType = (ELevelObj)XQ.C(1960);
		private JC.NodeTriple gridCell = new JC.NodeTriple();
		private ZP collapse;
		private ZP sizeFactor = ZP.D(XQ.csv(1964));
		private bool isEnabled = XQ.C(1968) != 0;
		private EEffectState effectState;
		/// <summary>
		/// Starts as Opaque, the enum's zero value, so a first request for Opaque does not touch
		/// the renderer.
		/// </summary>
		private EShaderMode shaderMode;
		private ZP damage;

		public ELevelObj LevelObjType
		{
			get
			{
				return levelObjType;
			}
			set
			{
				levelObjType = value;
			}
		}

		public KL Soul
		{
			get;
			set;
		}

		public JC.NodeTriple GridCell
		{
			get
			{
				return gridCell;
			}
			set
			{
				gridCell = value;
			}
		}

		public bool Destructable
		{
			get;
			set;
		}

		public ZP SizeFactor
		{
			get
			{
				return sizeFactor;
			}
			set
			{
				sizeFactor = value;
			}
		}

		public bool IsEnabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				isEnabled = value;
			}
		}

		public EEffectState EffectState
		{
			get
			{
				return effectState;
			}
			set
			{
				if (effectState != value)
				{
					effectState = value;
					UpdateAppearance();
				}
			}
		}

		public ZP Collapse
		{
			get
			{
				return collapse;
			}
			set
			{
				if (ZP.D(collapse, value))
				{
					collapse = value;
					UpdateAppearance();
				}
			}
		}

		public ZP Damage
		{
			get
			{
				return damage;
			}
			set
			{
				if (ZP.D(damage, value))
				{
					damage = value;
					UpdateAppearance();
				}
			}
		}

		public override ZP TargetSelectionWeight
		{
			get
			{
				ZP weight;
				// A fixed weight replaces the base weight only when the target type matches and
				// the object is under attack.
				if ((int)EffectiveTargetType == XQ.C(1908) && IsUnderAttack)
					weight = ZP.D(XQ.C(1912));
				else
					weight = base.TargetSelectionWeight;
				return weight;
			}
		}

		public bool IsSoulType
		{
			get
			{
				return (int)LevelObjType == XQ.C(1916);
			}
		}

		public bool HasSoulEntries
		{
			get
			{
				// Soul is dereferenced only when IsSoulType holds; any other type reports false
				// without reading it.
				return IsSoulType ? Soul.SlavesCage.Warriors.Count > XQ.C(1920) : XQ.C(1924) != 0;
			}
		}

		protected void UpdateAppearance()
		{
			EShaderMode mode;
			UnityEngine.Color tint;

			// Once Collapse passes the threshold it wins over every effect state.
			if (ZP.H(Collapse, ZP.D(XQ.csv(1928))))
			{
				mode = (EShaderMode)XQ.C(1932);
				// Color.Lerp clamps its factor, so Collapse values beyond the range give the full
				// Collapsed colour.
				tint = UnityEngine.Color.Lerp(UnityEngine.Color.white, Global.Consts.Battle.LevelObjs.Colour.Collapsed, Collapse.ToFloat());
			}
			else
			{
				switch (effectState)
				{
				case EEffectState.NoEffect:
					mode = (EShaderMode)XQ.C(1940);
					tint = Global.Consts.Battle.Powerups.Colour.ForceNoEffect;
					break;

				case EEffectState.Highlighted:
					mode = (EShaderMode)XQ.C(1944);
					tint = QI.First;
					break;

				case EEffectState.AltHighlighted:
					mode = (EShaderMode)XQ.C(1948);
					tint = QI.Second;
					break;

				default:
					mode = (EShaderMode)XQ.C(1952);
					// With no effect, the tint moves from white toward the damage colour as Damage
					// grows.
					tint = UnityEngine.Color.Lerp(UnityEngine.Color.white, Global.Consts.Battle.LevelObjs.Colour.Damage, Damage.ToFloat());
					break;
				}
			}
			ApplyShaderMode(mode);
			// The shader is set before the tint, so the colour goes to the material with the
			// chosen shader.
			Colour = tint;
		}

		protected void ApplyShaderMode(EShaderMode mode)
		{
			if (shaderMode == mode)
				return;
			UnityEngine.MeshRenderer renderer = K.GetComponentInChildren<UnityEngine.MeshRenderer>();
			switch (mode)
			{
			case EShaderMode.Opaque:
				renderer.material.shader = UnityEngine.Shader.Find(WQ.C(6368));
				break;

			case EShaderMode.Transparent:
				// On Metro and WP8 builds the transparent mode loads the same shader name as
				// Opaque.
				renderer.material.shader = UnityEngine.Shader.Find(!Platform.IsUnityMetro && !Platform.IsUnityWP8 ? WQ.C(6383) : WQ.C(6368));
				break;
			}
			// The mode is stored after the swap, so a repeat call with the same mode is a no-op.
			shaderMode = mode;
		}
	}
}
