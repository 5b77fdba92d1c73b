/*
 * Mission panel for a battle: the constructor lays out the panel and stores, for each mission, a
 * flag derived from its completed state at that moment. Each refresh while get_F() is true gives
 * each flagged mission's bar the picture for its current state.
 */
using System.Collections.Generic;
namespace A
{
	public sealed class CK : XF
	{
		private readonly Battle m_battle;

		private int m_missionCount;

		private List<bool> m_trackedMissions;

		private readonly FastTexture[] m_progressPics;

		/// <summary>
		/// UpdatePanelLayout runs only after the positions and durations are set.
		/// </summary>
		public CK(Battle battle, MissionsPanelElements elements, CommonElements common, FastTexture panelBackground, int layer)
			: base(battle, common, elements.m_texMissionsPanelPics, panelBackground, (XJ.WJ)XQ.C(44592), layer)
		{
			m_battle = battle;
			m_progressPics = elements.m_texMissionProgressPics;
			BtnLeft = this.F((EMissionsPanelPic)XQ.C(44596), WQ.C(7261));
			BtnRight = this.F((EMissionsPanelPic)XQ.C(44600), WQ.C(33116));
			VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(44604)), ZP.C(ZP.D(XQ.C(44608)), Stage.FixY));
			HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(44612)), ZP.C(ZP.D(XQ.C(44616)), Stage.FixY));
			ShowPanelDuration = Global.Consts.Battle.Pause.PanelShowDuration;
			HidePanelDuration = Global.Consts.Battle.Pause.PanelHideDuration;
			UpdatePanelLayout();
			LoadMissionStates();
		}

		private void LoadMissionStates()
		{
			m_missionCount = m_battle.MissionStatus.Count();
			m_trackedMissions = new List<bool>(m_missionCount);
			for (int i = XQ.C(44560); i < m_missionCount; i += XQ.C(44568))
			{
				VJ missionStatus = m_battle.MissionStatus.Get(i);
				// Read once here; the flag does not follow later changes to the mission.
				bool tracked = (missionStatus.Completed ? 1 : 0) == XQ.C(44564);
				m_trackedMissions.Add(tracked);
			}
		}

		protected override void E()
		{
			if (get_F())
			{
				UpdateMissionBars();
			}
		}

		private void UpdateMissionBars()
		{
			// MissionBars.get_C() is indexed by mission, so it needs at least m_missionCount
			// entries.
			for (int i = XQ.C(44572); i < m_missionCount; i += XQ.C(44576))
			{
				if (m_trackedMissions[i])
				{
					ZJ.MissionState missionResult = m_battle.MissionStatus.GetState(i);
					MissionBars.get_C()[i].Texture = GetProgressTexture(missionResult);
					MissionBars.get_C()[i].P();
				}
			}
		}

		/// <summary>
		/// Completed and Failed each have their own picture; every other state shares the third.
		/// </summary>
		private FastTexture GetProgressTexture(ZJ.MissionState result)
		{
			if (result == ZJ.MissionState.Completed)
			{
				return m_progressPics[XQ.C(44580)];
			}
			if (result != ZJ.MissionState.Failed)
			{
				return m_progressPics[XQ.C(44588)];
			}
			return m_progressPics[XQ.C(44584)];
		}
	}
}
