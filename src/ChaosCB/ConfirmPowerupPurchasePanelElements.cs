/*
 * Builds a panel that asks the player to confirm buying one powerup, and refills it each time a
 * different powerup is shown. The constructor picks eight names and eight descriptions by the
 * shared side and appends the same button text to every description. It also creates a powerup
 * icon, a diamond icon and a cost text. UpdateItemData, also reached through SetupSpell, uses
 * PowerupNum to index those arrays and the shared textures, formats the description with
 * StarsRequired, and ends by laying out the diamond cost beside the confirm button. The C override
 * calls the base and then places the message beside the icon.
 */
using System;

namespace ChaosCB
{
    /// <summary>
    /// This class is all of the graphical elements to make up the
    /// confirm powerup purchase panel
    /// </summary>
    public sealed class ConfirmPowerupPurchasePanelElements : YE
    {
        /// <summary>
        /// m_itemNames, m_powerupDesc and m_texPowerupPics are all indexed by the same PowerupNum,
        /// so they must agree in order and length.
        /// </summary>
        private readonly string[] m_itemNames;
        private readonly string[] m_powerupDesc;
        /// <summary>
        /// This holds the same array object as sharedStuff.m_texPowerupPics, so later changes to
        /// that array show up here.
        /// </summary>
        private readonly FastTexture[] m_texPowerupPics;

        private readonly TB m_sprPowerup; // Powerup icon
        private readonly TB m_sprDiamond; // Diamond icon
        private readonly WB m_txtNumOfDiamonds; // Number of diamonds

