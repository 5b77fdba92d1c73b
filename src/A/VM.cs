/*
 * Turns a shared game-state object into one flat text stream of key/value pairs and reads it back,
 * either through Unity PlayerPrefs or from a string the caller supplies. The central Save(UM,
 * bool) walks a fixed list of state fields and hands each one to a typed overload. In save mode
 * that overload appends key, separator and hex-encoded value to SavedData; in load mode it reads
 * the value from the UserPrefs dictionary or falls back to a default. Before loading, the whole
 * stream's checksum is verified and the stream is split into pairs; after saving, a checksum is
 * appended. Arrays and map or offer lists are first flattened into delimited text with their own
 * MD5 suffix. The public entry points set SavedData before calling the central method, which reads
 * that shared state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SP=Global.Consts.MainServerCommunications;
using BSP=Global.Consts.Battle.Missions;

namespace A
{
    /// <summary>Handles saving and loading of values</summary>
    public sealed class VM
    {
        /// <summary>Logger for this class</summary>
        private static readonly JM Logger = OM.Null;

        /// <summary>The key-value pair dictionary of user prefs</summary>
        protected System.Collections.Generic.Dictionary<string,string> UserPrefs = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>Save or load mode</summary>
        protected enum UM { Save, Load }
        
        /// <summary>Access to game object</summary>
        protected Game Game;

        /// <summary>Current texts object - refreshed during save or load</summary>
        protected WM Texts;

        /// <summary>The saved data prefix for saving, and a collection of key/value data for loading</summary>
        protected string SavedData;

        /// <summary>The separator for saved data</summary>
        protected static string Separator=WQ.C(2771);

        /// <summary>Constructor</summary>
        /// <param name="game">Access to game object</param>
        public VM(Game game) { Game=game; }

        #region Save/Load helper methods

        /// <summary>Save/Load helper method for integer values</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref int            variable, string key, int            value, UM mode) { switch (mode) { case UM.Save: SavedData+=(SavedData==string.Empty)?string.Empty:Separator; SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable.ToString());  break; case UM.Load: try { if (UserPrefs.ContainsKey(key)) variable=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key])); else variable=value; } catch (System.Exception) { variable=value; } break; } }

        /// <summary>Save/Load helper method for storing fixed point values, so that the internal raw representation is preserved.</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref DQ variable, string key, int            value, UM mode) { switch (mode) { case UM.Save: SavedData+=(SavedData==string.Empty)?string.Empty:Separator; SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable.GetSaferInt().ToString());  break; case UM.Load: try { if (UserPrefs.ContainsKey(key)) variable.D(int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]))); else variable.D(value); } catch (System.Exception) { variable.D(value); } break; } }

        /// <summary>Save/Load helper method for long values</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref long           variable, string key, long           value, UM mode) { switch (mode) { case UM.Save: SavedData+=(SavedData==string.Empty)?string.Empty:Separator; SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable.ToString());  break; case UM.Load: try { if (UserPrefs.ContainsKey(key)) variable=System.Convert.ToInt64(Global.Helper.ConvertHexToString(UserPrefs[key])); else variable=value; } catch (System.Exception) { variable=value; } break; } }

        /// <summary>Save/Load helper method for strings</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref string         variable, string key, string         value, UM mode) { switch (mode) { case UM.Save: SavedData+=(SavedData==string.Empty)?string.Empty:Separator; SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable);          break; case UM.Load: try { if (UserPrefs.ContainsKey(key)) variable=Global.Helper.ConvertHexToString(UserPrefs[key]); else variable=value; } catch (System.Exception) { variable=value; } break; } }

        /// <summary>Save/Load helper methods for manager types</summary>
        /// <param name="manager">Value of this manager will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="side">The side whose array is saved/loaded</param>
        protected void Save(OH manager, string key, ESide side) { int[] values=manager.GetArray(side); Save(ref values, key+side, UM.Save); }
        /// <summary>
        /// Reads the array stored under the key with the side's name appended, matching what the
        /// save overload above writes. The manager's current array only supplies the length: the
        /// int[] load overload allocates a fresh zeroed array of that length and fills it, and the
        /// result goes back through SetArray. A missing key therefore writes all zeros into the
        /// manager.
        /// </summary>
        protected void Load(OH manager, string key, ESide side) { int[] values=manager.GetArray(side); Save(ref values, key+side, UM.Load); manager.SetArray(side, values); }
        /// <summary>
        /// Both sides are stored under one base key, as base key plus Order and base key plus
        /// Chaos. On load, the passed manager is replaced by a new one from MH.GetRankManager
        /// before any data is read. Any exception while filling it is swallowed, so the new manager
        /// keeps whatever was applied before the failure.
        /// </summary>
        protected void Save(ref OH manager, WM texts, string key, UM mode) { switch (mode) { case UM.Save: Save(manager, key, ESide.Order); Save(manager, key, ESide.Chaos); break; case UM.Load: manager=MH.GetRankManager(texts); try { Load(manager, key, ESide.Order); Load(manager, key, ESide.Chaos); } catch (System.Exception) {} break; } }

        /// <summary>Save/Load helper method for booleans</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref bool           variable, string key, bool           value, UM mode) { switch (mode) { case UM.Save: SavedData+=(SavedData==string.Empty)?string.Empty:Separator; SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable?WQ.C(34777):WQ.C(12884)); break; case UM.Load: try { if (UserPrefs.ContainsKey(key)) variable=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]))==1; else variable=value; } catch (System.Exception) { variable=value; } break; } }

        /// <summary>Save/Load helper method for enumerations</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        private void Save<TEnum>(ref TEnum variable, string key, TEnum value, UM mode) where TEnum:struct,System.IComparable,System.IFormattable,System.IConvertible
        {
            int intValue;
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    // GetEnumIntegralValue yields the underlying number, so the stored text is a
                    // decimal integer: a member with value 3 is stored as the hex form of the text
                    // 3.
                    var v=Global.Helper.GetEnumIntegralValue(variable).ToString();
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(v);
                    break;
                case UM.Load:
                    try
                    {
                        if (UserPrefs.ContainsKey(key))
                        {
                            intValue=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]));
                            // Enum.ToObject accepts any integer, including ones that match no
                            // named member. Unlike the difficulty, battle-start and side
                            // overloads, this version keeps such a number instead of falling back
                            // to the default. Only a missing key or a parse failure gives the
                            // default.
                            variable=(TEnum)Enum.ToObject(typeof (TEnum), intValue);
                        }
                        else
                            variable=value;
                    }
                    catch (System.Exception) { variable=value; }
                    break;
            }
        }

        /// <summary>Save/Load helper method for difficulty values</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref EDifficulty variable, string key, EDifficulty value, UM mode)
        {
            int interimValue;
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(((int)variable).ToString());
                    break;

                case UM.Load:
                    // The default is assigned first. A missing key, a parse failure, or a stored
                    // number that matches no EDifficulty member all end with the default.
                    variable=value;
                    try
                    {
                        // Starting from the default's number means that, when the key is missing,
                        // the scan below finds the default member again.
                        interimValue=(int)variable;
                        if (UserPrefs.ContainsKey(key))
                            interimValue=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]));
                        // Scanning the defined values, rather than casting, rejects unknown
                        // numbers: a stored 99 with no such member leaves variable at the default.
                        foreach (EDifficulty d in System.Enum.GetValues(typeof(EDifficulty)))
                        {
                            if ((int)d==interimValue)
                            {
                                variable=d;
                                break;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        variable=value;
                    }
                    break;
            }
        }

        /// <summary>Save/Load helper method for battle start type values</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref EBattleStartType variable, string key, EBattleStartType value, UM mode)
        {
            int interimValue;
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(((int)variable).ToString());
                    break;

                case UM.Load:
                    // Same scheme as the difficulty overload. A stored number that matches no
                    // EBattleStartType member leaves the default in place.
                    variable=value;
                    try
                    {
                        interimValue=(int)variable;
                        if (UserPrefs.ContainsKey(key))
                            interimValue=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]));
                        // Only a number equal to a defined member is accepted; the loop stops at
                        // the first match.
                        foreach (EBattleStartType d in System.Enum.GetValues(typeof(EBattleStartType)))
                        {
                            if ((int)d==interimValue)
                            {
                                variable=d;
                                break;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        variable=value;
                    }
                    break;
            }
        }

        /// <summary>Save/Load helper method for side values</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="value">The default value in case of an exception</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref ESide variable, string key, ESide value, UM mode)
        {
            int interimValue;
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(((int)variable).ToString());
                    break;

                case UM.Load:
                    // The catch here is empty, but variable already holds the default from this
                    // line. A parse failure or an unknown number still ends with the default.
                    variable=value;
                    try
                    {
                        interimValue=(int)variable;
                        if (UserPrefs.ContainsKey(key))
                            interimValue=int.Parse(Global.Helper.ConvertHexToString(UserPrefs[key]));
                        foreach (ESide s in System.Enum.GetValues(typeof(ESide)))
                        {
                            if ((int)s==interimValue)
                            {
                                variable=s;
                                break;
                            }
                        }
                    }
                    catch (System.Exception)
                    {}
                    break;
            }
        }

        /// <summary>Save/Load helper method for integral map data</summary>
        /// <param name="variable">Value of this variable will be updated on save/load</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="side">The side of maps to save/load</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref System.Collections.Generic.List<PJ> variable, string key, ESide side, UM mode)
        {
            int mapCount, i;
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    // The list overload flattens the map flags into text with its own MD5 suffix,
                    // which is then hex-encoded like any scalar value.
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(Save(variable));
                    break;
                case UM.Load:
                    // Load always rebuilds the list with one freshly created entry per campaign
                    // map from QJ.C, for the given side. A missing key or unreadable data
                    // therefore yields fresh maps instead of the previous ones. Texts must already
                    // be set, which the central Save does before this runs.
                    mapCount=Global.Consts.Campaign.BattleMap.Count;
                    variable=new System.Collections.Generic.List<PJ>(mapCount);
                    for (i=0; i<mapCount; i++)
                        variable.Add(QJ.C(Texts, side, i));
                    try
                    {
                        if (UserPrefs.ContainsKey(key))
                            Save(variable, Global.Helper.ConvertHexToString(UserPrefs[key]));
                    }
                    catch (System.Exception)
                    {}
                    break;
            }
        }
        protected void Save(ref KK variable, string key, UM mode)
        {
            switch (mode)
            {
                case UM.Save:
                    // C is called on the object before its progression data is serialized.
                    variable.C();
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(Save(variable.CompletedInitialCampaignSidesProgression));
                    break;
                case UM.Load:
                    try
                    {
                        if (UserPrefs.ContainsKey(key))
                        {
                            // Parses into the existing progression collection of variable; C runs
                            // only if that parse returns without throwing. A missing key leaves
                            // variable untouched.
                            Save(variable.CompletedInitialCampaignSidesProgression, Global.Helper.ConvertHexToString(UserPrefs[key]));
                            variable.C();
                        }
                    }
                    catch (System.Exception)
                    {}
                    break;
            }
        }
        protected void Save(ref FJ variable, string key, UM mode)
        {
            // Load always starts from a new FJ built from Texts, discarding the old object. On
            // save a new one is built only when the field is null, so a null field stores the data
            // string of a freshly constructed FJ.
            if (variable==null || mode==UM.Load)
                variable=new FJ(Texts);
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    // GetDataString supplies the object's own text form, which is stored
                    // hex-encoded under the key.
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(variable.GetDataString());
                    break;
                case UM.Load:
                    // Parse errors are swallowed, leaving the new object as constructed or partly
                    // filled.
                    try { if (UserPrefs.ContainsKey(key)) variable.C(Global.Helper.ConvertHexToString(UserPrefs[key])); } catch (System.Exception) {}
                    break;
            }
        }

        /// <summary>Save/Load helper method for inline arrays of boolean values</summary>
        /// <param name="array">The boolean array to save/load to/from</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref bool[] array, string key, UM mode)
        {
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    // The bool[] overload writes only the indices of set flags, followed by an MD5
                    // suffix.
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(Save(array));
                    break;
                case UM.Load:
                    try
                    {
                        // Replaces the array with a cleared one of the same length before reading,
                        // so a missing key sets every flag to false. The existing array must be
                        // non-null: a null array throws when its length is read, the throw is
                        // caught, and the field stays null.
                        array=new bool[array.Length];
                        if (UserPrefs.ContainsKey(key))
                            Save(array, Global.Helper.ConvertHexToString(UserPrefs[key]));
                    }
                    catch (System.Exception) {}
                    break;
            }
        }

        /// <summary>Save/Load helper method for inline arrays of integers</summary>
        /// <param name="array">The integer array to save/load to/from</param>
        /// <param name="key">The key for saving/loading</param>
        /// <param name="mode">Save or load</param>
        protected void Save(ref int[] array, string key, UM mode)
        {
            switch (mode)
            {
                case UM.Save:
                    SavedData+=(SavedData==string.Empty)?string.Empty:Separator;
                    // The int[] overload writes every element in order, followed by an MD5 suffix.
                    SavedData+=key+Separator+Global.Helper.ConvertStringToHex(Save(array));
                    break;
                case UM.Load:
                    try
                    {
                        // As with the boolean version, a zeroed array of the old length replaces
                        // the field first, so a missing key yields all zeros.
                        array=new int[array.Length];
                        if (UserPrefs.ContainsKey(key))
                            Save(array, Global.Helper.ConvertHexToString(UserPrefs[key]));
                    }
                    catch (System.Exception) {}
                    break;
            }
        }
        #endregion

        /// <summary>Perform the actual save/load</summary>
        /// <param name="updateMode">Save or load</param>
        /// <param name="updateManagers">Should managers also be updated?</param>
        protected void Save(UM updateMode, bool updateManagers)
        {
            string s;
            string[] sa;
            int i;
            string key, value;
            // Pairs are pulled into UserPrefs only when the whole stream passes its checksum. On
            // failure UserPrefs keeps what it already held. The dictionary is never cleared, so
            // each field falls back to its default or to an entry left over from an earlier load.
            if (updateMode==UM.Load && !Global.Helper.FailedChecksumCheck(SavedData, out s))
            {
                // Splitting by the separator string gives key, value, key, value and so on. An odd
                // count, such as three parts, means the pairing is unreliable, so every part is
                // dropped.
                sa=s.Split(new string[]{Separator}, System.StringSplitOptions.None);
                if (sa.Length%2!=0) sa=new string[0];
                for (i=0; i<sa.Length; i+=2)
                {
                    key=sa[i];
                    value=sa[i+1];
                    // Indexer assignment lets a later duplicate key overwrite an earlier one
                    // instead of throwing.
                    UserPrefs[key]=value;
                }
            }
            // Texts are built once, on demand, and kept in shared state. They must be set before
            // the field list, because the map-list, FJ and rank-manager loaders build objects from
            // them.
            SharedState ss=Game.SharedState;
            if (ss.Texts == null)
                ss.Texts = Game.SlowlyBuildAllTexts();
            Texts = ss.Texts;
            // Each call here passes the field's current value as the default, so on load a missing
            // or unreadable entry leaves the field unchanged. Fields further down that pass a
            // constant are reset to that constant instead.
            Save(ref ss.WonOrderMaps,                                WQ.C(42170), ss.WonOrderMaps,                       updateMode);
            Save(ref ss.WonChaosMaps,                                WQ.C(42195),                ss.WonChaosMaps,                updateMode);
            Save(ref ss.CompletedLastOrderBattle,                    WQ.C(42220),                 ss.CompletedLastOrderBattle,    updateMode);
            Save(ref ss.CompletedLastChaosBattle,                    WQ.C(42269),                 ss.CompletedLastChaosBattle,    updateMode);
            Save(ref ss.LastDifficulty,                              WQ.C(42318),                              ss.LastDifficulty,                              updateMode);
            // Gold, stars and diamonds are DQ values saved as raw integers; their current raw
            // value serves as the load default.
            Save(ref ss.PlayerGold,                                  WQ.C(42347),                                  ss.PlayerGold.GetSaferInt(),                            updateMode);
            Save(ref ss.PlayerStars,                                 WQ.C(42368),                                 ss.PlayerStars.GetSaferInt(),                           updateMode);
            Save(ref ss.PlayerDiamonds,                              WQ.C(42391),       ss.PlayerDiamonds.GetSaferInt(),        updateMode);
            // Map lists pass a side instead of a default. On load they are always rebuilt for that
            // side before the stored flags are applied.
            Save(ref ss.OrderMissionLists,                                 WQ.C(42420),                                    ESide.Order,                                    updateMode);
            Save(ref ss.ChaosMissionLists,                                   WQ.C(42455),       ESide.Chaos,                    updateMode);
            Save(ref ss.CompletedTutorial,                           WQ.C(42490),                        ss.CompletedTutorial,                           updateMode);
            Save(ref ss.BattleStartType,                             WQ.C(42525),                         ss.BattleStartType,                             updateMode);
            Save(ref ss.GoldSpentOnPowerups,                         WQ.C(42556),       ss.GoldSpentOnPowerups,          updateMode);
            Save(ref ss.Side,                                        WQ.C(42595),                                      ss.Side,                                        updateMode);
            // Overloads without a default argument each decide for themselves what happens to the
            // field when the key is missing.
            Save(ref ss.ItemManager,                                   WQ.C(42604),   updateMode);
            Save(ref ss.FacebookLoginRewarded,                       WQ.C(42627),                     ss.FacebookLoginRewarded,                       updateMode);
            Save(ref ss.TwitterLoginRewarded,                        WQ.C(42670),                      ss.TwitterLoginRewarded,                        updateMode);
            Save(ref ss.LastFacebookBoxChecked,                      WQ.C(42711),                    ss.LastFacebookBoxChecked,                      updateMode);
            Save(ref ss.LastTwitterBoxChecked,                       WQ.C(42756),                     ss.LastTwitterBoxChecked,                       updateMode);
            // Each reward array keeps its existing length on load and is cleared before the stored
            // indices are applied.
            Save(ref ss.OrderFacebookRewardedMapsArray,                     WQ.C(42799),  updateMode);
            Save(ref ss.ChaosFacebookRewardedMapsArray,                   WQ.C(42860),    updateMode);
            Save(ref ss.OrderTwitterRewardedMapsArray,                      WQ.C(42921),   updateMode);
            Save(ref ss.ChaosTwitterRewardedMapsArray,                    WQ.C(42980),     updateMode);
            // From here on most defaults are constants, so a missing key resets the field instead
            // of keeping its current value.
            Save(ref ss.LastVersionCheckTime,                        WQ.C(43039),           XQ.C(61182),                        updateMode);
            Save(ref ss.BinaryDailyRewardStartLocalTime,             WQ.C(43080),            XQ.C(61186),             updateMode);
            Save(ref ss.BinaryDailyRewardStartServerTime,            WQ.C(43131),           XQ.C(61190),            updateMode);
            // On load a boolean is true only when its stored text parses to the number 1; text
            // that is not a number falls back to the default.
            Save(ref ss.PlayedSeriouslySinceLastBonus,               WQ.C(43184),             XQ.C(61194)!=0,            updateMode);
            Save(ref ss.DailyRewardDaysCompleted,                    WQ.C(43243),                                   XQ.C(61198),                                              updateMode);
            // String fields get empty text when their key is absent or unreadable.
            Save(ref ss.OneTimeOfferLastPrice,                       WQ.C(43278),                         string.Empty,                                   updateMode);
            Save(ref ss.RawOneTimeOfferStartLocalTime,               WQ.C(43321),             XQ.C(61202),               updateMode);
            // The explicit type argument selects the generic enum overload, so an unknown stored
            // number is cast directly instead of being replaced by the default.
            Save<ESide>(ref ss.OneTimeOfferStartSide,                WQ.C(43374),                              (ESide)XQ.C(61206),                       updateMode);
            Save(ref ss.OneTimeOfferEnded,                           WQ.C(43417),                  XQ.C(61210)!=0,                        updateMode);
            Save(ref ss.DontAskToRateAgain,                          WQ.C(43452),                         XQ.C(61214)!=0,                       updateMode);
            Save(ref ss.LastAskedToRateTime,                         WQ.C(43489),            XQ.C(61218),             updateMode);
            Save(ref ss.SpecialOfferAppUrl,                          WQ.C(43528),                               string.Empty,                                   updateMode);
            Save(ref ss.SpecialOfferShowCount,                       WQ.C(43565),                            XQ.C(61222),                                              updateMode);
            Save(ref ss.NextSendMessageID,                           WQ.C(43608),                        XQ.C(61226),                           updateMode);
            Save(ref ss.ServerReceivedMessagesCount,                 WQ.C(43643),                  XQ.C(61230),                 updateMode);
            // Unsent messages are handled only when the caller asks for managers; saving and
            // loading local prefs skip them.
            if (updateManagers)
            {
                Save(ref ss.UnsentServerMessages,                    WQ.C(43698),                         string.Empty,                                   updateMode);
                if (updateMode==UM.Load)
                {
                    // Clearing first makes the list mirror the loaded string exactly.
                    // RemoveEmptyEntries drops empty pieces, so an empty string gives an empty
                    // list and two adjacent separators add nothing.
                    ss.UnsentServerMessagesList.Clear();
                    string[] ua = ss.UnsentServerMessages.Split(new string[] {SP.MessagesSeparator}, System.StringSplitOptions.RemoveEmptyEntries);
                    string m;
                    foreach(string mm in ua)
                    {
                        m=mm;
                        ss.UnsentServerMessagesList.AddLast(m);
                    }
                }
            }
            Save(ref ss.FacebookID,                                  WQ.C(7628),                                 string.Empty,                                   updateMode);
            Save(ref ss.FacebookEmail,                               WQ.C(43739),                              string.Empty,                                   updateMode);
            Save(ref ss.PlayerID,                                    WQ.C(43766),                                   string.Empty,                                   updateMode);
            Save(ref ss.PlayerName,                                  WQ.C(7975),     string.Empty,                                   updateMode);
            Save(ref ss.NotificationsEnabled,                        WQ.C(43783),               XQ.C(61258)!=0,                                              updateMode);
            // Volume defaults come from the audio constants, so a missing key restores the
            // configured default volumes.
            Save(ref ss.MasterMusicVolume,                           WQ.C(43824),            Global.Consts.Audio.Volume.DefaultMasterMusic,                            updateMode);
            Save(ref ss.MasterSoundVolume,                           WQ.C(43859),            Global.Consts.Audio.Volume.DefaultMasterSound,                            updateMode);
            Save(ref ss.TotalMarketplaceItemUses,                    WQ.C(43894),         updateMode);
            Save(ref ss.LastSpecialOfferTime,                        WQ.C(43943),            XQ.C(61262),            updateMode);
            Save(ref ss.PendingPurchaseNotifications,                WQ.C(43984),                       string.Empty,                                   updateMode);
            Save(ref ss.ReceivedGifts,                               WQ.C(44041),                             string.Empty,                                   updateMode);
            Save(ref ss.LastPrices,                                  WQ.C(44068),                                string.Empty,                                   updateMode);
            Save(ref ss.TrippleOfferValidUntil,                      WQ.C(44089),            XQ.C(61266),          updateMode);
            Save(ref ss.ShowShareWithFriends,                        WQ.C(44134),   XQ.C(61270)!=0,                     updateMode);
            Save(ref ss.ShowSelectDifficulty,                        WQ.C(44175),   XQ.C(61274)!=0,                     updateMode);
            Save(ref ss.ShowClickOnShopFirstTime,                    WQ.C(44216),   XQ.C(61278)!=0,                 updateMode);
            Save(ref ss.ShowClickOnShopOffer,                        WQ.C(44265),   XQ.C(61282)!=0,                     updateMode);
            Save(ref ss.ShopOffers,                                  WQ.C(44306),     updateMode);
            Save(ref ss.PrivatePassword,                             WQ.C(44315),                        string.Empty,                                   updateMode);
            Save(ref ss.TotalAutomatchVictories,                     WQ.C(32878),                    XQ.C(61286),                                              updateMode);
            Save(ref ss.TotalAutomatchDefeats,                       WQ.C(32964),                      XQ.C(61290),                                              updateMode);
            Save(ref ss.TotalPrivateVictories,                       WQ.C(32835),                    XQ.C(61294),                                              updateMode);
            Save(ref ss.TotalPrivateDefeats,                         WQ.C(32925),                      XQ.C(61298),                                              updateMode);
            // The purchase fields again default to their current values, so an absent key keeps
            // them.
            Save(ref ss.PurchasedAnything,                           WQ.C(44346),                   ss.PurchasedAnything,                           updateMode);
            Save(ref ss.PendingPurchaseItem,                         WQ.C(44381),                          ss.PendingPurchaseItem,                         updateMode);
            // Texts are passed so that a load can build a fresh rank manager before filling it.
            Save(ref ss.Achievements,                                 ss.Texts,  WQ.C(44420),  updateMode);
            Save(ref ss.RewardForPreviousAchievements,               WQ.C(44445),        XQ.C(61302)!=0,    updateMode);
            Save(ref ss.AverageFramesPerSecond,                      WQ.C(44504),               ZP.D(XQ.C(61306)),                                     updateMode);
            Save(ref ss.AverageFPSWeight,                            WQ.C(44549),                     ZP.D(XQ.C(61310)),                                      updateMode);
            Save(ref ss.LastKnownDeviceLocationLatitude,             WQ.C(44582),            ZP.D(XQ.C(61314)),                                  updateMode);
            Save(ref ss.LastKnownDeviceLocationLongitude,            WQ.C(44645),           ZP.D(XQ.C(61318)),                                  updateMode);
            Save(ref ss.LastKnownDeviceLocationCountry,              WQ.C(44710),             string.Empty,                                   updateMode);
            Save(ref ss.LastKnownDeviceLocationCity,                 WQ.C(44771),                string.Empty,                                   updateMode);
            // Order and Chaos score data live under separate keys, and each defaults to empty
            // text.
            Save(ref ss.OrderLastKnownCountriesWithScores,           WQ.C(44826),       string.Empty,                                   updateMode);
            Save(ref ss.OrderLastKnownCountryCitiesWithScores,       WQ.C(44893),   string.Empty,                                   updateMode);
            Save(ref ss.OrderPlayerContributionCountriesWithScores,  WQ.C(44968),      string.Empty,                                   updateMode);
            Save(ref ss.OrderPlayerContributionCountryCitiesWithScores, WQ.C(45053),   string.Empty,                            updateMode);
            Save(ref ss.OrderLastRefreshTimeForAllCountries,         WQ.C(45146),   XQ.C(61322),         updateMode);
            Save(ref ss.OrderLastRefreshTimesByCountries,            WQ.C(45217),   string.Empty,                             updateMode);
            Save(ref ss.ChaosLastKnownCountriesWithScores,           WQ.C(45282),      string.Empty,                                 updateMode);
            Save(ref ss.ChaosLastKnownCountryCitiesWithScores,       WQ.C(45349),   string.Empty,                            updateMode);
            Save(ref ss.ChaosPlayerContributionCountriesWithScores,  WQ.C(45424),      string.Empty,                              updateMode);
            Save(ref ss.ChaosPlayerContributionCountryCitiesWithScores, WQ.C(45509),   string.Empty,                             updateMode);
            Save(ref ss.ChaosLastRefreshTimeForAllCountries,         WQ.C(45602),   XQ.C(61326),       updateMode);
            Save(ref ss.ChaosLastRefreshTimesByCountries,            WQ.C(45673),   string.Empty,                          updateMode);

            // Logging runs after every field has been processed. On load it shows the loaded
            // values, and on save the values just written. The CurrentSide properties are read
            // after Side itself was handled.
            Logger.Info(WQ.C(45738)+updateMode);
            Logger.Info(WQ.C(45763)+ss.LastKnownDeviceLocationLatitude);
            Logger.Info(WQ.C(45830)+ss.LastKnownDeviceLocationLongitude);
            Logger.Info(WQ.C(45899)+ss.LastKnownDeviceLocationCountry);
            Logger.Info(WQ.C(45964)+ss.LastKnownDeviceLocationCity);
            Logger.Info(WQ.C(46023)+ss.CurrentSideLastKnownCountriesWithScores);
            Logger.Info(WQ.C(46084)+ss.CurrentSideLastKnownCountryCitiesWithScores);
            Logger.Info(WQ.C(46153)+ss.CurrentSidePlayerContributionCountriesWithScores);
            Logger.Info(WQ.C(46232)+ss.CurrentSidePlayerContributionCountryCitiesWithScores);
            Logger.Info(WQ.C(46319)+ss.CurrentSideLastRefreshTimeForAllCountries);
            Logger.Info(WQ.C(46384)+ss.CurrentSideLastRefreshTimesByCountries);

            // The checksum is appended last, over the full key/value text. Anything appended to
            // SavedData afterwards would make the next load's checksum check fail.
            if (updateMode==UM.Save) SavedData=Global.Helper.AddChecksumToString(SavedData);
        }
        
        /// <summary>Save to the SavedData variable</summary>
        /// <returns>The SavedData variable</returns>
        public string Save()
        {
            // SavedData must start empty: the helpers prepend the separator only when it is
            // non-empty, and a leftover prefix would end up inside the checksummed stream.
            SavedData=string.Empty;
            // Passing true includes the unsent server messages in the output.
            Save(UM.Save, true);
            // The returned text already carries its checksum.
            return SavedData;
        }

        /// <summary>Save to a local preferences variable</summary>
        public void SaveLocalPrefs()
        {
            SavedData=string.Empty;
            // Passing false leaves the unsent server messages out of the local copy.
            Save(UM.Save, false);
            UnityEngine.PlayerPrefs.SetString(WQ.C(46443), SavedData);
            // PlayerPrefs.Save writes the stored string out immediately instead of waiting for the
            // application to quit.
            UnityEngine.PlayerPrefs.Save();
        }

        /// <summary>Load from a local preferences variable</summary>
        public void LoadLocalPrefs()
        {
            // PlayerPrefs.GetString returns empty text when nothing has been stored under the key;
            // that text then goes through the same checksum gate as any other stream.
            SavedData=UnityEngine.PlayerPrefs.GetString(WQ.C(46443));
            // Passing false means unsent server messages are not read from local prefs.
            Save(UM.Load, false);
        }

        /// <summary>Load from a string source</summary>
        /// <param name="stringSource">The source string</param>
        public void Load(string stringSource)
        {
            SavedData=stringSource;
            // A constant flag decides whether unsent messages are read from this stream.
            Save(UM.Load, XQ.C(61358)!=0);
            // Whatever that flag says, unsent messages are cleared after the load, so a loaded
            // stream never leaves pending messages behind.
            Game.SharedState.UnsentServerMessages=string.Empty;
            Game.SharedState.UnsentServerMessagesList.Clear();
        }

        /// <summary>Save an inline boolean array</summary>
        /// <param name="array">The inline array to save</param>
        /// <returns>The saved string</returns>
        protected string Save(bool[] array)
        {
            // Only set flags are written, as their indices in ascending order: {false, true, true}
            // becomes indices 1 and 2 joined by the list delimiter. An all-false or empty array
            // gives an empty list.
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            int i=0;
            foreach (bool b in array)
            {
                if (b)
                {
                    if (sb.Length>0) sb.Append(WQ.C(7830));
                    sb.Append(i);
                }
                i+=1;
            }
            string s=sb.ToString();
            // An MD5 of the list text is appended after a marker, and the loader runs its checksum
            // check on it.
            string m=Global.Helper.GetMd5Sum(s);
            sb.Append(WQ.C(30746));
            sb.Append(m);
            return sb.ToString();
        }

        /// <summary>Load an inline boolean array</summary>
        /// <param name="array">The inline array to load</param>
        /// <param name="source">The string to load from</param>
        /// <remarks>Remember to have initialized the given array element count before loading into it</remarks>
        protected void Save(bool[] array, string source)
        {
            string s;
            // A failed checksum returns without touching the array; after the reset in the ref
            // overload, that means every flag stays false.
            if (Global.Helper.FailedChecksumCheck(source, out s))
                return;
            // Each piece is an index to set. Pieces that don't parse, such as the single empty
            // piece from an empty list, or that fall outside the array throw and are skipped.
            // Flags that aren't named keep their current value.
            string[] ss=s.Split(new char[] {(char)XQ.C(61390)});
            foreach (string v in ss)
            {
                try
                {
                    array[int.Parse(v)]=true;
                }
                catch (System.Exception)
                {}
            }
        }

        /// <summary>Save an inline integer array</summary>
        /// <param name="array">The inline array to save</param>
        /// <returns>The saved string</returns>
        protected string Save(int[] array)
        {
            // Every element is written in order, zeros included, so its position carries the
            // index: {4, 0, 7} becomes 4, 0 and 7 joined by the delimiter.
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            int i=0;
            foreach (int v in array)
            {
                if (sb.Length>0) sb.Append(WQ.C(7830));
                sb.Append(v);
                i+=1;
            }
            string s=sb.ToString();
            string m=Global.Helper.GetMd5Sum(s);
            sb.Append(WQ.C(30746));
            sb.Append(m);
            return sb.ToString();
        }

        /// <summary>Load an inline integer array</summary>
        /// <param name="array">The inline array to load</param>
        /// <param name="source">The string to load from</param>
        /// <remarks>Remember to have initialized the given array element count before loading into it</remarks>
        protected void Save(int[] array, string source)
        {
            string s;
            // A failed checksum returns early and leaves the array as it was.
            if (Global.Helper.FailedChecksumCheck(source, out s))
                return;
            string[] ss=s.Split(new char[]{(char)XQ.C(61434)});
            int i=0;
            foreach (string v in ss)
            {
                // Stored values beyond the array's length are ignored; fewer values leave the tail
                // unchanged.
                if (i>=array.Length) break;
                try
                {
                    // The index expression is evaluated before int.Parse runs. An unparsable piece
                    // therefore still advances i and leaves its slot unchanged, which keeps later
                    // values at their positions.
                    array[i++]=int.Parse(v);
                }
                catch (System.Exception)
                {}
            }
        }

        /// <summary>Save a list of battle maps</summary>
        /// <param name="lb">The list of battle maps to save</param>
        protected string Save(System.Collections.Generic.List<PJ> lb)
        {
            // Each set entry is written as its map position k, a pair delimiter, and its position
            // within that map's BattleMap: if entry 2 of map 0 is set, the output is 0, delimiter,
            // 2. Both counters advance for every map and entry, set or not.
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            int k=0;
            int count;
            foreach (var d in lb)
            {
                count=0;
                foreach (var e in d.BattleMap)
                {
                    if (e.C)
                    {
                        if (sb.Length>0) sb.Append(WQ.C(7830));
                        sb.Append(k);
                        sb.Append(WQ.C(9211));
                        sb.Append(count);
                    }
                    count+=1;
                }
                k+=1;
            }
            string s=sb.ToString();
            // The MD5 of the pair list is appended after the marker, in the same way as for the
            // arrays.
            string m=Global.Helper.GetMd5Sum(s);
            sb.Append(WQ.C(30746));
            sb.Append(m);
            return sb.ToString();
        }
        /// <summary>Save a list of discounted shop offers</summary>
        /// <param name="ls">The list of shop offers to save</param>
        protected string Save(System.Collections.Generic.List<OB> ls)
        {
            // Each offer becomes five fields in a fixed order: discount, expiry as
            // DateTime.ToBinary, item number, currency number, and 1 or 0 for shown. Offers are
            // joined by the list delimiter.
            System.Text.StringBuilder sb=new System.Text.StringBuilder();
            foreach (var d in ls)
            {
                if (sb.Length>0) sb.Append(WQ.C(7830));
                sb.Append(d.PercentDiscount);
                sb.Append(WQ.C(9211));
                // ToBinary keeps the DateTime Kind along with the ticks, so FromBinary can restore
                // both.
                sb.Append(d.TimeValidUntil.ToBinary().ToString());
                sb.Append(WQ.C(9211));
                sb.Append((int)d.MarketplaceItem);
                sb.Append(WQ.C(9211));
                sb.Append((int)d.Currency);
                sb.Append(WQ.C(9211));
                sb.Append(d.IsShown ? 1 : 0);
            }
            string s=sb.ToString();
            string m=Global.Helper.GetMd5Sum(s);
            sb.Append(WQ.C(30746));
            sb.Append(m);
            return sb.ToString();
        }

        /// <summary>Load a list of battle maps</summary>
        /// <param name="lb">The list of battle maps to load. The count must already have been set accordingly for loading.</param>
        /// <param name="source">The string to load from</param>
        protected void Save(System.Collections.Generic.List<PJ> lb, string source)
        {
            string s;
            if (Global.Helper.FailedChecksumCheck(source, out s))
                return;
            // l and m bound the accepted indices: the map position must be below the list count
            // and the entry position below MissionsPerBattle.
            int l=lb.Count;
            int m=BSP.MissionsPerBattle;
            char[] delimiters={(char)XQ.C(61494)};
            string[] ss=s.Split(delimiters);
            foreach (string s2 in ss)
            {
                try
                {
                    // The same one-element array is reused for the inner split. ss was produced
                    // before this change, so the pieces being iterated are not affected.
                    delimiters[0]=(char)XQ.C(61510);
                    string[] as2=s2.Split(delimiters);
                    // Pieces without exactly one pair delimiter are skipped.
                    if (as2.Length!=2)
                        continue;
                    int k=int.Parse(as2[0]);
                    int v=int.Parse(as2[1]);
                    // Out-of-range pairs, such as a map index equal to the list count, are ignored
                    // instead of growing the list. Only true is ever written, so flags that are
                    // already set stay set.
                    if (k>=0 && k<l && v>=0 && v<m)
                        lb[k].BattleMap[v].C=true;
                }
                catch (System.Exception)
                {}
            }
        }
        /// <summary>Load a list of discounted shop offers</summary>
        /// <param name="ls">The list of shop offers to load. The persisted offers that are still valid are added to this existing list.</param>
        /// <param name="source">The string to load from</param>
        protected void Save(System.Collections.Generic.List<OB> ls, string source)
        {
            string s;
            if (Global.Helper.FailedChecksumCheck(source, out s))
                return;
            // Offers are first split by the list delimiter; the array is then reused for the field
            // split inside the loop.
            char[] delimiters={(char)XQ.C(61550)};
            string[] ss=s.Split(delimiters);
            foreach (string s2 in ss)
            {
                try
                {
                    delimiters[0]=(char)XQ.C(61566);
                    string[] as2=s2.Split(delimiters);
                    // Exactly five fields are required, in the writer's order; any other count
                    // skips the piece.
                    if (as2.Length!=5) continue;
                    int per=int.Parse(as2[0]);
                    long val=long.Parse(as2[1]);
                    System.DateTime ti=System.DateTime.FromBinary(val);
                    // The item number is cast directly with no check that it names a member, while
                    // the currency below is matched against the defined values and falls back to
                    // Gold.
                    EMarketplaceItem mi=(EMarketplaceItem)int.Parse(as2[2]);
                    int ci=int.Parse(as2[3]);
                    EShopOfferCurrency cu=EShopOfferCurrency.Gold;
                    foreach (EShopOfferCurrency c in Enum.GetValues(typeof(EShopOfferCurrency)))
                    {
                        if ((int)c==ci)
                        {
                            cu=c;
                            break;
                        }
                    }
                    // Only offers whose expiry lies after the current local time are kept. Valid
                    // offers are appended to whatever ls already holds, not merged with it; any
                    // parse failure skips just that offer.
                    if (ti>System.DateTime.Now)
                        ls.Add(new OB(per, ti, mi, cu) { IsShown = int.Parse(as2[4])!=0 });
                }
                catch (System.Exception)
                {}
            }
        }
    }
}
