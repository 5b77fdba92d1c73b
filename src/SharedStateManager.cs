/*
 * Converts the game's SharedState to and from one string, which is kept in Unity PlayerPrefs or
 * exchanged with a server. ProcessAllVariables drives both directions. On save, each
 * Process*Variable call appends a tag and its encoded value, joined by m_strMarker, to m_strSave,
 * and a checksum is added at the end. On load, the checksummed m_strSave is split into
 * m_dictSaveData, and the same calls read their tag back or fall back to a default. The public
 * entry points differ only in where m_strSave comes from or goes, and whether bTakeAllVariables is
 * set. Arrays, missions and shop offers are first turned into comma lists that carry their own
 * checksum after '='.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;


public partial class SharedStateManager
{
    /// <summary>
    /// Receives the diagnostic lines written at the end of each ProcessAllVariables pass.
    /// </summary>
    private static readonly ILogger Logger = Loggers.Null;

    /// <summary>
    /// Separates a tag from its value and each pair from the next, so a save reads
    /// tag]![value]![tag]![value. ProcessAllVariables splits on it, so no tag may contain it.
    /// </summary>
    protected static string m_strMarker = "]![";

    /// <summary>
    /// Owner of the SharedState that every pass reads from or writes into; set once by the
    /// constructor.
    /// </summary>
    protected Game m_game;

    /// <summary>
    /// Assigned from SharedState.Texts near the start of each ProcessAllVariables pass. The
    /// missions and item-manager handlers build new objects from it, so they must run after that
    /// assignment.
    /// </summary>
    protected Texts m_texts;

    /// <summary>
    /// Serves two roles: before a load it holds the raw checksummed input, and during a save it
    /// accumulates the output. Save callers reset it to empty first so that the first pair gets no
    /// leading marker.
    /// </summary>
    protected string m_strSave;

    /// <summary>
    /// Maps each tag to its still-encoded value. ProcessAllVariables fills it on load and every
    /// load branch reads it. Entries are overwritten per tag rather than cleared between loads
    /// (except on a device-checksum mismatch), so tags from an earlier load stay in it.
    /// </summary>
    protected Dictionary<string, string> m_dictSaveData = new Dictionary<string, string>();

    public SharedStateManager(Game game)
    {
        m_game = game;
    }

    /// <summary>
    /// Shows the pattern the scalar handlers share. On load, a missing tag or any decode or parse
    /// exception yields the default. On save, the decimal text is encoded with
    /// Global.Helper.ConvertStringToHex and appended. Example: saving 12 as WonOrderMaps after
    /// earlier pairs appends ]![WonOrderMaps]![ followed by the encoded "12".
    /// </summary>
    protected void ProcessIntVariable(ref int rnInt, string strTag, int nDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        // Decoding comes before parsing, so corrupt encoding and non-numeric text
                        // both land in the catch and give the default.
                        rnInt = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                    else
                    {
                        rnInt = nDefaultValue;
                    }
                }
                catch (Exception)
                {
                    rnInt = nDefaultValue;
                }
                break;
            case EOperation.Save:
                // Prepends the separator only when something was already written, so pairs are
                // joined with no leading or trailing marker.
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rnInt.ToString());
                break;
        }
    }

    protected void ProcessMaskedIntVariable(ref MaskedInt rnMaskedInt, string strTag, int nDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rnMaskedInt.Set(int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag])));
                    }
                    else
                    {
                        rnMaskedInt.Set(nDefaultValue);
                    }
                }
                catch (Exception)
                {
                    rnMaskedInt.Set(nDefaultValue);
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rnMaskedInt.Get().ToString());
                break;
        }
    }

    /// <summary>
    /// SafeInt is taken by value and changed through its own methods rather than reassigned. Load
    /// writes through SetUnsafeValue, and save stores the number GetSaferInt returns.
    /// </summary>
    protected void ProcessSafeIntVariable(SafeInt nSafeInt, string strTag, int nDefaultValue, EOperation eOperation, string strNegInfinity, string strPosInfinity)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        nSafeInt.SetUnsafeValue(int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag])));
                    }
                    else
                    {
                        nSafeInt.SetUnsafeValue(nDefaultValue);
                    }
                }
                catch (Exception)
                {
                    nSafeInt.SetUnsafeValue(nDefaultValue);
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(nSafeInt.GetSaferInt().ToString());
                break;
        }
    }

    /// <summary>
    /// Works the same as the int handler but parses with Convert.ToInt64, so values beyond the int
    /// range round-trip.
    /// </summary>
    protected void ProcessLongVariable(ref long rnLong, string strTag, long lDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rnLong = Convert.ToInt64(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                    else
                    {
                        rnLong = lDefaultValue;
                    }
                }
                catch (Exception)
                {
                    rnLong = lDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rnLong.ToString());
                break;
        }
    }

    /// <summary>
    /// Stores the decoded string as-is, with no number parsing; a missing tag or a decode failure
    /// gives the default.
    /// </summary>
    protected void ProcessStringVariable(ref string rstrString, string strTag, string strDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rstrString = Global.Helper.ConvertHexToString(m_dictSaveData[strTag]);
                    }
                    else
                    {
                        rstrString = strDefaultValue;
                    }
                }
                catch (Exception)
                {
                    rstrString = strDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rstrString);
                break;
        }
    }

    /// <summary>
    /// Each side's progress values go under their own tag, strTag plus the enum name, e.g.
    /// "Achievements" and ESide.Order give AchievementsOrder.
    /// </summary>
    protected void SaveAchievementsForOneSide(AchievementsCollection achievements, string strTag, ESide eSide) {
		int[] the_achievements = achievements.GetProgressValues(eSide);
		ProcessIntArrayVariable(ref the_achievements, strTag + eSide.ToString(), EOperation.Save);
	}
	
	protected void LoadAchievementsForOneSide(AchievementsCollection achievements, string strTag, ESide eSide) {
		// Fetches the current progress array only to give ProcessIntArrayVariable its length. The
		// loader swaps in a zeroed array of that length and fills it, and the result is written
		// back.
		int[] the_achievements = achievements.GetProgressValues(eSide);
		ProcessIntArrayVariable(ref the_achievements, strTag + eSide.ToString(), EOperation.Load);
        achievements.SetProgressValues(eSide, the_achievements);
	}
	
	protected void ProcessAchievementsCollectionVariable(ref AchievementsCollection achievements, Texts texts, string strTag, EOperation eOperation)
    {
        switch(eOperation)
        {
			case EOperation.Load:
				// Load always starts from a fresh default collection, so sides missing from the
				// data keep default progress. One try covers both sides, so an exception while
				// loading Order skips Chaos.
				achievements = AchievementFactory.GetDefaultAchievementsCollection(texts);
				try
				{
                    LoadAchievementsForOneSide(achievements, strTag, ESide.Order);
                    LoadAchievementsForOneSide(achievements, strTag, ESide.Chaos);
				}
				catch(Exception)
				{
				}
				break;
			case EOperation.Save:
				SaveAchievementsForOneSide(achievements, strTag, ESide.Order);
                SaveAchievementsForOneSide(achievements, strTag, ESide.Chaos);
				break;			
		}
	}

    /// <summary>
    /// Stored as "1" or "0". On load any nonzero integer is true, e.g. "2" gives true, and
    /// non-numeric text falls back to the default.
    /// </summary>
    protected void ProcessBoolVariable(ref bool rbBool, string strTag, bool bDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rbBool = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag])) != 0 ? true : false;
                    }
                    else
                    {
                        rbBool = bDefaultValue;
                    }
                }
                catch (Exception)
                {
                    rbBool = bDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rbBool ? "1" : "0");
                break;
        }
    }

    /// <summary>
    /// Generic form of the enum handlers. Save stores the number from
    /// Global.Helper.GetEnumIntegralValue. Load uses Enum.ToObject, which accepts integers that
    /// match no named member, unlike the per-enum handlers below that scan the defined values.
    /// </summary>
    private void ProcessEnumVariable<TEnum>(ref TEnum reValue, string strTag, TEnum eDefaultValue, EOperation eOperation) where TEnum : struct, IComparable, IFormattable, IConvertible
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    int nValue;
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        nValue = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                        reValue = (TEnum)System.Enum.ToObject(typeof(TEnum), nValue);
                    }
                    else
                    {
                        reValue = eDefaultValue;
                    }
                }
                catch (Exception)
                {
                    reValue = eDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                string strValue = Global.Helper.GetEnumIntegralValue(reValue).ToString();
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(strValue);
                break;
        }
    }

    /// <summary>
    /// Load assigns the default first, then scans the defined EDifficulty values for one whose
    /// integer equals the stored number. A number that matches none, e.g. 99, leaves the default. A
    /// missing tag compares the default's own integer, which also yields the default.
    /// </summary>
    protected void ProcessDifficultyVariable(ref EDifficulty reDifficulty, string strTag, EDifficulty eDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                reDifficulty = eDefaultValue;
                try
                {
                    int nValue = (int)eDefaultValue;
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        nValue = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                    foreach (EDifficulty eDifficulty in Enum.GetValues(typeof(EDifficulty)))
                    {
                        if ((int)eDifficulty == nValue)
                        {
                            reDifficulty = eDifficulty;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    reDifficulty = eDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(((int)reDifficulty).ToString());
                break;
        }
    }

    /// <summary>
    /// Uses the same scan-and-match load as ProcessDifficultyVariable, applied to EBattleStartType.
    /// </summary>
    protected void ProcessBattleStartVariable(ref EBattleStartType reBattleStart, string strTag, EBattleStartType eDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                reBattleStart = eDefaultValue;
                try
                {
                    int nValue = (int)eDefaultValue;
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        nValue = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                    foreach (EBattleStartType eBattleStart in Enum.GetValues(typeof(EBattleStartType)))
                    {
                        if ((int)eBattleStart == nValue)
                        {
                            reBattleStart = eBattleStart;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    reBattleStart = eDefaultValue;
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(((int)reBattleStart).ToString());
                break;
        }
    }

    /// <summary>
    /// Works like the difficulty handler. The empty catch still leaves a valid value, because the
    /// default is assigned before the try.
    /// </summary>
    protected void ProcessSideVariable(ref ESide reSide, string strTag, ESide eDefaultValue, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                reSide = eDefaultValue;
                try
                {
                    int nValue = (int)eDefaultValue;
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        nValue = int.Parse(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                    foreach (ESide eSide in Enum.GetValues(typeof(ESide)))
                    {
                        if ((int)eSide == nValue)
                        {
                            reSide = eSide;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(((int)reSide).ToString());
                break;
        }
    }

    /// <summary>
    /// On load the list is always rebuilt with one new MapMissions per campaign map, then completed
    /// flags are applied from the stored text. If the tag is absent or its checksum fails, every
    /// mission stays as the factory made it.
    /// </summary>
    protected void ProcessMissionsVariable(ref List<MapMissions> rMapMissionsList, string strTag, ESide eSide, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                // Sizes the list from the campaign constants rather than from the saved data, so
                // stored map indices beyond this count are ignored by UpdateMissionsFromString.
                int nTotalMaps = Global.Consts.Campaign.BattleMap.Count;
                rMapMissionsList = new List<MapMissions>(nTotalMaps);
                for (int nMapID = 0; nMapID < nTotalMaps; ++nMapID)
                {
                    rMapMissionsList.Add(MapMissionsFactory.CreateMapMissions(m_texts, eSide, nMapID));
                }
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        UpdateMissionsFromString(rMapMissionsList, Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(GetMissionsString(rMapMissionsList));
                break;
        }
    }

    /// <summary>
    /// Load appends decoded offers to the existing rShopOffers.List without clearing it, then calls
    /// Cleanup; save calls Cleanup before writing. With no stored tag, the list is left as it was.
    /// </summary>
    protected void ProcessShopOffersVariable(ref ShopOffers rShopOffers, string strTag, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        LoadShopOffersFromString(rShopOffers.List, Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                        rShopOffers.Cleanup();
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                rShopOffers.Cleanup();
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(GetShopOffersString(rShopOffers.List));
                break;
        }
    }

    protected void ProcessItemDataManagerVariable(ref ItemDataManager rItemDataManager, string strTag, EOperation eOperation)
    {
        // Load always replaces the manager with a new one built from m_texts before applying data.
        // Save creates one only when the field is null, so a null field still writes what a new
        // manager returns.
        if (rItemDataManager == null || eOperation == EOperation.Load)
        {
            rItemDataManager = new ItemDataManager(m_texts);
        }
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        rItemDataManager.SetItemsData(Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(rItemDataManager.GetDataString());
                break;
        }
    }

    protected void ProcessBoolArrayVariable(ref bool[] rBoolArray, string strTag, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    // The caller's array fixes the length: it is replaced by an all-false array of
                    // the same size before the stored indices are set. A null array throws here,
                    // is caught, and stays null.
                    rBoolArray = new bool[rBoolArray.Length];
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        UpdateBoolArrayFromString(rBoolArray, Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(GetBoolArrayString(rBoolArray));
                break;
        }
    }

    protected void ProcessIntArrayVariable(ref int[] rIntArray, string strTag, EOperation eOperation)
    {
        switch (eOperation)
        {
            case EOperation.Load:
                try
                {
                    // Like the bool array, the caller's length is kept and every slot starts at 0,
                    // so slots absent from the data end up 0 rather than keeping old values.
                    rIntArray = new int[rIntArray.Length];
                    if (m_dictSaveData.ContainsKey(strTag))
                    {
                        UpdateIntArrayFromString(rIntArray, Global.Helper.ConvertHexToString(m_dictSaveData[strTag]));
                    }
                }
                catch (Exception)
                {
                }
                break;
            case EOperation.Save:
                m_strSave += (m_strSave == string.Empty) ? string.Empty : m_strMarker;
                m_strSave += strTag + m_strMarker + Global.Helper.ConvertStringToHex(GetIntArrayString(rIntArray));
                break;
        }
    }

    /// <summary>
    /// Runs the device ID from Game.Wrappers, prefixed with "UniqueDeviceID:", through
    /// Global.Helper.GetMd5Sum. The same device always gives the same string, which local loads
    /// compare with the stored one.
    /// </summary>
    protected string GetDeviceCheckSum()
    {
        string strDeviceCheckSumSource = Game.Wrappers.GetUniqueDeviceID();
        string strResult = Global.Helper.GetMd5Sum("UniqueDeviceID:" + strDeviceCheckSumSource);
        return strResult;
    }

    /// <summary>
    /// bTakeAllVariables is true for the PlayerPrefs copy and false for data sent to or received
    /// from a server. It decides whether unsent server messages are included and how the device
    /// checksum is treated. Save needs m_strSave empty on entry; load needs it to hold checksummed
    /// text.
    /// </summary>
    protected void ProcessAllVariables(EOperation eOperation, bool bTakeAllVariables)
    {
        string strFilteredData;
        // Parsing happens only on load and only when the checksum check passes. Otherwise the
        // dictionary keeps its earlier contents, and the handlers below fall back to defaults for
        // absent tags.
        if (eOperation == EOperation.Load && !Global.Helper.FailedChecksumCheck(m_strSave, out strFilteredData))
        {
            string[] arrSplit = strFilteredData.Split(new string[] { m_strMarker }, StringSplitOptions.None);
            // Tags and values alternate, so an odd part count means malformed text and every pair
            // is dropped. Example: tagA]![v1]![tagB]![v2 splits into four parts and gives two
            // entries, while three parts give none.
            if (arrSplit.Length % 2 != 0)
            {
                arrSplit = new string[0];
            }
            for (int nIndex = 0; nIndex < arrSplit.Length; nIndex += 2)
            {
                string strTag = arrSplit[nIndex];
                string strValue = arrSplit[nIndex + 1];
                // Uses indexer assignment, so a repeated tag keeps its last value instead of
                // throwing.
                m_dictSaveData[strTag] = strValue;
            }

            if (bTakeAllVariables)
            {
                // On a local load, a stored device checksum that differs from this device's causes
                // everything parsed to be discarded, so all variables take their defaults.
                if (m_dictSaveData.ContainsKey("DeviceCheckSum"))
                {
                    string strDeviceCheckSum = Global.Helper.ConvertHexToString(m_dictSaveData["DeviceCheckSum"]);
                    if (!strDeviceCheckSum.Equals(GetDeviceCheckSum()))
                    {
                        m_dictSaveData.Clear();
                    }
                }
                else if (m_dictSaveData.ContainsKey("OrderLastRefreshTimeForAllCountries") && m_dictSaveData.ContainsKey("ChaosLastRefreshTimeForAllCountries"))
                {
                    DateTime firstVersionWithDeviceCheckSum = new DateTime(2016, 4, 30);
                    // Data with no device checksum but with both refresh-time tags is likewise
                    // discarded once the current local time is past this fixed cutoff.
                    if (DateTime.Now > firstVersionWithDeviceCheckSum)
                    {
                        m_dictSaveData.Clear();
                    }
                }
            }
            else
            {
                // Server data arrives with the sender's checksum. Replacing it with this device's
                // value means the DeviceCheckSum handler below loads the local checksum.
                m_dictSaveData["DeviceCheckSum"] = Global.Helper.ConvertStringToHex(GetDeviceCheckSum());
            }
        }

        // Apply values to game state
        SharedState ss = m_game.SharedState;

        // Texts are built on first use, because the missions, item-manager and achievements
        // handlers all need them.
        if (ss.Texts == null)
        {
            ss.Texts = Game.SlowlyBuildAllTexts();
        }

        m_texts = ss.Texts;
        // Call order sets the pair order in a saved string, but loading looks tags up by name, so
        // reordering calls does not break old data. Handlers that pass the current field as
        // default leave that field unchanged when its tag is missing.
        ProcessIntVariable(ref ss.WonOrderMaps, "WonOrderMaps", ss.WonOrderMaps, eOperation);
        ProcessIntVariable(ref ss.WonChaosMaps, "WonChaosMaps", ss.WonChaosMaps, eOperation);
        ProcessBoolVariable(ref ss.CompletedLastOrderBattle, "CompletedLastOrderBattle", ss.CompletedLastOrderBattle, eOperation);
        ProcessBoolVariable(ref ss.CompletedLastChaosBattle, "CompletedLastChaosBattle", ss.CompletedLastChaosBattle, eOperation);
        ProcessDifficultyVariable(ref ss.LastDifficulty, "LastDifficulty", ss.LastDifficulty, eOperation);
        // Gold, stars and diamonds pass their current value as default, so a missing tag keeps
        // what is already in memory.
        ProcessSafeIntVariable(ss.PlayerGold, "PlayerGold", ss.PlayerGold.GetSaferInt(), eOperation, "-1", Global.Consts.SafeInts.Gold.PosInfinity);
        ProcessSafeIntVariable(ss.PlayerStars, "PlayerStars", ss.PlayerStars.GetSaferInt(), eOperation, "-1", Global.Consts.SafeInts.Stars.PosInfinity);
        ProcessSafeIntVariable(ss.PlayerDiamonds, "PlayerDiamonds", ss.PlayerDiamonds.GetSaferInt(), eOperation, "-1", Global.Consts.SafeInts.Diamonds.PosInfinity);
        ProcessMissionsVariable(ref ss.OrderMissionLists, "OrderMissionLists", ESide.Order, eOperation);
        ProcessMissionsVariable(ref ss.ChaosMissionLists, "ChaosMissionLists", ESide.Chaos, eOperation);
        ProcessBoolVariable(ref ss.CompletedTutorial, "CompletedTutorial", ss.CompletedTutorial, eOperation);
        ProcessBattleStartVariable(ref ss.BattleStartType, "BattleStartType", ss.BattleStartType, eOperation);
        ProcessSafeIntVariable(ss.GoldSpentOnPowerups, "GoldSpentOnPowerups", ss.GoldSpentOnPowerups.GetSaferInt(), eOperation, "-1", Global.Consts.SafeInts.Gold.PosInfinityPowerups);
        ProcessSideVariable(ref ss.Side, "Side", ss.Side, eOperation);
        ProcessItemDataManagerVariable(ref ss.ItemManager, "ItemManager", eOperation);
        ProcessBoolVariable(ref ss.FacebookLoginRewarded, "FacebookLoginRewarded", ss.FacebookLoginRewarded, eOperation);
        ProcessBoolVariable(ref ss.TwitterLoginRewarded, "TwitterLoginRewarded", ss.TwitterLoginRewarded, eOperation);
        ProcessBoolVariable(ref ss.LastFacebookBoxChecked, "LastFacebookBoxChecked", ss.LastFacebookBoxChecked, eOperation);
        ProcessBoolVariable(ref ss.LastTwitterBoxChecked, "LastTwitterBoxChecked", ss.LastTwitterBoxChecked, eOperation);
        ProcessBoolArrayVariable(ref ss.OrderFacebookRewardedMapsArray, "OrderFacebookRewardedMapsArray", eOperation);
        ProcessBoolArrayVariable(ref ss.ChaosFacebookRewardedMapsArray, "ChaosFacebookRewardedMapsArray", eOperation);
        ProcessBoolArrayVariable(ref ss.OrderTwitterRewardedMapsArray, "OrderTwitterRewardedMapsArray", eOperation);
        ProcessBoolArrayVariable(ref ss.ChaosTwitterRewardedMapsArray, "ChaosTwitterRewardedMapsArray", eOperation);
        ProcessLongVariable(ref ss.LastVersionCheckTime, "LastVersionCheckTime", 0, eOperation);
        ProcessLongVariable(ref ss.BinaryDailyRewardStartLocalTime, "DailyRewardStartLocalTime", 0, eOperation);
        ProcessLongVariable(ref ss.BinaryDailyRewardStartServerTime, "DailyRewardStartServerTime", 0, eOperation);
        ProcessBoolVariable(ref ss.PlayedSeriouslySinceLastBonus, "PlayedSeriouslySinceLastBonus", false, eOperation);
        ProcessIntVariable(ref ss.DailyRewardDaysCompleted, "DailyRewardDayNum", 0, eOperation);
        ProcessStringVariable(ref ss.OneTimeOfferLastPrice, "OneTimeOfferLastPrice", string.Empty, eOperation);
        ProcessLongVariable(ref ss.RawOneTimeOfferStartLocalTime, "OneTimeOfferStartLocalTime", 0, eOperation);
        ProcessEnumVariable(ref ss.OneTimeOfferStartSide, "OneTimeOfferStartSide", ESide.Unknown, eOperation);
        ProcessBoolVariable(ref ss.OneTimeOfferEnded, "OneTimeOfferEnded", false, eOperation);
        ProcessBoolVariable(ref ss.DontAskToRateAgain, "DontAskToRateAgain", false, eOperation);
        ProcessLongVariable(ref ss.LastAskedToRateTime, "LastAskedToRateTime", 0, eOperation);
        ProcessStringVariable(ref ss.SpecialOfferAppUrl, "SpecialOfferAppUrl", string.Empty, eOperation);
        ProcessIntVariable(ref ss.SpecialOfferShowCount, "SpecialOfferShowCount", 0, eOperation);
        ProcessIntVariable(ref ss.NextSendMessageID, "NextSendMessageID", 1, eOperation);
        ProcessIntVariable(ref ss.ServerReceivedMessagesCount, "ServerReceivedMessagesCount", 0, eOperation);
        // Unsent server messages exist only in the local save; they are neither included in data
        // for sending nor taken from server data.
        if (bTakeAllVariables)
        {
            ProcessStringVariable(ref ss.UnsentServerMessages, "UnsentServerMessages", string.Empty, eOperation);
            if (eOperation == EOperation.Load)
            {
                // The list is emptied first, so a load replaces any queued messages rather than
                // appending to them.
                ss.UnsentServerMessagesList.Clear();
                // Rebuilds the list from the joined string and drops empty pieces, so an empty
                // string gives an empty list and adjacent separators add no blank message.
                string[] arrMessagesSeparator = ss.UnsentServerMessages.Split(new string[] { Global.Consts.MainServerCommunications.MessagesSeparator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strMessage in arrMessagesSeparator)
                {
                    ss.UnsentServerMessagesList.AddLast(strMessage);
                }
            }
        }
        ProcessStringVariable(ref ss.FacebookID, "FacebookID", string.Empty, eOperation);
        ProcessStringVariable(ref ss.FacebookEmail, "FacebookEmail", string.Empty, eOperation);
        ProcessStringVariable(ref ss.PlayerID, "PlayerID", string.Empty, eOperation);
        ProcessStringVariable(ref ss.PlayerName, "PlayerName", string.Empty, eOperation);
        ProcessBoolVariable(ref ss.NotificationsEnabled, "NotificationsEnabled", true, eOperation);
        ProcessFixedPointVariable(ref ss.MasterMusicVolume, "MasterMusicVolume", Global.Consts.Audio.Volume.DefaultMasterMusic, eOperation);
        ProcessFixedPointVariable(ref ss.MasterSoundVolume, "MasterSoundVolume", Global.Consts.Audio.Volume.DefaultMasterSound, eOperation);
        ProcessIntArrayVariable(ref ss.TotalMarketplaceItemUses, "TotalMarketplaceItemUses", eOperation);
        ProcessLongVariable(ref ss.LastSpecialOfferTime, "LastSpecialOfferTime", 0, eOperation);
        ProcessStringVariable(ref ss.PendingPurchaseNotifications, "PendingPurchaseNotifications", string.Empty, eOperation);
        ProcessStringVariable(ref ss.ReceivedGifts, "ReceivedGifts", string.Empty, eOperation);
        ProcessStringVariable(ref ss.LastPrices, "LastPrices", string.Empty, eOperation);
        ProcessLongVariable(ref ss.TrippleOfferValidUntil, "TrippleOfferValidUntil", 0, eOperation);
        ProcessBoolVariable(ref ss.ShowShareWithFriends, "ShowShareWithFriends", true, eOperation);
        ProcessBoolVariable(ref ss.ShowSelectDifficulty, "ShowSelectDifficulty", true, eOperation);
        ProcessBoolVariable(ref ss.ShowClickOnShopFirstTime, "ShowClickOnShopFirstTime", true, eOperation);
        ProcessBoolVariable(ref ss.ShowClickOnShopOffer, "ShowClickOnShopOffer", false, eOperation);
        ProcessShopOffersVariable(ref ss.ShopOffers, "ShopOffers", eOperation);
        ProcessStringVariable(ref ss.PrivatePassword, "PrivatePassword", string.Empty, eOperation);
        ProcessIntVariable(ref ss.TotalAutomatchVictories, "TotalAutomatchVictories", 0, eOperation);
        ProcessIntVariable(ref ss.TotalAutomatchDefeats, "TotalAutomatchDefeats", 0, eOperation);
        ProcessIntVariable(ref ss.TotalPrivateVictories, "TotalPrivateVictories", 0, eOperation);
        ProcessIntVariable(ref ss.TotalPrivateDefeats, "TotalPrivateDefeats", 0, eOperation);
        ProcessBoolVariable(ref ss.PurchasedAnything, "PurchasedAnything", ss.PurchasedAnything, eOperation);
        ProcessStringVariable(ref ss.PendingPurchaseItem, "PendingPurchaseItem", ss.PendingPurchaseItem, eOperation);
        // Passes ss.Texts because, on load, the default achievements collection is built from it.
        ProcessAchievementsCollectionVariable(ref ss.Achievements, ss.Texts, "Achievements", eOperation);
        ProcessBoolVariable(ref ss.RewardForPreviousAchievements, "RewardForPreviousAchievements", true, eOperation);
        ProcessFixedPointVariable(ref ss.AverageFramesPerSecond, "AverageFramesPerSecond", (FixedPoint)0, eOperation);
        ProcessFixedPointVariable(ref ss.AverageFPSWeight, "AverageFPSWeight", (FixedPoint)0, eOperation);
        ProcessFixedPointVariable(ref ss.LastKnownDeviceLocationLatitude, "LastKnownDeviceLocationLatitude", (FixedPoint)0, eOperation);
        ProcessFixedPointVariable(ref ss.LastKnownDeviceLocationLongitude, "LastKnownDeviceLocationLongitude", (FixedPoint)0, eOperation);
        ProcessStringVariable(ref ss.LastKnownDeviceLocationCountry, "LastKnownDeviceLocationCountry", string.Empty, eOperation);
        ProcessStringVariable(ref ss.LastKnownDeviceLocationCity, "LastKnownDeviceLocationCity", string.Empty, eOperation);
        ProcessStringVariable(ref ss.OrderLastKnownCountriesWithScores, "OrderLastKnownCountriesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.OrderLastKnownCountryCitiesWithScores, "OrderLastKnownCountryCitiesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.OrderPlayerContributionCountriesWithScores, "OrderPlayerContributionCountriesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.OrderPlayerContributionCountryCitiesWithScores, "OrderPlayerContributionCountryCitiesWithScores", string.Empty, eOperation);
        ProcessLongVariable(ref ss.OrderLastRefreshTimeForAllCountries, "OrderLastRefreshTimeForAllCountries", 0, eOperation);
        ProcessStringVariable(ref ss.OrderLastRefreshTimesByCountries, "OrderLastRefreshTimesByCountries", string.Empty, eOperation);
        ProcessStringVariable(ref ss.ChaosLastKnownCountriesWithScores, "ChaosLastKnownCountriesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.ChaosLastKnownCountryCitiesWithScores, "ChaosLastKnownCountryCitiesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.ChaosPlayerContributionCountriesWithScores, "ChaosPlayerContributionCountriesWithScores", string.Empty, eOperation);
        ProcessStringVariable(ref ss.ChaosPlayerContributionCountryCitiesWithScores, "ChaosPlayerContributionCountryCitiesWithScores", string.Empty, eOperation);
        ProcessLongVariable(ref ss.ChaosLastRefreshTimeForAllCountries, "ChaosLastRefreshTimeForAllCountries", 0, eOperation);
        ProcessStringVariable(ref ss.ChaosLastRefreshTimesByCountries, "ChaosLastRefreshTimesByCountries", string.Empty, eOperation);
        // Written in every save, including the string sent to a server. On load its default is
        // this device's checksum, so a missing tag yields the local value.
        ProcessStringVariable(ref ss.DeviceCheckSum, "DeviceCheckSum", GetDeviceCheckSum(), eOperation);
        ProcessStringVariable(ref ss.DefaultPlayerFlag, "DefaultPlayerFlag", "default", eOperation);

        // Traces the location and score fields after each pass.
        Logger.Log("eOperation: " + eOperation);
        Logger.Log("LastKnownDeviceLocationLatitude: " + ss.LastKnownDeviceLocationLatitude);
        Logger.Log("LastKnownDeviceLocationLongitude: " + ss.LastKnownDeviceLocationLongitude);
        Logger.Log("LastKnownDeviceLocationCountry: " + ss.LastKnownDeviceLocationCountry);
        Logger.Log("LastKnownDeviceLocationCity: " + ss.LastKnownDeviceLocationCity);
        Logger.Log("LastKnownCountriesWithScores: " + ss.CurrentSideLastKnownCountriesWithScores);
        Logger.Log("LastKnownCountryCitiesWithScores: " + ss.CurrentSideLastKnownCountryCitiesWithScores);
        Logger.Log("PlayerContributionCountriesWithScores: " + ss.CurrentSidePlayerContributionCountriesWithScores);
        Logger.Log("PlayerContributionCountryCitiesWithScores: " + ss.CurrentSidePlayerContributionCountryCitiesWithScores);
        Logger.Log("LastRefreshTimeForAllCountries: " + ss.CurrentSideLastRefreshTimeForAllCountries);
        Logger.Log("LastRefreshTimesByCountries: " + ss.CurrentSideLastRefreshTimesByCountries);

        // The checksum is added only after every pair has been appended; FailedChecksumCheck
        // checks it on the next load.
        if (eOperation == EOperation.Save)
        {
            m_strSave = Global.Helper.AddChecksumToString(m_strSave);
        }
    }
    
    /// <summary>
    /// Builds the string for a server without touching PlayerPrefs. Passing false leaves unsent
    /// server messages out.
    /// </summary>
    public string GetSharedStateDataForSending()
    {
        m_strSave = string.Empty;
        ProcessAllVariables(EOperation.Save, false);
        return m_strSave;
    }

    /// <summary>
    /// Stores the full checksummed string under the PlayerPrefs key "Save" and writes it out with
    /// PlayerPrefs.Save.
    /// </summary>
    public void SaveSharedState()
    {
        m_strSave = string.Empty;
        ProcessAllVariables(EOperation.Save, true);
        PlayerPrefs.SetString("Save", m_strSave);
        PlayerPrefs.Save();
    }

    public void LoadSharedState()
    {
        // PlayerPrefs.GetString returns an empty string when the key is absent, and that goes
        // through the same checksum check as any other input.
        m_strSave = PlayerPrefs.GetString("Save");
        ProcessAllVariables(EOperation.Load, true);
    }

    public void LoadSharedStateFromServer(string strSharedStateData)
    {
        // Passing false means this device's checksum replaces the sender's and unsent messages are
        // not read from the data.
        m_strSave = strSharedStateData;
        ProcessAllVariables(EOperation.Load, false);
        // Clears both the joined string and the list, so messages queued locally before the server
        // data arrived are dropped.
        m_game.SharedState.UnsentServerMessages = string.Empty;
        m_game.SharedState.UnsentServerMessagesList.Clear();
    }

    /// <summary>
    /// Encodes only the indices that are true, comma-separated, then '=' and a checksum of that
    /// list. Example: {false, true, true} gives 1,2= followed by the checksum of "1,2"; an
    /// all-false array gives only '=' and a checksum.
    /// </summary>
    protected string GetBoolArrayString(bool[] bArray)
    {
        StringBuilder sbResult = new StringBuilder();
        int nIndex = 0;
        foreach (bool bValue in bArray)
        {
            if (bValue)
            {
                if (sbResult.Length > 0)
                {
                    sbResult.Append(",");
                }
                sbResult.Append(nIndex);
            }
            ++nIndex;
        }

        string strResult = sbResult.ToString();
        string strChecksum = Global.Helper.GetMd5Sum(strResult);
        sbResult.Append("=");
        sbResult.Append(strChecksum);

        return sbResult.ToString();
    }

    /// <summary>
    /// A failed checksum leaves the array as the caller reset it. Each index is parsed on its own:
    /// non-numeric text or an index outside the array throws and is skipped, so one bad entry does
    /// not drop the rest.
    /// </summary>
    protected void UpdateBoolArrayFromString(bool[] bArray, string strBools)
    {
        string strFilteredData;
        if (Global.Helper.FailedChecksumCheck(strBools, out strFilteredData))
        {
            return;
        }

        string[] arrSplit = strFilteredData.Split(new char[] { ',' });
        foreach (string strValue in arrSplit)
        {
            try
            {
                bArray[int.Parse(strValue)] = true;
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Writes every value in order, comma-separated, then '=' and the checksum, so list position is
    /// the array index. Example: {3, 0, 7} gives 3,0,7= followed by the checksum.
    /// </summary>
    protected string GetIntArrayString(int[] nArray)
    {
        StringBuilder sbResult = new StringBuilder();
        int nIndex = 0;
        foreach (int nValue in nArray)
        {
            if (sbResult.Length > 0)
            {
                sbResult.Append(",");
            }
            sbResult.Append(nValue);
            ++nIndex;
        }

        string strResult = sbResult.ToString();
        string strChecksum = Global.Helper.GetMd5Sum(strResult);
        sbResult.Append("=");
        sbResult.Append(strChecksum);

        return sbResult.ToString();
    }

    /// <summary>
    /// Fills slots in order and stops once the array is full, so extra stored values are ignored
    /// and missing ones stay 0.
    /// </summary>
    protected void UpdateIntArrayFromString(int[] nArray, string strInts)
    {
        string strFilteredData;
        if (Global.Helper.FailedChecksumCheck(strInts, out strFilteredData))
        {
            return;
        }

        string[] arrSplit = strFilteredData.Split(new char[] { ',' });
        int nIndex = 0;
        foreach (string strValue in arrSplit)
        {
            if (nIndex >= nArray.Length)
            {
                break;
            }
            try
            {
                // The index is evaluated and incremented before int.Parse runs, so a bad entry
                // leaves its slot 0 without shifting later values: "5,x,7" into int[3] gives {5,
                // 0, 7}.
                nArray[nIndex++] = int.Parse(strValue);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Lists completed missions as map:mission pairs using list positions. Example: if mission 2 of
    /// map 0 and mission 1 of map 3 are done, the result is 0:2,3:1= followed by the checksum.
    /// </summary>
    protected string GetMissionsString(List<MapMissions> mapMissionsList)
    {
        StringBuilder sbResult = new StringBuilder();
        int nMapIndex = 0;
        foreach (MapMissions mapMission in mapMissionsList)
        {
            int nMissionIndex = 0;
            foreach (Mission mission in mapMission.AllMissionsList)
            {
                if (mission.Completed)
                {
                    if (sbResult.Length > 0)
                    {
                        sbResult.Append(",");
                    }
                    sbResult.Append(nMapIndex);
                    sbResult.Append(":");
                    sbResult.Append(nMissionIndex);
                }
                ++nMissionIndex;
            }
            ++nMapIndex;
        }

        string strResult = sbResult.ToString();
        string strChecksum = Global.Helper.GetMd5Sum(strResult);
        sbResult.Append("=");
        sbResult.Append(strChecksum);

        return sbResult.ToString();
    }

    /// <summary>
    /// Each offer becomes discount:binary time:item:currency:shown. The time comes from
    /// DateTime.ToBinary and shown is 1 or 0. Offers are comma-separated and the checksum follows
    /// '='.
    /// </summary>
    protected string GetShopOffersString(List<ShopOffer> shopOfferList)
    {
        StringBuilder sbResult = new StringBuilder();
        foreach (ShopOffer shopOffer in shopOfferList)
        {
            if (sbResult.Length > 0)
            {
                sbResult.Append(",");
            }
            sbResult.Append(shopOffer.PercentDiscount);
            sbResult.Append(":");
            sbResult.Append(shopOffer.TimeValidUntil.ToBinary().ToString());
            sbResult.Append(":");
            sbResult.Append((int)shopOffer.MarketplaceItem);
            sbResult.Append(":");
            sbResult.Append((int)shopOffer.Currency);
            sbResult.Append(":");
            sbResult.Append(!shopOffer.IsShown ? 0 : 1);
        }

        string strResult = sbResult.ToString();
        string strChecksum = Global.Helper.GetMd5Sum(strResult);
        sbResult.Append("=");
        sbResult.Append(strChecksum);

        return sbResult.ToString();
    }

    /// <summary>
    /// Only sets flags to true and never clears them, so the caller passes freshly created missions
    /// and the result is exactly the stored set.
    /// </summary>
    protected void UpdateMissionsFromString(List<MapMissions> mapMissionList, string strMissions)
    {
        string strFilteredData;
        if (Global.Helper.FailedChecksumCheck(strMissions, out strFilteredData))
        {
            return;
        }

        int nTotalMaps = mapMissionList.Count;
        int nTotalMissionsPerBattle = Global.Consts.Battle.Missions.MissionsPerBattle;
        string[] arrSplitMaps = strFilteredData.Split(new char[] { ',' });
        foreach (string strMissionCompleted in arrSplitMaps)
        {
            try
            {
                string[] arrSplitIDs = strMissionCompleted.Split(new char[] { ':' });
                // Skips entries that do not have exactly one ':', such as a lone "3" or "1:2:3".
                if (arrSplitIDs.Length != 2)
                {
                    continue;
                }

                int nMapID = int.Parse(arrSplitIDs[0]);
                int nMissionID = int.Parse(arrSplitIDs[1]);
                // Both indices are range-checked against the map count and MissionsPerBattle. If a
                // map holds fewer missions than that constant, the indexer throws and the catch
                // skips that entry.
                if (nMapID >= 0 && nMapID < nTotalMaps && nMissionID >= 0 && nMissionID < nTotalMissionsPerBattle)
                {
                    mapMissionList[nMapID].AllMissionsList[nMissionID].Completed = true;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    protected void LoadShopOffersFromString(List<ShopOffer> shopOfferList, string strOffers)
    {
        string strFilteredData;
        if (Global.Helper.FailedChecksumCheck(strOffers, out strFilteredData))
        {
            return;
        }

        // Each entry must have five ':'-separated fields; shorter or longer entries are skipped.
        string[] arrSplit = strFilteredData.Split(new char[] { ',' });
        foreach (string strShopOffer in arrSplit)
        {
            try
            {
                string[] arrSplitValues = strShopOffer.Split(new char[] { ':' });
                if (arrSplitValues.Length != 5)
                {
                    continue;
                }

                int nPercentDiscount = int.Parse(arrSplitValues[0]);
                long lTimeBinary = long.Parse(arrSplitValues[1]);
                // Restores the DateTime from its ToBinary form, which keeps the DateTimeKind saved
                // with it.
                DateTime timeValidUntil = DateTime.FromBinary(lTimeBinary);
                EMarketplaceItem eMarketplaceItem = (EMarketplaceItem)int.Parse(arrSplitValues[2]);
                int nValue = int.Parse(arrSplitValues[3]);
                EShopOfferCurrency eCurrency = EShopOfferCurrency.Gold;
                // A currency number that matches no defined EShopOfferCurrency leaves Gold. The
                // item number above is cast without such a check.
                foreach (EShopOfferCurrency eOfferCurrency in Enum.GetValues(typeof(EShopOfferCurrency)))
                {
                    if ((int)eOfferCurrency == nValue)
                    {
                        eCurrency = eOfferCurrency;
                        break;
                    }
                }

                // Offers whose validity time has already passed are not restored; the comparison
                // uses local DateTime.Now.
                if (timeValidUntil > DateTime.Now)
                {
                    ShopOffer shopOffer = new ShopOffer(nPercentDiscount, timeValidUntil, eMarketplaceItem, eCurrency);
                    shopOffer.IsShown = int.Parse(arrSplitValues[4]) != 0;
                    shopOfferList.Add(shopOffer);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Selects the direction for every Process* method. Each one handles both directions in one
    /// body, so save and load always use the same tags.
    /// </summary>
    protected enum EOperation
    {
        Save,
        Load
    }
}
