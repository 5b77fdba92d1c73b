/*
 * Defines what each spell and enchantment costs and needs, tracks a warrior's active spells and
 * applies their healing over time, and writes battle statistics to CSV files. SpellItemData builds
 * fixed cost, star and cooldown values for each marketplace item when it is constructed, and
 * stores only the last-use time as its saved data string. SpellsManager keeps a per-type count
 * that must stay in step with its spell list, adding to it on Add and taking from it whenever a
 * spell ends. Statistics picks an unused numbered file once at construction, then WriteHeader and
 * WriteStats rewrite that file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpellItemData : ItemData
{
    #region Constants

    protected int m_nTimeTillFree;

    protected Gold m_costGold;
    protected Stars m_starsRequired;

    #endregion

    /// <summary>
    /// Starts seven days before the object is created, so an item that has no saved data counts as
    /// last used a week ago.
    /// </summary>
    protected System.DateTime m_lastUseDateTime = System.DateTime.Now - new System.TimeSpan(7, 0, 0, 0);

    #region Contractor & distructor

    public SpellItemData(EMarketplaceItem eMarketItem) : base(eMarketItem)
    {
        SetupCommonData();
    }

    #endregion

    #region Properties

    public System.DateTime LastUseDateTime
    {
        get { return m_lastUseDateTime; }
        set { m_lastUseDateTime = value; }
    }

    #endregion

    public override string GetDataString() 
    {
        // Saves only the last-use time, as a tick count, and SetItemData reads it back. Cost,
        // stars and cooldown are not saved because SetupCommonData rebuilds them from the item
        // type.
        return m_lastUseDateTime.Ticks.ToString();
    }

    public override void SetItemData(string strData)
    {
        // Int64.Parse throws on an empty or non-numeric string, so the stored data must be a tick
        // count written by GetDataString.
        m_lastUseDateTime = new System.DateTime(System.Int64.Parse(strData));
    }

    #region Accessors

    public int TimeTillFree { get { return m_nTimeTillFree; } }
    public Gold CostGold { get { return m_costGold; } }
    public Stars StarsRequired { get { return m_starsRequired; } }

    #endregion

    #region Private Methods

    /// <summary>
    /// Any item type not listed here leaves TimeTillFree at 0 and CostGold and StarsRequired at
    /// their default values.
    /// </summary>
    protected void SetupCommonData()
    {
        switch (MarketItem)
        {
            case EMarketplaceItem.Spell_Sprint:
                m_starsRequired = new Stars(28, -25, "2", "4");
                m_costGold = new Gold(-4503, 5003, "499", "501");
                // The time till free is the cost's integer value times a per-item factor, halved
                // and rounded. For example, a value of 1000 with factor 2.5 gives 1000 × 2.5 × 0.5
                // = 1250.
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 2.5f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Might:
                m_starsRequired = new Stars(-56, 64, "7", "9");
                m_costGold = new Gold(-3996, 4996, "999", "1001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Heal:
                m_starsRequired = new Stars(88, -72, "15", "17");
                m_costGold = new Gold(9998, -7998, "1999", "2001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.5f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Duplicate:
                m_starsRequired = new Stars(86, -56, "29", "31");
                m_costGold = new Gold(-23998, 26998, "2999", "3001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 4f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Berserker:
                m_starsRequired = new Stars(-108, 118, "9", "11");
                m_costGold = new Gold(-2993, 4493, "1499", "1501");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 2f * 0.5f);
                break;
            case EMarketplaceItem.Spell_StoneSkin:
                m_starsRequired = new Stars(-236, 266, "29", "31");
                m_costGold = new Gold(11990, -9990, "1999", "2001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 2.75f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Invisibility:
                m_starsRequired = new Stars(193, -153, "39", "41");
                m_costGold = new Gold(-24992, 27492, "2499", "2501");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.5f * 0.5f);
                break;
            case EMarketplaceItem.Spell_Reanimate:
                m_starsRequired = new Stars(129, -69, "59", "61");
                m_costGold = new Gold(-14997, 17997, "2999", "3001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 4.25f * 0.5f);
                break;

            case EMarketplaceItem.Enchantment_Repair:
                m_starsRequired = new Stars(-3, 5, "1", "3");
                m_costGold = new Gold(-2104, 2404, "299", "301");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 2.75f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_DoubleEffort:
                m_starsRequired = new Stars(-25, 31, "5", "7");
                m_costGold = new Gold(4809, -4009, "799", "801");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.25f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_Armour:
                m_starsRequired = new Stars(-45, 55, "9", "11");
                m_costGold = new Gold(-13506, 15006, "1499", "1501");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.75f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_Explosives:
                m_starsRequired = new Stars(-67, 87, "19", "21");
                m_costGold = new Gold(-10010, 12510, "2499", "2501");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 4.25f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_PatchUp:
                m_starsRequired = new Stars(95, -70, "24", "26");
                m_costGold = new Gold(-5005, 6005, "999", "1001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_Fear:
                m_starsRequired = new Stars(-220, 255, "34", "36");
                m_costGold = new Gold(10401, -9101, "1299", "1301");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.25f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_Spikes:
                m_starsRequired = new Stars(173, -128, "44", "46");
                m_costGold = new Gold(10193, -8493, "1699", "1701");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.5f * 0.5f);     
                break;
            case EMarketplaceItem.Enchantment_Overwork:
                m_starsRequired = new Stars(282, -227, "54", "56");
                m_costGold = new Gold(11998, -9998, "1999", "2001");
                m_nTimeTillFree = Mathf.RoundToInt(m_costGold.GetUnsafeInt() * 3.75f * 0.5f);     
                break;
        }
    }

    #endregion
}

public partial class SpellsManager
{
    #region Private Fields

    private readonly WarriorSoul m_warriorSoul;

    /// <summary>
    /// Holds the number of active spells of each type, filled for ESpell values 1 to 8. A spell
    /// whose type falls outside that range makes the indexer throw in Add and in the end methods.
    /// </summary>
    private readonly Dictionary<ESpell, int> m_spellsCount = new Dictionary<ESpell, int>();

    private List<Spell> m_spells = new List<Spell>();

    /// <summary>
    /// Collects time not yet used by the healing in Update, so that ticks that fall between frames
    /// are not lost.
    /// </summary>
    private FixedPoint m_fTimeSinceLastAppliedEffect;

    #endregion

    #region Constructor

    public SpellsManager(WarriorSoul warriorSoul)
    {
        m_warriorSoul = warriorSoul;
        InitSpellEffects();
    }

    protected void InitSpellEffects()
    {
        for (int i = 1; i < 9; i++)
        {
            m_spellsCount.Add((ESpell)i, 0);
        }
    }

    #endregion

    #region Public Methods

    public void Add(Spell spell)
    {
        m_spells.Add(spell);
        // The count goes up before ApplyInitialEffect runs, so an initial effect that calls
        // GetSpellsEffect already sees this spell.
        ++m_spellsCount[spell.Type];
        spell.ApplyInitialEffect();
    }

    public FixedPoint GetSpellsEffect(ESpell eSpell)
    {
        int nSpellsCount = m_spellsCount[eSpell];

        if (nSpellsCount <= 0)
        {
            return 0;
        }

        FixedPoint fBaseEffect = m_warriorSoul.Battle.ItemManager.GetSpellBaseEffect(eSpell);

        // When the item manager gives no base effect, the number of stacked spells is used
        // instead. For example, three Heal spells with base 0 give 3, but with a nonzero base the
        // result is that base whatever the count.
        return fBaseEffect == 0 ? nSpellsCount : fBaseEffect;
    }

    public void Update(FixedPoint fDeltaTime)
    {
        if (m_spells.Count == 0)
        {
            return;
        }

        // RemoveAll updates every spell and removes the expired ones in a single pass. Each
        // expired spell lowers its type count before AfterExpireEffect runs.
        m_spells.RemoveAll((spell) =>
        {
            spell.Update(fDeltaTime);
            bool bExpired = spell.Expired();

            if (bExpired)
            {
                --m_spellsCount[spell.Type];
                spell.AfterExpireEffect();
            }

            return bExpired;
        });

        // This is the health restored per tick: the Heal effect times the tick delay times maximum
        // health. It is zero when no Heal spell is active.
        FixedPoint fHealSpellsEffect = GetSpellsEffect(ESpell.Heal) * Global.Consts.Battle.Spells.ApplyEffectDelay * m_warriorSoul.Model.HealthMax;

        if (fHealSpellsEffect > 0f && m_warriorSoul.Model.IsAlive)
        {
            m_fTimeSinceLastAppliedEffect += fDeltaTime;
            // Turns the stored time into whole ticks and keeps the remainder. For example, with a
            // delay of 0.5 and 1.2 stored, 2 ticks apply and 0.2 carries over. The timer only
            // advances while healing is active and the warrior is alive.
            int nEffectApplyTimes = MathFixed.FloorToInt(m_fTimeSinceLastAppliedEffect / Global.Consts.Battle.Spells.ApplyEffectDelay);
            m_fTimeSinceLastAppliedEffect -= nEffectApplyTimes * Global.Consts.Battle.Spells.ApplyEffectDelay;
            // The heal is capped at HealthMax, so several ticks in one frame never overheal.
            m_warriorSoul.Model.HealthNow = MathFixed.Min(m_warriorSoul.Model.HealthMax, m_warriorSoul.Model.HealthNow + fHealSpellsEffect * nEffectApplyTimes);
        }
    }

    public void EndAllSpells()
    {
        // The list is swapped out before any AfterExpireEffect runs, so a spell added during those
        // callbacks goes into the new list and is not ended.
        var oldSpells = m_spells;
        m_spells = new List<Spell>();

        foreach (var spell in oldSpells)
        {
            --m_spellsCount[spell.Type];
            spell.AfterExpireEffect();
        }
    }

    public void EndSpell(ESpell eSpell)
    {
        var oldSpells = m_spells;
        // Rebuilds the list, keeping every spell of another type and ending each spell of the
        // given type. If none match, the list keeps the same spells.
        m_spells = new List<Spell>();

        foreach (var spell in oldSpells)
        {
            if (spell.Type == eSpell)
            {
                --m_spellsCount[spell.Type];
                spell.AfterExpireEffect();
            }
            else
            {
                m_spells.Add(spell);
            }
        }
    }

    #endregion
}



public class Statistics
{
    #region Private Fields

    private readonly Battle m_battle;

    private readonly string m_strFilePath;

    #endregion

    #region Constructor

    public Statistics(Battle battle, string strFileName)
    {
        m_battle = battle;
        // Android devices write to the SD card, while the editor and other platforms use Unity's
        // persistent data path.
        m_strFilePath = (Platform.IsUnityAndroid && !Platform.IsUnityEditor) 
            ? "/mnt/sdcard/Stats/" 
            : Application.persistentDataPath + "/Stats/";

        // On Metro and WebPlayer no folder or file name is set up, and all the write and read
        // methods do nothing there.
        if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
        {
            System.IO.Directory.CreateDirectory(m_strFilePath);
            m_strFilePath += strFileName;

            int i = 0;
            m_strFilePath += i;

            // Looks for the first free number by removing the previous counter's digits and
            // appending the next one. If battle0.csv and battle1.csv exist, the file becomes
            // battle2.csv.
            while (System.IO.File.Exists(m_strFilePath + ".csv"))
            {
                m_strFilePath = m_strFilePath.Remove(m_strFilePath.Length - i.ToString().Length);
                i++;
                m_strFilePath += i;
            }

            m_strFilePath += ".csv";
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Adds the current health of warriors on the field, cut to whole numbers, to the maximum
    /// health of warriors still waiting. Order's warriors wait in the Castle and the other side's
    /// in the MainCamp.
    /// </summary>
    public FixedPoint GetWarriorHPSum(ESide side)
    {
        int nSum = 0;

        foreach (WarriorModel warriorModel in m_battle.Game.World.Warriors.List(side))
        {
            nSum += (int)warriorModel.HealthNow;
        }

        var doorModel = m_battle.Game.World.LevelObjs.FindFirstLevelObj(side == ESide.Order ? ELevelObj.Castle : ELevelObj.MainCamp);
        if (doorModel != null)
        {
            foreach (var warrior in doorModel.Soul.AllWarriorsWaiting.List)
            {
                nSum += (int)warrior.HealthMax;
            }
        }

        return nSum;
    }

    /// <summary>
    /// Counts living warriors on the field plus living warriors waiting in the side's Castle or
    /// MainCamp, found the same way as in GetWarriorHPSum.
    /// </summary>
    public int GetWarriorCount(ESide side)
    {
        int count = 0;

        foreach (var warriorModel in m_battle.Game.World.Warriors.List(side))
        {
            if (warriorModel.IsAlive)
            {
                count++;
            }
        }

        var doorModel = m_battle.Game.World.LevelObjs.FindFirstLevelObj(side == ESide.Order ? ELevelObj.Castle : ELevelObj.MainCamp);
        if (doorModel != null)
        {
            foreach (var warrior in doorModel.Soul.AllWarriorsWaiting.List)
            {
                if (warrior.IsAlive)
                {
                    count++;
                }
            }
        }

        return count;
    }
    
    /// <summary>
    /// Adds the current health, cut to whole numbers, of every level object on the side except
    /// props.
    /// </summary>
    public FixedPoint GetBuildingHPSum(ESide side)
    {
        int nSum = 0;

        foreach (LevelObjModel buildingModel in m_battle.Game.World.LevelObjs.List(side))
        {
            if (buildingModel.LevelObj != ELevelObj.Prop)
            {
                nSum += (int)buildingModel.HealthNow;
            }
        }

        return nSum;
    }

    public int GetBuildingCount(ESide side) 
    {
        int nBuildingPlaceCount = 0;
        
        foreach (var building in m_battle.Game.World.LevelObjs.List(ELevelObj.BuildingPlace))
        {
            if (building.Side == side)
            {
                ++nBuildingPlaceCount;
            }
        }
            
        // The result is every object listed for the side minus its building places.
        int nAllBuildings = m_battle.Game.World.LevelObjs.List(side).Count;
        return nAllBuildings - nBuildingPlaceCount;
    }

    public void WriteHeader()
    {
        if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
        {
            //write our headers to file
            var writer = System.IO.File.CreateText(m_strFilePath);
            // CreateText replaces any existing file, so calling WriteHeader starts the statistics
            // file over with eight quoted columns for the two sides.
            writer.WriteLine("\"P Warriors hp\"," +
                             "\"P Buildings hp\"," +
                             "\"P Total food produced\"," +
                             "\"P Total faith/rage produced\"," +
                             "\"E Warriors hp\"," +
                             "\"E Buildings hp\"," +
                             "\"E Total food produced\"," +
                             "\"E Total faith/rage produced\"" );
            //and close it
            writer.Close();
        }
    }

    public void WriteStats(IEnumerable<string> stats)
    {
        if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
        {
            // The old contents must be read before CreateText truncates the file. They keep their
            // final line break, so the new row starts on its own line.
            string strText = System.IO.File.Exists(m_strFilePath) ? ReadStats() : string.Empty;

            var writer = System.IO.File.CreateText(m_strFilePath);
            foreach (string text in stats)
            {
                // Each value is followed by a comma, so every row ends with a trailing comma.
                strText += text + ",";
            }

            writer.WriteLine(strText);
            //and close it
            writer.Close();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Returns the whole file as one string, or an empty string on Metro and WebPlayer.
    /// </summary>
    protected string ReadStats()
    {
        if (!Platform.IsUnityMetro && !Platform.IsUnityWebPlayer)
        {
            string strText = string.Empty;

            var reader = System.IO.File.OpenText(m_strFilePath);
            strText += reader.ReadToEnd();
            //and close it
            reader.Close();

            return strText;
        }

        return string.Empty;
    }

    #endregion
}
