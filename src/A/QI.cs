using UnityEngine;

namespace A
{
	/// <summary>
	/// Highlighting of the models a dragged market item can go to. Highlighted models are tinted
	/// with the first colour (get_C), the alternative highlight with the second (get_D); when a drag
	/// ends, I() returns every level object to its normal look.
	/// </summary>
	public sealed class QI
	{
		public static readonly Color First = new Color(1f, 1f, 0.5f);
		public static readonly Color Second = new Color(1f, 0.5f, 0.5f);

		private readonly Battle battle;
		private readonly EI market;

		public QI(Battle battle, EI market)
		{
			this.battle = battle;
			this.market = market;
		}

		public void I()
		{
			foreach (V levelObj in battle.Game.World.LevelObjs.All)
			{
				levelObj.EffectState = V.EEffectState.Normal;
			}
		}
	}

	/// <summary>The input controller's touch tracker; nothing reads it.</summary>
	public sealed class CJ
	{
	}
}
