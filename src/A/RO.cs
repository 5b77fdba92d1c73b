/*
 * Queues locally issued battle commands as text and replays commands received from the action
 * server at the frame the server tagged them with. Each outgoing command is a string made of a
 * kind tag, a name or side, and an encoded position or ID, and commands are joined with "#" in
 * pendingActions. C(ZP) first files received messages into actionsByFrame and then sends and
 * clears the buffer. Incoming "fbrame:" entries set serverFrame, and every later plain command is
 * filed under that frame until ddi reaches it. C(Battle, Game) must run first, since almost every
 * path reads game or battle.
 */
using P31RestKit;
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class RO
    {
        protected static readonly ZP defaultInterval = ZP.D(0.1d);
        protected Battle battle;
        protected Game game;
        /// <summary>
        /// Read only by ddh; while true, ddh reports false no matter how far ahead the server is.
        /// </summary>
        protected bool stopped;
        protected ZP interval = ZP.D(0.1d);
        public static readonly string COMMAND_SEPARATOR = "#";
        /// <summary>
        /// Outgoing commands gathered by C(string) since the last send, joined with
        /// COMMAND_SEPARATOR; emptied by C(ZP) once handed to the action server.
        /// </summary>
        protected string pendingActions = string.Empty;
        /// <summary>
        /// Advanced only by ddi, in steps of two from 0, so only even frame numbers are ever looked
        /// up in actionsByFrame.
        /// </summary>
        protected int currentFrame = 0;
        /// <summary>
        /// Starts at int.MaxValue - 1 until the first "fbrame:" entry arrives, so ddh's frame check
        /// passes and commands received before any marker are filed under this value.
        /// </summary>
        protected int serverFrame = 2147483646;
        /// <summary>
        /// Maps a server frame to its commands in arrival order; ddi looks up only the exact value
        /// of currentFrame, so commands filed under a frame it never lands on are not run.
        /// </summary>
        protected Dictionary<int, List<string>> actionsByFrame = new Dictionary<int, List<string>>();

        public int get_C()
        {
            return this.currentFrame;
        }

        public ZP C()
        {
            // Gap between the server and local frame, e.g. serverFrame 10 and currentFrame 6 give
            // 4, which is then combined with the multiplayer fixed-step constant.
            int num = this.serverFrame - this.currentFrame;
            ZP zP = ZP.C(ZP.D((double)num), Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames);
            return zP;
        }

        public ZP D()
        {
            ZP result = ZP.D(0);
            // Stays at the zero value until serverFrame is positive, so a zero or negative frame
            // yields zero rather than a scaled negative.
            if (this.serverFrame > 0)
            {
                result = ZP.C(ZP.D((double)this.serverFrame), Global.Consts.Battle.Physics.FixedUpdateStep.MultiplayerMovieFrames);
            }
            return result;
        }

        public void C(string address)
        {
            // The separator goes in only between commands, so queuing "X" then "Y" gives "X#Y"
            // with no leading "#".
            if (this.pendingActions.Length > 0)
            {
                this.pendingActions += RO.COMMAND_SEPARATOR;
            }
            this.pendingActions += address;
        }

        public void C(EWarrior ew, CQ cq)
        {
            // All four typed overloads build prefix + enum name + "_" + encoded position;
            // ExecuteAction splits this at the first underscore after the four-character prefix.
            string encodedPositionTo16bitInt = Global.Math.GetEncodedPositionTo16bitInt(cq);
            this.C("WRR_" + ew.ToString() + "_" + encodedPositionTo16bitInt);
        }

        public void C(ELevelObj el, CQ cq)
        {
            string encodedPositionTo16bitInt = Global.Math.GetEncodedPositionTo16bitInt(cq);
            this.C("OBJ_" + el.ToString() + "_" + encodedPositionTo16bitInt);
        }

        public void C(EEnchantment ee, CQ cq)
        {
            string encodedPositionTo16bitInt = Global.Math.GetEncodedPositionTo16bitInt(cq);
            this.C("ENC_" + ee.ToString() + "_" + encodedPositionTo16bitInt);
        }

        public void C(ESpell es, CQ cq)
        {
            string encodedPositionTo16bitInt = Global.Math.GetEncodedPositionTo16bitInt(cq);
            this.C("SPL_" + es.ToString() + "_" + encodedPositionTo16bitInt);
        }

        public void C(CQ cq)
        {
            string encodedPositionTo16bitInt = Global.Math.GetEncodedPositionTo16bitInt(cq);
            // ExecuteAction reads the side from the single character at index 4 and the position
            // from index 6 on, so this format relies on a one-character side name.
            this.C("OVR_" + this.game.SharedState.Side + "_" + encodedPositionTo16bitInt);
        }

        public void C(bool attack, int UniqueID)
        {
            // The side written is A.FJ.C of the local side, not the local side itself;
            // ExecuteAction searches that side first for the ID.
            ESide side = A.FJ.C(game.SharedState.Side);
            // For example, attack false, side A and ID 42 give "CAP_A_42".
            string str = !attack ? "CAP_" : "ATK_";
            this.C(str + side + "_" + UniqueID);
        }

        /// <summary>
        /// Must be called before any other member that uses battle or game.
        /// </summary>
        public void C(Battle battle, Game game)
        {
            this.battle = battle;
            this.game = game;
        }

        public void ddg()
        {
        }

        /// <summary>
        /// True only while the action server's flag is set, the server frame is ahead of the local
        /// one and stopped is false.
        /// </summary>
        public bool ddh()
        {
            return this.game.ActionServer.get_D() && this.serverFrame > this.currentFrame && this.stopped == false;
        }

        /// <summary>
        /// Dispatches one command by its prefix or exact text, tested in order; a string that
        /// matches no branch is ignored.
        /// </summary>
        protected void ExecuteAction(string address)
        {
            if (address.StartsWith("WRR_") && address.Length > 4)
            {
                // Searching from index 4 skips the prefix's own underscore: "WRR_Foo_abc" gives
                // separator 7, name "Foo" and encoded position "abc".
                int separator = address.IndexOf('_', 4);
                string name = address.Substring(4, separator - 4);
                string encodedPosition = address.Substring(separator + 1);
                BQ decodedPosition = Global.Math.GetDecodedPositionFrom16bitInt(encodedPosition);
                // The third coordinate is always the same constant rather than decoded from the
                // command.
                CQ cq = new CQ(decodedPosition.x, decodedPosition.y, ZP.D(0.75d));
                // The name is matched against ToString of enum values 1 to 19; any other name does
                // nothing.
                for (int i = 1; i < 20; i++)
                {
                    EWarrior ewarrior = (EWarrior)i;
                    if (name.Equals(ewarrior.ToString()))
                    {
                        ESide eside = A.FJ.GetWarriorSide(ewarrior);
                        // The spawn needs the first PowerUp level object of the warrior's side; if
                        // none exists the command is dropped.
                        ELevelObj objType = (eside == ESide.A) ? ELevelObj.PowerUp_A : ELevelObj.PowerUp_B;
                        V v = this.battle.Game.World.LevelObjs.FirstOfType(objType);
                        if (v != null)
                        {
                            this.battle.G(ewarrior, cq, v);
                        }
                        break;
                    }
                }
            }
            else if (address.StartsWith("OBJ_") && address.Length > 4)
            {
                int separator = address.IndexOf('_', 4);
                string name = address.Substring(4, separator - 4);
                string encodedPosition = address.Substring(separator + 1);
                // Only enum values 1 to 4 are matched by name.
                for (int j = 1; j < 5; j++)
                {
                    ELevelObj eLevelObj = (ELevelObj)j;
                    if (name.Equals(eLevelObj.ToString()))
                    {
                        BQ position = Global.Math.GetDecodedPositionFrom16bitInt(encodedPosition);
                        ESide eSide = A.FJ.GetLevelObjSide(eLevelObj);
                        V levelObj;
                        // CARNIVOURGUARD and Dummy are found as the first object of their type;
                        // every other kind is looked up by decoded position and side.
                        if (eLevelObj != ELevelObj.CARNIVOURGUARD && eLevelObj != ELevelObj.Dummy)
                        {
                            levelObj = this.game.World.LevelObjs.C(position, eSide);
                        }
                        else
                        {
                            levelObj = this.game.World.LevelObjs.FirstOfType(eLevelObj);
                        }
                        if (levelObj != null)
                        {
                            ZP distanceSq = BQ.K(position, BQ.D(levelObj.get_N())).H();
                            ZP dropDistance = ZP.E(levelObj.Radius, Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance);
                            // If this proximity test fails, the drop is ignored with no refund,
                            // unlike a failed placement below.
                            if (ZP.E(distanceSq, ZP.C(dropDistance, dropDistance)))
                            {
                                UnityEngine.GameObject gameObject = this.battle.G(eLevelObj);
                                bool placed = this.battle.G(gameObject, levelObj);
                                if (placed)
                                {
                                    this.battle.TargetingManager.czb();
                                }
                                else
                                {
                                    // When placement fails, the matching shop item's cost is
                                    // handed back through Change.
                                    EMarketplaceItem marketplaceItemForObjType = Marketplace.C(eLevelObj);
                                    // The first GUI item whose marketplace item matches gets one
                                    // Change call, then the scan stops; if none matches, nothing
                                    // is refunded.
                                    foreach (TJ item in this.battle.GUI.get_C().get_C())
                                    {
                                        if (item.get_C() == marketplaceItemForObjType)
                                        {
                                            this.battle.GameResourcesCurrent.Change(item.get_C(), item.get_C());
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            else if (address.StartsWith("ENC_") && address.Length > 4)
            {
                int separator = address.IndexOf('_', 4);
                string name = address.Substring(4, separator - 4);
                string encodedPosition = address.Substring(separator + 1);
                // Only enum values 1 to 5 are matched by name.
                for (int k = 1; k < 6; k++)
                {
                    EEnchantment eEnchantment = (EEnchantment)k;
                    if (name.Equals(eEnchantment.ToString()))
                    {
                        BQ position = Global.Math.GetDecodedPositionFrom16bitInt(encodedPosition);
                        this.battle.G(BQ.C(position), eEnchantment);
                        break;
                    }
                }
            }
            else if (address.StartsWith("SPL_") && address.Length > 4)
            {
                int separator = address.IndexOf('_', 4);
                string name = address.Substring(4, separator - 4);
                string encodedPosition = address.Substring(separator + 1);
                // Only enum values 1 to 3 are matched by name.
                for (int l = 1; l < 4; l++)
                {
                    ESpell eSpell = (ESpell)l;
                    if (name.Equals(eSpell.ToString()))
                    {
                        BQ position = Global.Math.GetDecodedPositionFrom16bitInt(encodedPosition);
                        this.battle.G(BQ.C(position), eSpell);
                        break;
                    }
                }
            }
            else if (address == "RST_A")
            {
                this.battle.G(ESide.A, false);
            }
            else if (address == "RST_B")
            {
                this.battle.G(ESide.B, false);
            }
            else if (address.StartsWith("OVR_") && address.Length > 4)
            {
                // "A" at index 4 selects side A; any other character selects B.
                ESide ovrSide = address.Substring(4, 1).Equals("A") ? ESide.A : ESide.B;

                // Skips "OVR_", the side character and its underscore.
                string str = address.Substring(6);
                BQ cq = Global.Math.GetDecodedPositionFrom16bitInt(str);

                V overlord = game.World.LevelObjs.C(cq, ovrSide);

                this.battle.dev(overlord);
            }
            else if (address.StartsWith("ATK_") || address.StartsWith("CAP_"))
            {
                bool attack = address.StartsWith("ATK_");
                // Both prefixes are four characters, so either branch gives the text after the
                // prefix.
                string rest = attack ? address.Substring(4) : address.Substring(4);
                ESide targetSide = rest.Substring(0, 1).Equals("A") ? ESide.A : ESide.B;
                // "ATK_B_17" gives rest "B_17", side B and ID 17; a non-numeric ID makes int.Parse
                // throw.
                string s = rest.Substring(2);
                int uniqueID = int.Parse(s);
                W target = null;
                // Search order is level objects of the target side, then ESide.C level objects,
                // then warriors of the target side, then ESide.C warriors; the first ID match
                // wins.
                LinkedList<V> levelObjs = this.game.World.LevelObjs.C(targetSide);
                foreach (V levelObj in levelObjs)
                {
                    if (levelObj.UniqueID == uniqueID)
                    {
                        target = levelObj;
                        break;
                    }
                }
                if (target == null)
                {
                    levelObjs = this.game.World
                        .LevelObjs.C(ESide.C);
                    foreach (V levelObj in levelObjs)
                    {
                        if (levelObj.UniqueID == uniqueID)
                        {
                            target = levelObj;
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    LinkedList<BC> warriors = this.game.World.Warriors.C(targetSide);
                    foreach (BC warrior in warriors)
                    {
                        if (warrior.UniqueID == uniqueID)
                        {
                            target = warrior;
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    foreach (BC warrior in
                        this.game.World.Warriors.C(ESide.C))
                    {
                        if (warrior.UniqueID == uniqueID)
                        {
                            target = warrior;
                            break;
                        }
                    }
                }
                // An ID found in none of the four lists leaves targeting untouched.
                if (target != null)
                {
                    this.battle.TargetingManager.E(target, attack ?
                        ETargetType.Attacker : ETargetType.Defender);
                    this.battle.TargetingManager.C(attack, target);
                    this.battle.TargetingManager.I(target);
                }
            }
            else if (address == WQ.C(266194))
            {
                this.battle.G((ESide)XQ.C(63446), XQ.C(63450) != 0);
            }
            else if (address == WQ.C(266217))
            {
                this.battle.G((ESide)XQ.C(63454), XQ.C(63458) != 0);
            }
            else if (address.StartsWith(WQ.C(266240)))
            {
                string seedText = address.Substring(XQ.C(63462));
                int seed = int.Parse(seedText);
                Global.NetRandom.Seed = seed;
            }
            else if (address.StartsWith(WQ.C(266253)))
            {
                ESide senderSide = address.Substring(XQ.C(63466), XQ.C(63470)).Equals("A") ? ESide.A : ESide.B;
                // Messages from the local side are skipped; only the other side's text is
                // hex-decoded and passed to the battle.
                if (senderSide != this.game.SharedState.Side)
                {
                    string message = Global.Helper.ConvertHexToString(address.Substring(XQ.C(63482)));
                    this.battle.G(message);
                }
            }
            else if (address.EndsWith(WQ.C(7261)))
            {
                if (!address.Substring(XQ.C(63486), XQ.C(63490)).Equals(this.game.SharedState.Side.ToString()))
                {
                    this.game.ActionServer.set_D(XQ.C(63494) != 0);
                    this.battle.G(XQ.C(63498) != 0);
                }
            }
            else if (address.EndsWith(WQ.C(265379)))
            {
                if (address.Substring(XQ.C(63502), XQ.C(63506)).Equals(this.game.SharedState.Side.ToString()))
                {
                    this.game.ActionServer.set_D(XQ.C(63510) != 0);
                    this.battle.G(XQ.C(63514) != 0);
                }
            }
            else if (address.EndsWith(WQ.C(265386)) || address.EndsWith(WQ.C(266270)))
            {
                if (address.Substring(XQ.C(63518), XQ.C(63522)).Equals(this.game.SharedState.Side.ToString()))
                {
                    this.game.ActionServer.set_D(XQ.C(63526) != 0);
                    this.battle.H(XQ.C(63530) != 0);
                }
            }
        }

        /// <summary>
        /// Splits a received batch on "#", keeping empty entries, and either applies it at once or
        /// files it for later frame execution.
        /// </summary>
        protected void ReceiveActions(string a)
        {
            string[] array = a.Split(new string[]
            {
                RO.COMMAND_SEPARATOR
            }, StringSplitOptions.None);

            for (int i = 0; i < array.Length; i++)
            {
                string text = array[i];
                // "fbrame:12" sets serverFrame to 12, and commands after it, in this batch or
                // later ones, are filed under 12.
                if (text.StartsWith("fbrame:") && text.Length > 7)
                {
                    string value = text.Substring(7);
                    this.serverFrame = int.Parse(value);
                }
                else if (text.EndsWith("_RST"))
                {
                    if (text.Substring(0, 1).Equals(this.game.SharedState.Side.ToString()))
                    {
                        this.game.ActionServer.set_D(false);
                        this.battle.H(true);
                    }
                }
                else
                {
                    // Every other entry, empty strings included, is filed under the serverFrame in
                    // effect when it was parsed.
                    if (!this.actionsByFrame.ContainsKey(this.serverFrame))
                    {
                        this.actionsByFrame.Add(this.serverFrame, new List<string>());
                    }
                    this.actionsByFrame[this.serverFrame].Add(text);
                }
            }
        }

        public void ddi()
        {
            // Frames go 2, 4, 6…; commands are run only for the frame just reached.
            this.currentFrame += 2;
            if (this.actionsByFrame.ContainsKey(this.currentFrame))
            {
                List<string> list = this.actionsByFrame[this.currentFrame];
                foreach (string current in list)
                {
                    this.ExecuteAction(current);
                }
                // Removal comes after the loop so the dictionary is not changed while its list is
                // iterated, and so the frame's commands cannot run again.
                this.actionsByFrame.Remove(this.currentFrame);
            }
        }

        /// <summary>
        /// Receiving comes before sending, so frame markers and commands from the server are filed
        /// before this tick's local commands go out.
        /// </summary>
        public void C(ZP a)
        {
            string text = this.game.ActionServer.TakeReceivedMessages();
            if (text.Length > 0)
            {
                this.ReceiveActions(text);
            }
            if (this.pendingActions.Length > 0)
            {
                // The whole "#"-joined buffer goes out in one call, and clearing it afterwards
                // keeps any command from being sent twice.
                this.game.ActionServer.C(this.pendingActions);
                this.pendingActions = string.Empty;
            }
        }

    }
}
