/*
 * Holds one achievement: descriptive data fixed in the constructor, a progress counter capped at a
 * target, and a change flag. Writes through the Progress setter pass a CanWriteProgress() guard
 * and are clamped by SetProgressClamped. The change flag is raised only when the stored value
 * moves, and the achievement is handed to AchievementsCollection.C whenever it counts as
 * completed. Static helpers map an EAchievmentGroup to a value, a side, and paired or linked
 * groups, and GetReward maps the group to a currency and amount, all using results of XQ.C calls.
 */
using System;
using A;

public partial class Achievement
{
    /// <summary>
    /// Set by the Progress setter when a write moves the value, and overwritten on each read of
    /// WasChanged; it is protected, so derived code can set it without going through either.
    /// </summary>
    protected bool isChanged;
    /// <summary>
    /// Starts at the int default of 0 because the constructor never sets it; it is kept at or below
    /// target but has no lower bound.
    /// </summary>
    protected int progress;

    #region Reward

    /// <summary>
    /// Immutable currency and amount pair produced by GetReward; both fields are readonly and fixed
    /// at construction.
    /// </summary>
    public sealed class Reward
    {
        public readonly ECurrency Currency;
        public readonly int Amount;

        public Reward(ECurrency currency, int amount)
        {
            Currency = currency;
            Amount = amount;
        }
    }

    #endregion

    /// <summary>
    /// Upper bound for progress; it is readonly and assigned only in the constructor, so it cannot
    /// change for the life of the object.
    /// </summary>
    private readonly int target;
    private OH achievementsCollection;
    private ESide side;
    private EAchievmentGroup group;
    private string type;
    private string name;
    private string task;
    private string gameCenterId;

    /// <summary>
    /// Parameters map in order: a to Side, b to Type, g to Group, r to target, t to Name, w to Task
    /// and x to GameCenterID. No argument is checked, so a target of 0 or below is accepted.
    /// </summary>
    public Achievement(ESide a, string b, EAchievmentGroup g, int r, string t, string w, string x)
    {
        // Until a collection is assigned, the Progress setter skips the completion call.
        AchievementsCollection = null;

        Side = a;
        Type = b;
        Group = g;
        target = r;
        Name = t;
        Task = w;
        GameCenterID = x;
    }

    public OH AchievementsCollection
    {
        get { return achievementsCollection; }
        set { achievementsCollection = value; }
    }

    public ESide Side
    {
        get { return side; }
        protected set { side = value; }
    }

    public EAchievmentGroup Group
    {
        get { return group; }
        protected set { group = value; }
    }

    /// <summary>
    /// Groups are handled in pairs that share one result: Novice with Greenhorn, Duke with Brute,
    /// and so on. Any group outside the ten listed gets the default result.
    /// </summary>
    public static int GetGroupValue(EAchievmentGroup a)
    {
        EAchievmentGroup emp_achieve_group = a;

        switch (emp_achieve_group)
        {
            case EAchievmentGroup.Novice:
            case EAchievmentGroup.Greenhorn:
                return XQ.C(23944);

            case EAchievmentGroup.Duke:
            case EAchievmentGroup.Brute:
                return XQ.C(23948);

            case EAchievmentGroup.Emperor:
            case EAchievmentGroup.Warlord:
                return XQ.C(23952);

            case EAchievmentGroup.Crusade:
            case EAchievmentGroup.Carnage:
                return XQ.C(23956);

            case EAchievmentGroup.Duelist:
            case EAchievmentGroup.Brawler:
                return XQ.C(23960);

            default:
                return XQ.C(23964);
        }
    }

    /// <summary>
    /// Nine groups each get their own result; Novice and any unlisted group share the default.
    /// GetLinkedGroup below has the same shape but uses different XQ.C arguments.
    /// </summary>
    public static EAchievmentGroup GetPairedGroup(EAchievmentGroup a)
    {
        EAchievmentGroup emp_achieve_group = a;

        switch (emp_achieve_group)
        {
            case EAchievmentGroup.Duke:
                return (EAchievmentGroup)XQ.C(23972);

            case EAchievmentGroup.Emperor:
                return (EAchievmentGroup)XQ.C(23976);

            case EAchievmentGroup.Crusade:
                return (EAchievmentGroup)XQ.C(23980);

            case EAchievmentGroup.Duelist:
                return (EAchievmentGroup)XQ.C(23984);

            case EAchievmentGroup.Greenhorn:
                return (EAchievmentGroup)XQ.C(23988);

            case EAchievmentGroup.Brute:
                return (EAchievmentGroup)XQ.C(23992);

            case EAchievmentGroup.Warlord:
                return (EAchievmentGroup)XQ.C(23996);

            case EAchievmentGroup.Carnage:
                return (EAchievmentGroup)XQ.C(24000);

            case EAchievmentGroup.Brawler:
                return (EAchievmentGroup)XQ.C(24004);

            default:
                return (EAchievmentGroup)XQ.C(23968);
        }
    }

    /// <summary>
    /// Splits the ten listed groups five and five between two results; any other group gets a
    /// third.
    /// </summary>
    public static ESide GetSideForGroup(EAchievmentGroup a)
    {
        EAchievmentGroup emp_achieve_group = a;

        switch (emp_achieve_group)
        {
            case EAchievmentGroup.Novice:
            case EAchievmentGroup.Duke:
            case EAchievmentGroup.Emperor:
            case EAchievmentGroup.Crusade:
            case EAchievmentGroup.Duelist:
                return (ESide)XQ.C(24008);

            case EAchievmentGroup.Greenhorn:
            case EAchievmentGroup.Brute:
            case EAchievmentGroup.Warlord:
            case EAchievmentGroup.Carnage:
            case EAchievmentGroup.Brawler:
                return (ESide)XQ.C(24012);

            default:
                return (ESide)XQ.C(24016);
        }
    }

