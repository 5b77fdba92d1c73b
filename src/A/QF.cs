/*
 * RF panel that shows scores for the device's last known country and city under a points label and
 * a kills label. The constructor builds both labels and four NE rows. Each frame C reads the
 * location names from SharedState and asks the global tracker for the points figures and the
 * players tracker for the kills figures. It then formats each number with separators and moves
 * every element to its row through CalcScoreLabelPos. CreateMissionBars is overridden to return
 * null, so this panel supplies no mission bars of its own.
 */
using UnityEngine;

namespace A
{
    public sealed class QF : RF
    {
        /// <summary>
        /// Kept so C can re-read the location names each frame.
        /// </summary>
        private readonly SharedState state;
        private readonly WB pointsLabel_;
        private readonly NE countryScore_;
        private readonly NE cityScore_;
        private readonly WB killsLabel_;
        private readonly NE countryKills_;
        private readonly NE cityKills_;
        private readonly YO globalScoreTracker;
        private readonly DP countryCityScoreTracker;
        public QF(EndGame endGame, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture texture, int layerDepth)
            : base(endGame, missionsPanelElements, commonElements, texture, layerDepth)
        {
            state = endGame.Game.SharedState;
            pointsLabel_ = endGame.Game.World.Texts.C();
            pointsLabel_.Font = commonElements.FontSmall;
            pointsLabel_.Text = string.Concat(endGame.Game.SharedState.Texts.C(WQ.C(9196)), WQ.C(9211));
            pointsLabel_.S();
            pointsLabel_.set_E(layerDepth + XQ.C(14564));
            pointsLabel_.set_F((int)endGame.Game.SharedState.Side != XQ.C(14568) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            // The points label starts at the kills position. C moves it to PointsLabelPos on the
            // first update.
            pointsLabel_.set_D(KillLabelPos);
            // Each NE is built with its row position, the shared width and row height, a factor
            // and a layer offset.
            countryScore_ = new NE(endGame.Game, commonElements, CountryScorePos, EntryWidth, RowHeight, ZP.D(XQ.csv(14572)), layerDepth + XQ.C(14576));
            cityScore_ = new NE(endGame.Game, commonElements, CityScorePos, EntryWidth, RowHeight, ZP.D(XQ.csv(14580)), layerDepth + XQ.C(14584));
            killsLabel_ = endGame.Game.World.Texts.C();
            killsLabel_.Font = commonElements.FontSmall;
            killsLabel_.Text = string.Concat(endGame.Game.SharedState.Texts.C(WQ.C(9214)), WQ.C(9211));
            killsLabel_.S();
            killsLabel_.set_E(layerDepth + XQ.C(14588));
            killsLabel_.set_F((int)endGame.Game.SharedState.Side != XQ.C(14592) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            killsLabel_.set_D(KillLabelPos);
            countryKills_ = new NE(endGame.Game, commonElements, CountryKillsPos, EntryWidth, RowHeight, ZP.D(XQ.csv(14596)), layerDepth + XQ.C(14600));
            cityKills_ = new NE(endGame.Game, commonElements, CityKillsPos, EntryWidth, RowHeight, ZP.D(XQ.csv(14604)), layerDepth + XQ.C(14608));
            globalScoreTracker = endGame.Game.GlobalScoreTracker;
            // Both trackers are captured once; C queries them with the current names every frame.
            countryCityScoreTracker = endGame.Game.PlayersScoreTracker;
        }

        /// <summary>
        /// Recomputed with the current scaling on every read, as RowHeight is.
        /// </summary>
        private ZP EntryWidth
        {
            get { return ZP.C(ZP.D(XQ.C(14524)), Stage.FixNoStretch); }
        }
        private ZP RowHeight
        {
            get { return ZP.C(ZP.D(XQ.C(14528)), Stage.FixNoStretch); }
        }
        /// <summary>
        /// The six row positions differ only in the row number each passes to CalcScoreLabelPos.
        /// </summary>
        private BQ PointsLabelPos
        {
            get { return CalcScoreLabelPos(XQ.C(14532)); }
        }
        private BQ CountryScorePos
        {
            get { return CalcScoreLabelPos(XQ.C(14536)); }
        }
        private BQ CityScorePos
        {
            get { return CalcScoreLabelPos(XQ.C(14540)); }
        }
        private BQ KillLabelPos
        {
            get { return CalcScoreLabelPos(XQ.C(14544)); }
        }
        private BQ CountryKillsPos
        {
            get { return CalcScoreLabelPos(XQ.C(14548)); }
        }
        private BQ CityKillsPos
        {
            get { return CalcScoreLabelPos(XQ.C(14552)); }
        }

        /// <summary>
        /// X is a fixed constant. Y is a scaled top offset plus the row number scaled by RowHeight.
        /// The result is placed against get_F() with BQ.L, so consecutive row numbers sit one
        /// RowHeight apart.
        /// </summary>
        private BQ CalcScoreLabelPos(int row)
        {
            return BQ.L(get_F(), new BQ(ZP.D(XQ.C(14556)), ZP.E(ZP.C(ZP.D(XQ.C(14560)), Stage.FixNoStretch), ZP.C(ZP.D(row), RowHeight))));
        }
        /// <summary>
        /// A null return gives the base panel no mission bars from this class.
        /// </summary>
        protected override XJ CreateMissionBars(Game game, FastTexture[] textures, VO values, XJ.WJ kind, int layerDepth)
        {
            return null;
        }
        public override void C(ZP elapsedTime)
        {
            base.C(elapsedTime);
            string countryName = state.LastKnownDeviceLocationCountry;
            string cityName = state.LastKnownDeviceLocationCity;
            // The points rows show the global tracker's country and city values for these names.
            int countryRecord = globalScoreTracker.GetCountryScore(countryName);
            int cityRecord = globalScoreTracker.C(countryName, cityName);
            // The kills rows show the players tracker's values, looked up with the same two names.
            int countryScore = countryCityScoreTracker.GetCountryScore(countryName);
            int cityScore = countryCityScoreTracker.GetCountryCityScore(countryName, cityName);
            // Each number is turned into a string, given separators, and then formatted with the
            // same WM.C key that ModeEntry uses for its labels.
            string scoreCountry = WM.C(WQ.C(9129), Global.Helper.GetSeparatedNumbers(countryRecord.ToString()));
            string scoreCity = WM.C(WQ.C(9129), Global.Helper.GetSeparatedNumbers(cityRecord.ToString()));
            string killsCountry = WM.C(WQ.C(9129), Global.Helper.GetSeparatedNumbers(countryScore.ToString()));
            string killsCity = WM.C(WQ.C(9129), Global.Helper.GetSeparatedNumbers(cityScore.ToString()));
            pointsLabel_.set_D(this.PointsLabelPos);
            // The country rows show the country name and the city rows the city name, each beside
            // its formatted number.
            countryScore_.C(this.CountryScorePos, countryName, scoreCountry);
            cityScore_.C(this.CityScorePos, cityName, scoreCity);
            killsLabel_.set_D(this.KillLabelPos);
            countryKills_.C(this.CountryKillsPos, countryName, killsCountry);
            cityKills_.C(this.CityKillsPos, cityName, killsCity);
        }
    }
}
