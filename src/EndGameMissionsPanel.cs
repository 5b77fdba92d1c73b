/// <summary>
/// Builds the end-of-game missions panel, choosing the button art and captions from whether the
/// last game was a victory, and adding a reward bar with a "Reward" caption plus gold and diamond
/// amount labels. The constructor creates these sprites and texts once, and Update places them each
/// frame after base.Update, at fixed offsets from the panel's centre.
/// </summary>
public abstract class EndGameMissionsPanel : MissionsPanel
{
    readonly Sprite2D m_spriteRewardBar;
    readonly Text m_textReward;

    protected EndGameMissionsPanel(EndGame stage, MissionsPanelElements missionPanelElements, CommonElements commonElements, FastTexture texBtnClose, int nDepth) :
        base(stage, commonElements, missionPanelElements.m_texMissionsPanelPics, texBtnClose, global::MissionBars.ESpacing.EndGame, nDepth + 2)
    {
        // A victory offers Replay and Done; any other outcome offers Give up and Retry.
        bool bVictory = SharedState.LastGame == ELastGame.Victory;

        BtnLeft = CreateMissionsButton(bVictory ? EMissionsPanelPic.ReplayButton : EMissionsPanelPic.GiveUpButton, bVictory ? "Replay" : "Give up");
        BtnRight = CreateMissionsButton(bVictory ? EMissionsPanelPic.DoneButton : EMissionsPanelPic.RetryButton, bVictory ? "Done" : "Retry");

        m_spriteRewardBar = World.Sprites.Create();
        m_spriteRewardBar.Texture = missionPanelElements.m_texMissionsPanelPics[(int)EMissionsPanelPic.MissionRewardBox];
        m_spriteRewardBar.ResizeToTextureFixNoStretch();
        // The width is set after the texture-based resize, so the bar spans 90% of the panel
        // background whatever the texture's own width.
        m_spriteRewardBar.Width = SpritePanelBackground.Width * (FixedPoint)0.9f;
        // The layers stack as base panel at nDepth+2, bar at nDepth+4, and caption and price
        // labels at nDepth+5.
        m_spriteRewardBar.Depth = nDepth + 4;

        m_textReward = World.Texts.Create();
        m_textReward.Font = commonElements.FontSmall;
        m_textReward.Depth = nDepth + 5;
        m_textReward.Value = SharedState.Texts.GetText("Reward");
        m_textReward.ResizeToFitTextFixNoStretch();
        FixedPoint fMaxWidth = 120 * Stage.FixNoStretch;
        // This caps the caption at 120 scaled units; a measured width of 150 units becomes 120
        // units.
        m_textReward.Width = MathFixed.Min(m_textReward.Width, fMaxWidth);
        m_textReward.Scale = Global.Consts.Campaign.MissionsPanel.RewardFontScale;
        m_textReward.Colour = Global.Consts.UI.FontColour.OrderGoldCurrency;

        // Currency texture 1 is used for gold and 0 for diamonds, and both labels start at an
        // amount of 0.
        GoldReward = new LabelWithPrice(World, commonElements.m_texCurrency[1], commonElements.FontSmall,
            0, Global.Consts.UI.FontColour.OrderGoldCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, nDepth + 5);

        DiamondsReward = new LabelWithPrice(World, commonElements.m_texCurrency[0], commonElements.FontSmall,
            0, Global.Consts.UI.FontColour.OrderDiamondsCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, nDepth + 5);
        // The gold label always shows, but the diamond label shows only when the shared diamond
        // reward is above zero.
        DiamondsReward.Visible = SharedState.RewardDiamonds.IsPositiveNonZero();

        VisiblePanelPos = new FixedVector2(Stage.ScreenWidth / 2, 270 * Stage.FixY);
    }

    public LabelWithPrice GoldReward { get; private set; }
    public LabelWithPrice DiamondsReward { get; private set; }

    public override void Update(FixedPoint fDeltaTime)
    {
        base.Update(fDeltaTime);

        // Offsets scale with FixNoStretch: the bar sits 90 units down the y axis from the panel
        // centre, the caption 115 units left of the bar centre, gold 15 units right and diamonds
        // 125 units right.
        m_spriteRewardBar.CenterPos = CenterPos + new FixedVector2(0 * Stage.FixNoStretch, 90 * Stage.FixNoStretch);
        m_textReward.CenterPos = m_spriteRewardBar.CenterPos + new FixedVector2(-115 * Stage.FixNoStretch, 2 * Stage.FixNoStretch);
        GoldReward.CenterPos = m_spriteRewardBar.CenterPos + new FixedVector2(15 * Stage.FixNoStretch, 0 * Stage.FixNoStretch);
        DiamondsReward.CenterPos = m_spriteRewardBar.CenterPos + new FixedVector2(125 * Stage.FixNoStretch, 0 * Stage.FixNoStretch);
    }
}
