namespace A
{
	/// <summary>
	/// The rest of the building soul (warrior release from the spawn cage, the resurrection check)
	/// and the names the battle stage, the god and the level-object manager use for its members.
	/// </summary>
	public sealed partial class KL
	{
		private QM m_SpawnTimer = new QM(QM.MAX);

		/// <summary>
		/// Paces the release of the warriors in CorpsesCage: the first goes at once, then one per
		/// SpawnDelay, the overshoot carried over.
		/// </summary>
		public QM SpawnTimer
		{
			get { return m_SpawnTimer; }
			set { m_SpawnTimer = value; }
		}

		/// <summary>
		/// While warriors wait in CorpsesCage and the side is spawning, one is handed to the god for
		/// release each SpawnDelay.
		/// </summary>
		public void I(ZP step)
		{
			bool spawnNow = CorpsesCage.Warriors.Count > 0 && Battle.GetSpawnFlag(Model.Side);
			if (spawnNow && SpawnTimer.IncrementCycled(step, Global.Consts.Battle.Warriors.SpawnDelay))
			{
				God.G(Model);
			}
		}

		/// <summary>
		/// Recomputed when the building is not producing, or when forced: the two resurrecting
		/// types switch to resurrecting while a dead soul can be reserved for them, and the
		/// production bar shows which of the two the building does.
		/// </summary>
		public void E(bool force)
		{
			if (m_SoulMassOverworkHpPerSec == ZP.Zero || force)
			{
				m_SlavesSuckingMassSoulMachine = IsAbleToResurrect() && Game.World.DeadWarriorSoulsManager.TryAssignHome(Model);
				m_SoulMassOverworkHpPerSec = ProductionTime();
				if (GUI != null)
				{
					if (m_SlavesSuckingMassSoulMachine)
					{
						GUI.ProductionBar.Colour = Model.Side != ESide.Order
							? Global.Consts.UI.ResourceProductionBar.ChaosResurrectColour
							: Global.Consts.UI.ResourceProductionBar.OrderResurrectColour;
					}
					else if (IsAbleToResurrect())
					{
						GUI.ProductionBar.Colour = Global.Consts.UI.ResourceProductionBar.DefaultColour;
					}
					else
					{
						GUI.ProductionBar.F();
					}
				}
			}
		}

		/// <summary>The enchantment's remaining time, 1 when it starts and 0 when it ends.</summary>
		public QM EnchantmentPhase
		{
			get { return EnchantmentFadingOutTimer; }
		}

		public V Info
		{
			get { return Model; }
		}

		/// <summary>The kind of building this is (production, defence, or an empty place).</summary>
		public ELevelObjType Type
		{
			get { return SideHelper.JSonLevelObjSide(Model.LevelObjType); }
		}

		public DL AllWarriorsWaiting
		{
			get { return SlavesCage; }
		}

		public DL AllWarriorsSpawning
		{
			get { return CorpsesCage; }
		}

		public DL Garrison
		{
			get { return SlavesCage; }
		}

		public DL Reserve
		{
			get { return CorpsesCage; }
		}

		public DL SpawnQueue
		{
			get { return CorpsesCage; }
		}

		public QM BuildTimer
		{
			get { return BuildingTimer; }
		}

		public bool CanApplyEnchantment(EEnchantment ench)
		{
			return E(ench);
		}

		public bool CanEnchant(EEnchantment ench)
		{
			return E(ench);
		}

		public void Enchant(EEnchantment ench)
		{
			G(ench);
		}

		public void StartBuilding()
		{
			E();
		}

		public void ReleaseWarriors()
		{
			R();
		}

		public void ShowLevelUp()
		{
			F();
		}

		public void RefreshStats(V levelObj)
		{
			G(levelObj);
		}

		public void Reset()
		{
			L();
		}

		public void Demolish()
		{
			K();
		}

		public void ForgetBuilding(V levelObj)
		{
			F(levelObj);
		}

		public void Tick(ZP step)
		{
			C(step);
		}

		public void Animate(ZP delta)
		{
			F(delta);
		}
	}
}
