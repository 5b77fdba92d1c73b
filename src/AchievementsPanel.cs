/*
 * Panel that fills a grid with ND elements for one achievement group and keeps them drawn. The
 * order of calls matters. The constructor only sets the visible position. F(Stage, …) must then
 * create the QH helper and the OD navigation before C can reach panel_, and F(BG, BQ) may attach
 * the panel to another one. G(group) tears down the old grid, sets the header and builds a new
 * grid. Each frame C either follows the attached panel or runs panel_, then updates the base,
 * every element and the navigation position.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;

public class AchievementsPanel : BG
{
    /// <summary>
    /// Stays null until F(Stage, …) runs, and C calls it whenever no related panel is set and
    /// get_F() is true.
    /// </summary>
    private QH panel_;
    /// <summary>
    /// Once set, C positions this panel from the related panel's get_F() plus
    /// relativePanelPosition_ instead of running panel_.
    /// </summary>
    private BG relatedPanel_;
    private BQ relativePanelPosition_;
    /// <summary>
    /// The panel owns these elements. Each one is released with C() before the list is cleared.
    /// </summary>
    private readonly List<ND> achievementElements_ = new List<ND>();
    public AchievementsPanel(Stage stage, CommonElements commonElements, AchievementsElements achievementsElements, int layerDepth)
        : base(stage, commonElements, ZP.C(ZP.D(XQ.C(14100)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(14104)), Stage.FixNoStretch), WQ.C(3239), commonElements.m_texBtnX, layerDepth)
    {
        CommonElements = commonElements;
        AchievementsElements = achievementsElements;

        VisiblePanelPos = F();
    }
    #region members
    public CommonElements CommonElements { get; private set; }
    public AchievementsElements AchievementsElements { get; private set; }
    public OD Navigation { get; private set; }
    public EAchievmentGroup SelectedGroup { get; private set; }
    #endregion

    public BQ F()
    {
        return new BQ(
            ZP.D(Stage.ScreenWidth / XQ.C(13980)),
            ZP.C(ZP.D(XQ.C(13984)), Stage.FixY)
        );
    }

    private void DestroyAchievements()
    {
        foreach (ND element in achievementElements_)
        {
            element.C();
        }
        achievementElements_.Clear();
    }

    /// <summary>
    /// The key is the side's string, a separator and the group value plus a constant; its text
    /// becomes the title through set_F.
    /// </summary>
    private void UpdateHeader(EAchievmentGroup group)
    {
        int achievmentGroup = Achievement.GetGroupValue(group);
        string textKey = string.Concat(get_F().Side, WQ.C(8801), achievmentGroup + XQ.C(13988));
        set_F(get_F().Texts.C(textKey));
    }

    /// <summary>
    /// The old elements are destroyed first so a second call doesn't leave the previous grid
    /// behind. Column and row spans come from the background size less the offsets, padding and box
    /// size, divided by constants, and the steps add one box. absPos is the grid's first corner.
    /// </summary>
    public void G(EAchievmentGroup group)
    {
        DestroyAchievements();
        SelectedGroup = group;
        UpdateHeader(group);
        int i = XQ.C(13992);
        List<Achievement> groupValues = get_F().Achievements.C(group);
        ZP x11 = SpritePanelBackground.get_H();
        ZP y11 = SpritePanelBackground.get_I();
        ZP achievementImageOffsetX = ZP.D(XQ.csv(13996));
        ZP achievementPaddingX = ZP.D(XQ.csv(14000));
        ZP achievementImageOffsetY = ZP.D(XQ.csv(14004));
        ZP achievementPaddingY = ZP.D(XQ.csv(14008));
        ZP achievementBoxHeight = ZP.D(XQ.csv(14012));
        ZP achievementBoxWidth = ZP.D(XQ.csv(14016));
        ZP columnSpan = ZP.D(ZP.C(x11, ZP.F(ZP.F(ZP.F(ZP.D(XQ.C(14020)), achievementImageOffsetX), achievementPaddingX), achievementBoxWidth)), ZP.D(XQ.C(14024)));
        ZP rowSpan = ZP.D(ZP.C(y11, ZP.F(ZP.F(ZP.F(ZP.D(XQ.C(14028)), achievementImageOffsetY), achievementPaddingY), ZP.C(achievementBoxHeight, ZP.D(XQ.C(14032))))), ZP.D(XQ.C(14036)));
        ZP rowStep = ZP.E(rowSpan, ZP.C(y11, achievementBoxHeight));
        ZP columnStep = ZP.E(columnSpan, ZP.C(x11, achievementBoxWidth));
        BQ absPos = new BQ(
            ZP.E(ZP.C(x11, ZP.F(achievementImageOffsetX, ZP.D(XQ.csv(14040)))), ZP.C(columnSpan, ZP.D(XQ.csv(14044)))),
            ZP.E(ZP.C(y11, ZP.F(achievementImageOffsetY, ZP.D(XQ.csv(14048)))), ZP.C(rowSpan, ZP.D(XQ.csv(14052)))));
        int initialLayerDepth = SpritePanelBackground.Depth + XQ.C(14056);
        for (int y = XQ.C(14060); y < XQ.C(14084); y += XQ.C(14080))
        {
            for (int x = XQ.C(14064); x <= XQ.C(14076); x += XQ.C(14072))
            {
                // If the group has fewer achievements than the grid has cells, this logs the group
                // and returns early. The cells built so far stay, and Navigation is not updated
                // for this group.
                if (i >= groupValues.Count)
                {
                    Debug.LogError(WQ.C(8836) + group);
                    return;
                }
                BQ pos = BQ.L(absPos, new BQ(
                    ZP.C(ZP.D(x), columnStep),
                    ZP.C(ZP.D(y), rowStep)));
                ND element = new ND();
                Achievement achievement = groupValues[i];
                i += XQ.C(14068);
                element.C(m_game, this, achievement, pos, columnSpan, rowSpan, initialLayerDepth);
                achievementElements_.Add(element);
            }
        }

        // Navigation exists only after F(Stage, …), so before that G skips the navigation update.
        if (Navigation != null)
        {
            Navigation.set_C(Achievement.GetGroupValue(group));
        }
    }

    /// <summary>
    /// The QH helper links this panel to the next and previous panels and the stylus. The OD
    /// navigation uses the background's depth.
    /// </summary>
    public void F(Stage stage, AchievementsPanel nextAchievementsPanel, AchievementsPanel lastAchievementsPanel, FastTexture[] textures)
    {
        panel_ = new QH(stage.Game, this, nextAchievementsPanel, lastAchievementsPanel, stage.Game.Stylus);
        int downArrowsLayerDepth = SpritePanelBackground.Depth;
        Navigation = new OD(stage.Game.World, stage.Game.SharedState.Side, textures, downArrowsLayerDepth);
    }

    public void F(BG panel, BQ panelPos)
    {
        relatedPanel_ = panel;
        relativePanelPosition_ = panelPos;
    }

    public override void C(ZP elapsedTime)
    {
        if (relatedPanel_ != null)
        {
            // While attached, the panel switches to a fixed BG.AG mode and its custom position
            // follows the related panel, all before base.C runs this frame.
            set_F((BG.AG)XQ.C(14088));
            CustomPanelPos = BQ.L(relatedPanel_.get_F(), relativePanelPosition_);
        }
        else if (get_F())
        {
            panel_.C(elapsedTime);
        }
        base.C(elapsedTime);
        foreach (ND element in achievementElements_)
        {
            element.D();
        }
        if (Navigation != null)
        {
            // Navigation sits at a fraction of the screen width, offset vertically from the
            // panel's centre Y.
            Navigation.set_C(new BQ(ZP.D(Stage.ScreenWidth / XQ.C(14092)), ZP.E(get_F().CenterY, ZP.C(ZP.D(XQ.C(14096)), Stage.FixY))));
        }
    }
}