        public ConfirmPowerupPurchasePanelElements(Stage stage, CommonElements commonStuff, SharedPanelsElements sharedStuff, FastTexture texDiamond, int firstEntityID)
            : base(stage, commonStuff, ZP.C(ZP.D(XQ.C(13212)), Stage.FixNoStretch), ZP.C(ZP.D(XQ.C(13216)), Stage.FixNoStretch),
                   commonStuff.m_texBtnEmpty[XQ.C(13220)], commonStuff.m_texBtnX,
                   firstEntityID, WQ.C(3239), string.Empty, string.Empty) {
            WM texts = stage.Game.SharedState.Texts;

            // Every description below is later used as the format string in String.Format, so any
            // braces in this button text would be read as format items.
            String panelButtons = WQ.C(3239) + texts.C(WQ.C(8124)) + WQ.C(3239) + texts.C(WQ.C(8157));

            // Only ORDER takes this branch; every other side uses the second set of text keys.
            if (stage.Game.SharedState.Side == Global.Enums.ESharedSides.ORDER) {
                m_itemNames = new String[] { texts.C(WQ.C(8192)), texts.C(WQ.C(8215)), texts.C(WQ.C(8236)), texts.C(WQ.C(8255)), texts.C(WQ.C(8284)), texts.C(WQ.C(8307)), texts.C(WQ.C(8342)), texts.C(WQ.C(8365)) };

                m_powerupDesc = new String[] { texts.C(WQ.C(5373)) + panelButtons, texts.C(WQ.C(5408)) + panelButtons,
                                           texts.C(WQ.C(5342)) + panelButtons, texts.C(WQ.C(5441)) + panelButtons,
                                           texts.C(WQ.C(4864)) + panelButtons, texts.C(WQ.C(4942)) + panelButtons,
                                           texts.C(WQ.C(4829)) + panelButtons, texts.C(WQ.C(4899)) + panelButtons };
            }
            else {
                m_itemNames = new String[] { texts.C(WQ.C(8396)), texts.C(WQ.C(8425)), texts.C(WQ.C(8454)), texts.C(WQ.C(8489)), texts.C(WQ.C(8518)), texts.C(WQ.C(8543)), texts.C(WQ.C(8562)), texts.C(WQ.C(8585)) };

                m_powerupDesc = new String[] { texts.C(WQ.C(6084)) + panelButtons, texts.C(WQ.C(6121)) + panelButtons,
                                           texts.C(WQ.C(6203)) + panelButtons, texts.C(WQ.C(6162)) + panelButtons,
                                           texts.C(WQ.C(5863)) + panelButtons, texts.C(WQ.C(5832)) + panelButtons,
                                           texts.C(WQ.C(5797)) + panelButtons, texts.C(WQ.C(5758)) + panelButtons };
            }

            m_texPowerupPics = sharedStuff.m_texPowerupPics;

            m_sprPowerup = stage.Game.World.Sprites.C();
            m_sprPowerup.set_E(firstEntityID + XQ.C(13372));
            // The offset is read from one fixed texture and from the background once, at
            // construction, and is not recomputed when UpdateItemData gives the icon a different
            // texture.
            BQ iconOffset = new BQ(ZP.F(ZP.C(ZP.D(sharedStuff.m_texPowerupPics[XQ.C(13376)].Width * XQ.csv(13380)), Stage.FixNoStretch), ZP.C(SpritePanelBackground.get_H(), ZP.D(XQ.csv(13384)))), ZP.D(XQ.C(13388)));
            m_sprPowerup.set_D(BQ.L(SpritePanelBackground.get_D(), iconOffset));

            m_sprDiamond = stage.Game.World.Sprites.C();
            m_sprDiamond.Texture = texDiamond;
            m_sprDiamond.P();
            m_sprDiamond.set_E(BtnConfirm.Entity.Depth + XQ.C(13392));
            m_sprDiamond.set_G(ZP.D(XQ.csv(13396)));

            m_txtNumOfDiamonds = stage.Game.World.Texts.C();
            m_txtNumOfDiamonds.Font = commonStuff.FontMain;
            m_txtNumOfDiamonds.set_E(BtnConfirm.Entity.Depth + XQ.C(13400));
            m_txtNumOfDiamonds.set_G(ZP.D(XQ.csv(13404)));
            m_txtNumOfDiamonds.set_F(Global.Consts.UI.FontColour.OrderDiamondsCurrency);

            // The diamond icon and cost text are registered against the confirm button, and the
            // icon against the background. UpdateDiamondCost takes the first two out of this
            // registration while it moves them, then registers them again.
            m_lockedEntitiesManager.C(m_sprDiamond, BtnConfirm.Entity);
            m_lockedEntitiesManager.C(m_txtNumOfDiamonds, BtnConfirm.Entity);
            m_lockedEntitiesManager.C(m_sprPowerup, SpritePanelBackground); // Linked to the background (so we can set an offset)

            // Only the hidden position is set here; the rest of the panel placement comes from the
            // base class.
            HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(13408)), ZP.C(ZP.D(XQ.C(13412)), Stage.FixY));
        }

        #region data updates
        /// <summary>
        /// The text is assigned before textWidth is read, so the layout uses the size of the new
        /// number. For example, a cost of 1500 gives a wider group than a cost of 5.
        /// </summary>
        private void UpdateDiamondCost(int numOfDiamonds)
        {
            m_txtNumOfDiamonds.Text = numOfDiamonds.ToString();
            m_txtNumOfDiamonds.S();

            ZP diamondWidth = ZP.C(m_sprDiamond.get_H(), m_sprDiamond.Scale);
            ZP spacing = ZP.C(ZP.D(XQ.C(13180)), Stage.FixNoStretch);
            ZP textWidth = ZP.C(m_txtNumOfDiamonds.get_H(), m_txtNumOfDiamonds.Scale);
            ZP totalWidth = ZP.E(ZP.E(diamondWidth, spacing), textWidth);

            // Each entity is passed to m_lockedEntitiesManager.C on its own before it moves, and
            // again with BtnConfirm.Entity afterwards. Keep this bracket around any new
            // repositioning.
            m_lockedEntitiesManager.C(m_sprDiamond);
            m_lockedEntitiesManager.C(m_txtNumOfDiamonds);
            // Both offsets are built from diamondWidth, textWidth and totalWidth, so the icon and
            // the number are placed as one group around the confirm button's position.
            m_sprDiamond.set_D(BQ.L(BtnConfirm.Entity.get_D(), new BQ(ZP.D(ZP.F(diamondWidth, totalWidth), ZP.D(XQ.C(13184))), ZP.C(ZP.D(XQ.C(13188)), Stage.FixNoStretch))));
            m_txtNumOfDiamonds.set_D(BQ.L(BtnConfirm.Entity.get_D(), new BQ(ZP.D(ZP.F(totalWidth, textWidth), ZP.D(XQ.C(13192))), ZP.C(ZP.D(XQ.C(13196)), Stage.FixNoStretch))));
            m_lockedEntitiesManager.C(m_sprDiamond, BtnConfirm.Entity);
            m_lockedEntitiesManager.C(m_txtNumOfDiamonds, BtnConfirm.Entity);
        }

        /// <summary>
        /// PowerupNum indexes the name, description and icon arrays, so it must be within the range
        /// of all three.
        /// </summary>
        /// <summary>UpdateItemData under the name SharedPanels uses.</summary>
        public void SetupSpell(DK powerupInfo)
        {
            // This forwards unchanged, so both names always behave the same.
            UpdateItemData(powerupInfo);
        }

        public void UpdateItemData(DK powerupInfo)
        {
            int itemNum = powerupInfo.PowerupNum;
            BtnConfirm.FloatValue = ZP.D(itemNum);

            set_F(m_itemNames[itemNum]);

            m_sprPowerup.Texture = m_texPowerupPics[itemNum];
            m_sprPowerup.P();

            // Any {0} in the chosen description becomes StarsRequired; a description containing
            // {0} with StarsRequired 3 shows 3.
            String description = String.Format(m_powerupDesc[itemNum], powerupInfo.StarsRequired);
            // This runs after the icon's new texture and P(), so the size read from m_sprPowerup
            // belongs to the icon now on show.
            Message.I(Message.Position, new BQ(ZP.F(SpritePanelBackground.get_H(), ZP.C(m_sprPowerup.get_H(), ZP.D(XQ.csv(13200)))), SpritePanelBackground.get_I()), description);

            // The cost layout runs last, after the name, icon and message are in place.
            UpdateDiamondCost(powerupInfo.CostDiamonds);
        }
        #endregion

        #region visual/color/size change
        /// <summary>
        /// Message.Position is assigned after base.C, so this placement replaces whatever the base
        /// set, using get_F() and the icon's current size.
        /// </summary>
        public override void C(ZP a)
        {
            base.C(a);

            // Reposition the top message
            Message.Position = BQ.L(this.get_F(), new BQ(ZP.C(m_sprPowerup.get_H(), ZP.D(XQ.csv(13204))), ZP.D(XQ.C(13208))));
        }
        #endregion
    }
}
