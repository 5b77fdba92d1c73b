/*
 * Each instance holds up to four stat entries whose stat types are chosen in the constructor from
 * the item kind: buildings, towers and warriors each get their own set of four looked-up types,
 * and any other kind gets an empty list. Entries can be read by index or by stat type, and their
 * levels can be summed. Serialize writes every entry's type name and level into one string.
 * Deserialize rewrites the entries already in the list, matched by position, so it only works
 * after the constructor has filled them.
 */
namespace App.Battle2
{
    using System;
    using System.Collections.Generic;

    public sealed class Building : EJ
    {
        /// <summary>
        /// List order is significant: Deserialize assigns parsed values to entries[i] by position,
        /// so entries must stay in the order the constructor added them.
        /// </summary>
        private readonly List<StatEntry> entries;
        private GJ upgrades;

        public Building(OverlayController controller, EMarketplaceItem type) : base(type)
        {
            this.entries = new List<StatEntry>();
            EMarketplaceItem item = type;
            // Item kinds not listed in any case fall through with no entries, which leaves
            // FindEntry always returning null and GetTotalLevel returning only its starting value.
            switch (item)
            {
                case EMarketplaceItem.Building_Castle:
                case EMarketplaceItem.Building_Cottage:
                case EMarketplaceItem.Building_Temple:
                case EMarketplaceItem.Building_MainCamp:
                case EMarketplaceItem.Building_Butchery:
                case EMarketplaceItem.Building_Trap:
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49512)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49516)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49520)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49524)));
                    break;

                case EMarketplaceItem.Building_GuardTower:
                case EMarketplaceItem.Building_CannonTower:
                case EMarketplaceItem.Building_ScoutTower:
                case EMarketplaceItem.Building_PoisonTower:
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49528)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49532)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49536)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49540)));
                    break;

                case EMarketplaceItem.Warrior_Mercenary:
                case EMarketplaceItem.Warrior_Knight:
                case EMarketplaceItem.Warrior_Paladin:
                case EMarketplaceItem.Warrior_Goblin:
                case EMarketplaceItem.Warrior_Orc:
                case EMarketplaceItem.Warrior_Mutant:
                case EMarketplaceItem.Warrior_ChiefPaladin:
                case EMarketplaceItem.Warrior_SuperMutant:
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49544)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49548)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49552)));
                    this.entries.Add(new StatEntry((EStatType) ConstLookup.C(49556)));
                    break;
            }
            // Upgrades is created for every item kind, including those that got no stat entries.
            this.Upgrades = new GJ(controller, type);
        }

        /// <summary>
        /// Uses the List indexer directly, so an index below zero or at least Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public StatEntry GetEntryByIndex(int index)
        {
            return this.entries[index];
        }

        /// <summary>
        /// Linear scan that returns the first entry with a matching type, or null if none matches
        /// or the list is empty.
        /// </summary>
        public StatEntry FindEntry(EStatType type)
        {
            using (List<StatEntry>.Enumerator enumerator = this.entries.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    StatEntry current = enumerator.Current;
                    if (current.Type == type)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        public StatEntry GetStat(EStatType type) { return this.FindEntry(type); }

        public GJ Upgrades
        {
            get
            {
                return this.upgrades;
            }
            private set
            {
                this.upgrades = value;
            }
        }
        public int GetTotalLevel()
        {
            // Starts from a looked-up base and adds each entry's Level; for example, levels 1, 2,
            // 0 and 3 give base plus 6.
            int total = ConstLookup.C(49460);
            using (List<StatEntry>.Enumerator enumerator = this.entries.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    StatEntry current = enumerator.Current;
                    total += current.Level;
                }
            }
            return total;
        }

        /// <summary>
        /// An empty entry list produces an empty string.
        /// </summary>
        public override string Serialize()
        {
            string result = string.Empty;
            using (List<StatEntry>.Enumerator enumerator = this.entries.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    StatEntry current = enumerator.Current;
                    // Concatenating the enum appends its member name, followed by a second
                    // separator and the level in decimal, so each entry adds a separator, name,
                    // separator and level.
                    result = result + ResourceText.ReadString(9211) + current.Type;
                    result = result + ResourceText.ReadString(7830) + current.Level;
                }
            }
            return result;
        }

        public override void Deserialize(string data)
        {
            // The loop bounds come from lookups, and i also indexes entries, so the list needs at
            // least as many entries as there are iterations or entries[i] throws.
            for (int i = ConstLookup.C(49464); i < ConstLookup.C(49508); i += ConstLookup.C(49504))
            {
                char[] separators = new char[ConstLookup.C(49468)];
                separators[ConstLookup.C(49472)] = (char) ConstLookup.C(49476);
                // The split gives the same result on every pass; each iteration then reads the
                // part at an offset from i.
                string[] parts = data.Split(separators);
                // Finds the last occurrence of the level separator text in that part and adds a
                // looked-up offset; this position marks where the level character is read and
                // where the type name ends.
                int valueIndex = parts[i + ConstLookup.C(49480)].LastIndexOf(ResourceText.ReadString(7830)) + ConstLookup.C(49484);
                string typeName = parts[i + ConstLookup.C(49488)].Substring(ConstLookup.C(49492), valueIndex - ConstLookup.C(49496));
                // Enum.Parse throws ArgumentException if the extracted text is not an EStatType
                // member name.
                this.entries[i].Type = (EStatType) Enum.Parse(typeof(EStatType), typeName);
                // Only the single character at valueIndex is turned into a string and parsed;
                // int.Parse throws FormatException if that character is not a digit.
                this.entries[i].Level = int.Parse(string.Empty + parts[i + ConstLookup.C(49500)][valueIndex]);
            }
        }

        /// <summary>
        /// Mutable pair of stat type and level; Deserialize overwrites both fields in place rather
        /// than replacing the object.
        /// </summary>
        public sealed class StatEntry
        {
            private int level;
            private EStatType type;

            public StatEntry(EStatType type)
            {
                this.Type = type;
                this.Level = ConstLookup.C(49560);
            }

            public int Level
            {
                get
                {
                    return this.level;
                }
                set
                {
                    this.level = value;
                }
            }
            public EStatType Type
            {
                get
                {
                    return this.type;
                }
                set
                {
                    this.type = value;
                }
            }
        }
    }
}
