using System.Collections.Generic;

namespace App.Battle2
{
	/// <summary>
	/// Which warriors leave a soul, and the names the battle stage, the building soul and the
	/// tutorial use for the dead-soul manager's members.
	/// </summary>
	public sealed partial class WarriorManager
	{
		/// <summary>Only a warrior with a home leaves a soul, which flies back to that home.</summary>
		private bool C(WarriorState data)
		{
			return data.Home != null;
		}

		public void Tick(Measure frameSpeedMult)
		{
			UpdateParticles(frameSpeedMult);
		}

		public void Remove(WarriorSoul soul)
		{
			Tick(soul);
		}

		public void Refresh(ELevelObj type)
		{
			ApplySpeedBoost(type);
		}

		public void Forget(LevelObject home)
		{
			RemoveHome(home);
		}

		public int GetSoulStrength(ESide side)
		{
			return GetSideCount(side);
		}

		public int GetSoulsCount(EWarrior warrior)
		{
			return GetWarriorCount(warrior);
		}

		public F C(Position3 position, WarriorState data, WarriorSoul parent)
		{
			return Spawn(position, data, parent);
		}

		public void D(LevelObject home)
		{
			Defeat(home);
		}

		public Position3 C(EWarrior warrior)
		{
			return GetWarriorPosition(warrior);
		}
	}
}
