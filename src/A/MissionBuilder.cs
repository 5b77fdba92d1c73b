/*
 * Builds a PJ holding five VJ missions for one weapon index and fills in their localized
 * descriptions. The side picks which of two key ranges the weapon's entries come from. Each weapon
 * owns a block of five entries spaced eight keys apart. CreateMissions builds the list first and
 * then rewrites the descriptions of the entries its loop visits.
 */
using System.Collections.Generic;

namespace A {
    public static class MissionBuilder {
        private const int WeaponCount = 20;
        private const int MissionsPerWeapon = 5;
        private const int KeyStep = 8;
        private const int FirstSideFirstKey = 39712;
        private const int SecondSideFirstKey = 40512;

        public static string GetMissionText(WM localizer, EMission mission, int count) {
            string text = localizer.C(mission.ToString());
            // A zero count returns the localized text unchanged.
            if (count != 0) {
                text = text.Replace(WQ.C(6342), count.ToString());
            }
            return text;
        }

        public static PJ CreateFirstSideMissions(int weapon) {
            PJ missions = new PJ();
            AddWeaponMissions(missions.Missions, weapon, FirstSideFirstKey);
            return missions;
        }

        public static PJ CreateSecondSideMissions(int weapon) {
            PJ missions = new PJ();
            AddWeaponMissions(missions.Missions, weapon, SecondSideFirstKey);
            return missions;
        }

        private static void AddWeaponMissions(List<VJ> list, int weapon, int firstKey) {
            // A weapon outside 0 to 19 adds nothing.
            if (weapon < 0 || weapon >= WeaponCount) {
                return;
            }
            // For example, weapon 2 on the first side starts at 39712 + 2·5·8 = 39792 and uses
            // keys 39792 to 39824, each paired with key + 4.
            int key = firstKey + weapon * MissionsPerWeapon * KeyStep;
            for (int i = 0; i < MissionsPerWeapon; i++, key += KeyStep) {
                list.Add(new VJ((EMission)XQ.C(key), XQ.C(key + 4)));
            }
        }

        /// <summary>
        /// The map id is used as the weapon index.
        /// </summary>
        public static PJ CreateMapMissions(WM localizer, ESide side, int mapId) { return CreateMissions(localizer, side, mapId); }

        public static PJ CreateMissions(WM localizer, ESide side, int weapon) {
            PJ missions = (int)side != XQ.C(41312) ? CreateSecondSideMissions(weapon) : CreateFirstSideMissions(weapon);
            for (int t = XQ.C(41316); t < Global.Consts.Battle.Missions.MissionsPerBattle; t += XQ.C(41320)) {
                VJ mission = missions.Missions[t];
                mission.Description = GetMissionText(localizer, mission.Mission, mission.Count);
            }
            return missions;
        }
    }
}