    public static EAchievmentGroup GetLinkedGroup(EAchievmentGroup a)
    {
        EAchievmentGroup emp_achieve_group = a;

        switch (emp_achieve_group)
        {
            case EAchievmentGroup.Duke:
                return (EAchievmentGroup)XQ.C(24024);

            case EAchievmentGroup.Emperor:
                return (EAchievmentGroup)XQ.C(24028);

            case EAchievmentGroup.Crusade:
                return (EAchievmentGroup)XQ.C(24032);

            case EAchievmentGroup.Duelist:
                return (EAchievmentGroup)XQ.C(24036);

            case EAchievmentGroup.Greenhorn:
                return (EAchievmentGroup)XQ.C(24040);

            case EAchievmentGroup.Brute:
                return (EAchievmentGroup)XQ.C(24044);

            case EAchievmentGroup.Warlord:
                return (EAchievmentGroup)XQ.C(24048);

            case EAchievmentGroup.Carnage:
                return (EAchievmentGroup)XQ.C(24052);

            case EAchievmentGroup.Brawler:
                return (EAchievmentGroup)XQ.C(24056);

            default:
                return (EAchievmentGroup)XQ.C(24020);
        }
    }

    public int GetGroupValue()
    {
        return GetGroupValue(Group);
    }

    /// <summary>
    /// Reading this property has a side effect. It returns the flag as it stood, then overwrites
    /// isChanged from XQ.C(24096), so two reads in a row can differ and a debugger watch can alter
    /// state.
    /// </summary>
    public bool WasChanged
    {
        get
        {
            var flag = isChanged;
            isChanged = XQ.C(24096) != 0;
            return flag;
        }
    }

    public int Progress
    {
        get { return progress; }
        // Writes are ignored entirely when CanWriteProgress() fails, so the value, the flag and the collection
        // all stay unchanged.
        set
        {
            if (!CanWriteProgress())
            {
                return;
            }

            // The old value is kept so the flag is touched only when clamping actually moves
            // progress. With target 10, writing 15 twice changes progress at most once.
            var num = progress;
            SetProgressClamped(value);
            if (num != progress)
            {
                isChanged = XQ.C(24100) != 0;
            }

            // This check does not depend on a change: every accepted write made while
            // IsCompleted() holds calls C again, even if progress stayed the same.
            if (IsCompleted() && AchievementsCollection != null)
            {
                AchievementsCollection.C(this);
            }
        }
    }

    public bool IsCompleted()
    {
        // Turns progress < target into 1 or 0 and compares that with the result of XQ.C(24104). It
        // reads the field directly, so writes made through SetProgressClamped count too.
        return (progress < target ? 1 : 0) == XQ.C(24104);
    }

    public float GetProgressPercent()
    {
        // Multiplying by the float from XQ.csv makes the division floating point, so nothing is
        // truncated: progress 5 and target 10 give half that factor. A target of 0 yields infinity
        // or NaN rather than an exception.
        return progress*XQ.csv(24108)/target;
    }

    public string Type
    {
        get { return type; }
        private set { type = value; }
    }

    public string Name
    {
        get { return name; }
        private set { name = value; }
    }

    public string Task
    {
        get { return task; }
        private set { task = value; }
    }

    public string GameCenterID
    {
        get { return gameCenterId; }
        private set { gameCenterId = value; }
    }

    /// <summary>
    /// Only the ten listed groups get a Reward; any other group returns null, so callers must check
    /// before reading Currency or Amount.
    /// </summary>
    public Reward GetReward()
    {
        switch (Group)
        {
            case EAchievmentGroup.Novice:
                return (new Reward((ECurrency)XQ.C(24112), XQ.C(24116)));

            case EAchievmentGroup.Duke:
                return (new Reward((ECurrency)XQ.C(24120), XQ.C(24124)));

            case EAchievmentGroup.Emperor:
                return (new Reward((ECurrency)XQ.C(24128), XQ.C(24132)));

            case EAchievmentGroup.Crusade:
                return (new Reward((ECurrency)XQ.C(24136), XQ.C(24140)));

            case EAchievmentGroup.Duelist:
                return (new Reward((ECurrency)XQ.C(24144), XQ.C(24148)));

            case EAchievmentGroup.Greenhorn:
                return (new Reward((ECurrency)XQ.C(24152), XQ.C(24156)));

            case EAchievmentGroup.Brute:
                return (new Reward((ECurrency)XQ.C(24160), XQ.C(24164)));

            case EAchievmentGroup.Warlord:
                return (new Reward((ECurrency)XQ.C(24168), XQ.C(24172)));

            case EAchievmentGroup.Carnage:
                return (new Reward((ECurrency)XQ.C(24176), XQ.C(24180)));

            case EAchievmentGroup.Brawler:
                return (new Reward((ECurrency)XQ.C(24184), XQ.C(24188)));

            default:
                return null;
        }
    }

    /// <summary>
    /// Only the upper bound is enforced. A value of 0 or a negative value is stored as given.
    /// Example: with target 10, 15 stores 10 and -3 stores -3. This is public and skips the CanWriteProgress()
    /// guard, the change flag and the collection notification that the Progress setter applies.
    /// </summary>
    public void SetProgressClamped(int a)
    {
        progress = Math.Min(a, target);
    }
}
