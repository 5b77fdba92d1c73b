/*
 * Builds the display and upgrade data for one marketplace item as a set of parallel per-stat
 * lists: a localized title and description, three integer settings, and, for each stat, its type,
 * localized texts, three per-level integer tables and base, step and cap values. The constructor
 * keeps the localization object, creates every list empty and then calls Load. Load picks the
 * item's case in a switch and appends one entry per stat to every list in the same order, so
 * position i in each list describes the same stat. The lookup methods scan StatTypes for the first
 * matching type and use that position to read a level table or return the position itself. Numbers
 * come from XQ.C or XQ.csv keys and texts from WQ.C keys, most of them passed through
 * localization.C.
 */
namespace A {
	
	/// <summary>
	/// Holds one item's data in public, writable lists, and the lookups assume every list has one
	/// entry per stat in the same order. Code that edits a list from outside must add or remove the
	/// matching entry in all eleven lists. Otherwise GetPrimaryLevelValue and the other getters
	/// read another stat's table or run past a list's end.
	/// </summary>
	public sealed class MarketplaceItemStats {
		
		/// <summary>
		/// Set only by the case of Load that matches the item, each from localization.C applied to
		/// a WQ.C key. For an item with no case both keep the default null, so a caller that
		/// displays them has to handle null.
		/// </summary>
		public string Title,Description;
		/// <summary>
		/// Entry i of each list is text for StatTypes[i]. StatLabels[i] starts with the same
		/// localized name as StatNames[i] and then appends the WQ.C(30898) text without passing it
		/// through localization.C. For Castle's first stat, both begin with
		/// localization.C(WQ.C(30797)). Many items reuse the same name, description and hint keys,
		/// so their entries carry identical text.
		/// </summary>
		public System.Collections.Generic.List<string> StatNames,StatDescriptions,StatHints,StatLabels;
		/// <summary>
		/// The column that every lookup searches. Each entry is an XQ.C result cast to EStatType,
		/// and a C# cast from int to an enum accepts any value, so nothing here checks that an
		/// entry is a declared member. A lookup for a type that no entry equals returns that
		/// method's fallback.
		/// </summary>
		public System.Collections.Generic.List<EStatType> StatTypes;
		/// <summary>
		/// One int array per stat in each list, indexed by level. Each array comes from its own
		/// CreateLevelData call, so no two stats share an array, and its length is XQ.C of that
		/// call's size key. A level at or beyond that length, or below zero, makes the getters
		/// throw IndexOutOfRangeException.
		/// </summary>
		public System.Collections.Generic.List<int[]> PrimaryLevelData,SecondaryLevelData,TertiaryLevelData;
		/// <summary>
		/// One ZP per stat in each list. Base values come from the item's Global.Consts.Battle
		/// entry, either added as they stand or first passed through ZP.D. Step and cap values are
		/// ZP.D applied to an XQ.C or XQ.csv result. Nothing in this class combines the three, so
		/// how base, step and cap relate is left to whatever reads them.
		/// </summary>
		public System.Collections.Generic.List<ZP> BaseValues,StepValues,CapValues;
		/// <summary>
		/// Three integers per item, which each case reads from three XQ.C keys four apart, such as
		/// 32408, 32412 and 32416 for Castle. An item with no case leaves all three at the int
		/// default 0.
		/// </summary>
		public int FirstSetting,SecondSetting,ThirdSetting;
		/// <summary>
		/// Kept so that Load can turn WQ.C keys into display text through its C method. It must be
		/// set before Load runs, which is why the constructor assigns it first.
		/// </summary>
		protected WM localization;

		/// <summary>
		/// Builds in a fixed order: keep the localization object, create every list empty, then
		/// load the item. Load reads localization and calls Add on every list, so calling it any
		/// earlier would throw a NullReferenceException on the first null field it touches.
		/// </summary>
		public MarketplaceItemStats (WM localization, EMarketplaceItem item) {
			// Assigned before anything else because the very first statement of each Load case
			// calls localization.C.
			this.localization = localization;
			// These eleven lists start empty, and each stat in Load appends exactly one entry to
			// every one of them, which keeps their counts equal.
			StatTypes = new System.Collections.Generic.List<EStatType> ( );
			StatNames = new System.Collections.Generic.List<string> ( );
			StatDescriptions = new System.Collections.Generic.List<string> ( );
			StatHints = new System.Collections.Generic.List<string> ( );
			StatLabels = new System.Collections.Generic.List<string> ( );
			// The level lists hold no arrays yet; Load adds one array per stat, created by
			// CreateLevelData.
			PrimaryLevelData = new System.Collections.Generic.List<int[]> ( );
			SecondaryLevelData = new System.Collections.Generic.List<int[]> ( );
			TertiaryLevelData = new System.Collections.Generic.List<int[]> ( );
			BaseValues = new System.Collections.Generic.List<ZP> ( );
			StepValues = new System.Collections.Generic.List<ZP> ( );
			CapValues = new System.Collections.Generic.List<ZP> ( );
			// Runs last so that every field it writes already exists. If the item has no case in
			// Load, the object keeps empty lists, a null Title and Description and zero settings,
			// and every lookup returns its fallback.
			Load (item);
		}

		/// <summary>
		/// Scans StatTypes from the position that XQ.C(32360) gives, stepping by XQ.C(32364). At
		/// the first entry equal to stat, it returns that position's primary table at level. For
		/// Castle, a type that first matches the entry cast from XQ.C(32594) selects the array
		/// CreateLevelData built from keys 32598 and 32602, and level 3 returns that array's
		/// element at index 3. If several entries share a type, only the first one reached is used.
		/// </summary>
		public int GetPrimaryLevelValue (EStatType stat, int level) {
			// The condition index < StatTypes.Count bounds only the upper end. A negative start
			// would make the List indexer throw ArgumentOutOfRangeException, and a step that is
			// not positive would keep the loop from moving toward Count.
			for (int index = XQ.C (32360); index < StatTypes.Count; index += XQ.C (32364)) {
				if (StatTypes [index] == stat) {
					// Uses the position found in StatTypes to pick the table, so it relies on
					// PrimaryLevelData having an entry at that same position. The method does not
					// check level, so a bad level throws instead of returning the fallback.
					return PrimaryLevelData [index] [level];
				}
			}
			// Reached when no entry matches, including for an item that Load had no case for. The
			// result is XQ.C(32368), an ordinary int, so a caller cannot tell it apart from a
			// table element with the same value. Calling IndexOfStat first lets a caller check
			// whether the stat exists.
			return XQ.C (32368);
		}

		/// <summary>
		/// Same scan and first-match rule as GetPrimaryLevelValue, but reads SecondaryLevelData and
		/// uses its own start, step and fallback keys 32372, 32376 and 32380. Level is not checked
		/// here either.
		/// </summary>
		public int GetSecondaryLevelValue (EStatType stat, int level) {
			for (int index = XQ.C (32372); index < StatTypes.Count; index += XQ.C (32376)) {
				if (StatTypes [index] == stat) {
					// The secondary array of a stat is separate from its primary array. It is
					// built from the second key pair of the stat's block, such as 32449 and 32453
					// for Castle's first stat.
					return SecondaryLevelData [index] [level];
				}
			}
			// This fallback comes from its own key, 32380, not from the primary getter's key. The
			// two getters can therefore report a missing stat with different values.
			return XQ.C (32380);
		}

		/// <summary>
		/// The same scan over TertiaryLevelData, using keys 32384, 32388 and 32392 for its start,
		/// step and fallback.
		/// </summary>
		public int GetTertiaryLevelValue (EStatType stat, int level) {
			for (int index = XQ.C (32384); index < StatTypes.Count; index += XQ.C (32388)) {
				if (StatTypes [index] == stat) {
					// The tertiary array comes from the third key pair of the stat's block, such
					// as 32474 and 32478 for Castle's first stat.
					return TertiaryLevelData [index] [level];
				}
			}
			return XQ.C (32392);
		}

		/// <summary>
		/// Returns the position of the first entry equal to stat, using the start and step keys
		/// 32396 and 32400. That position indexes every parallel list, so with it a caller can read
		/// StatNames, StatLabels, BaseValues, StepValues, CapValues or a level table for the same
		/// stat.
		/// </summary>
		public int IndexOfStat (EStatType stat) {
			for (int index = XQ.C (32396); index < StatTypes.Count; index += XQ.C (32400)) {
				if (StatTypes [index] == stat) {
					return index;
				}
			}
			// When nothing matches, the result is XQ.C(32404). Callers should compare against that
			// value rather than assume a particular number, and should not use the result as a
			// list index before that check.
			return XQ.C (32404);
		}

		/// <summary>
		/// Creates one level table by allocating an int array whose length is XQ.C(sizeKey), then
		/// passing the array and dataKey to XQ.C and returning the same array. A length of zero
		/// gives an empty array, on which every level lookup throws. A negative length makes the
		/// allocation throw OverflowException.
		/// </summary>
		private static int[] CreateLevelData (int sizeKey, int dataKey) {
			int[] data = new int[XQ.C (sizeKey)];
			// Arrays are reference types, so whatever this XQ.C overload writes into data is what
			// the level lists end up holding.
			XQ.C (data, dataKey);
			return data;
		}

		/// <summary>
		/// Fills the fields for one item by appending to the lists and never clears them. A further
		/// call after the constructor overwrites Title, Description and the settings, but adds a
		/// second set of stats after the first. The lookups stop at the first match, so they keep
		/// returning the first set's data. An item with no case leaves everything unchanged.
		/// </summary>
		public void Load (EMarketplaceItem item) {
			// Eighteen item cases and no default. Each case sets the title, the description and
			// three settings, then appends four stats. Each stat is eleven Add calls in one fixed
			// order: type, name, description, hint, label, the primary, secondary and tertiary
			// tables, then base, step and cap. A new stat needs all eleven calls, or the lists
			// lose their shared indexing.
			switch (item) {
				// Production-building layout, shared with Cottage. Its stats take bases from the
				// HP, OrderFood, ResourceProductionTime and Cost constants. Within a stat the XQ.C
				// keys run in a regular sequence. For the first stat here: 32420 for the type, the
				// pairs 32424/32428, 32449/32453 and 32474/32478 for the three tables, then 32499
				// and 32503 for step and cap, with the next stat's type at 32507.
				case EMarketplaceItem.Building_Castle:
					// Each case has its own title and description keys; only the stat texts below
					// are shared between items.
					Title = localization.C (WQ.C (30749));
					Description = localization.C (WQ.C (30762));
					FirstSetting = XQ.C (32408);
					SecondSetting = XQ.C (32412);
					ThirdSetting = XQ.C (32416);
					// First stat of the block. Its name, description and hint keys 30797, 30814
					// and 30845 are the ones every building case uses for the stat whose base
					// comes from LevelObjs.HP.
					StatTypes.Add ((EStatType)XQ.C (32420));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					// The label calls localization.C on the name key again instead of reusing the
					// last StatNames entry, then appends the unlocalized WQ.C(30898) text. Every
					// label in this method ends with that same suffix key.
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					// Each table gets its own size key and a data key four higher. The three
					// tables of a stat use pairs spaced 25 apart.
					PrimaryLevelData.Add (CreateLevelData (32424, 32428));
					SecondaryLevelData.Add (CreateLevelData (32449, 32453));
					TertiaryLevelData.Add (CreateLevelData (32474, 32478));
					// The HP constant goes in without ZP.D, while the step and cap after it are
					// built with ZP.D from XQ.C values. The constant must therefore already be of
					// a type that List<ZP>.Add accepts.
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.Castle);
					StepValues.Add (ZP.D (XQ.C (32499)));
					CapValues.Add (ZP.D (XQ.C (32503)));
					// Second stat. Unlike the HP base above, its base is the OrderFood.Castle
					// constant wrapped in ZP.D. Its text keys 30909, 30918 and 30941 are reused by
					// the Cottage, MainCamp and Butchery cases.
					StatTypes.Add ((EStatType)XQ.C (32507));
					StatNames.Add (localization.C (WQ.C (30909)));
					StatDescriptions.Add (localization.C (WQ.C (30918)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (30909)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32511, 32515));
					SecondaryLevelData.Add (CreateLevelData (32536, 32540));
					TertiaryLevelData.Add (CreateLevelData (32561, 32565));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.OrderFood.Castle));
					StepValues.Add (ZP.D (XQ.C (32586)));
					CapValues.Add (ZP.D (XQ.C (32590)));
					// Third stat. Its base is the ResourceProductionTime constant as it stands. In
					// this block only its step is read through XQ.csv; its cap uses XQ.C like the
					// others.
					StatTypes.Add ((EStatType)XQ.C (32594));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32598, 32602));
					SecondaryLevelData.Add (CreateLevelData (32623, 32627));
					TertiaryLevelData.Add (CreateLevelData (32648, 32652));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Castle);
					StepValues.Add (ZP.D (XQ.csv (32673)));
					CapValues.Add (ZP.D (XQ.C (32677)));
					// Fourth stat. Each of the eighteen cases ends with a stat that uses text keys
					// 31099, 31110 and 31135 and a Cost constant passed through ZP.D.
					StatTypes.Add ((EStatType)XQ.C (32681));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32685, 32689));
					SecondaryLevelData.Add (CreateLevelData (32710, 32714));
					TertiaryLevelData.Add (CreateLevelData (32735, 32739));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.Castle));
					StepValues.Add (ZP.D (XQ.C (32760)));
					CapValues.Add (ZP.D (XQ.C (32764)));
					break;
				// Cottage repeats Castle's four-stat shape and all of its text keys. Only the XQ.C
				// keys and the Cottage constants differ, so the two items carry identical names,
				// descriptions, hints and labels with different numbers.
				case EMarketplaceItem.Building_Cottage:
					Title = localization.C (WQ.C (31182));
					Description = localization.C (WQ.C (31199));
					FirstSetting = XQ.C (32768);
					SecondSetting = XQ.C (32772);
					ThirdSetting = XQ.C (32776);
					StatTypes.Add ((EStatType)XQ.C (32780));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32784, 32788));
					SecondaryLevelData.Add (CreateLevelData (32809, 32813));
					TertiaryLevelData.Add (CreateLevelData (32834, 32838));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.Cottage);
					StepValues.Add (ZP.D (XQ.C (32859)));
					CapValues.Add (ZP.D (XQ.C (32863)));
					StatTypes.Add ((EStatType)XQ.C (32867));
					StatNames.Add (localization.C (WQ.C (30909)));
					StatDescriptions.Add (localization.C (WQ.C (30918)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (30909)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32871, 32875));
					SecondaryLevelData.Add (CreateLevelData (32896, 32900));
					TertiaryLevelData.Add (CreateLevelData (32921, 32925));
					// As in the Castle case, the OrderFood base is wrapped in ZP.D, while the HP
					// base before it went in as it stands.
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.OrderFood.Cottage));
					StepValues.Add (ZP.D (XQ.C (32946)));
					CapValues.Add (ZP.D (XQ.C (32950)));
					StatTypes.Add ((EStatType)XQ.C (32954));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (32958, 32962));
					SecondaryLevelData.Add (CreateLevelData (32983, 32987));
					TertiaryLevelData.Add (CreateLevelData (33008, 33012));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Cottage);
					// The production-time step is again the one step in the block read through
					// XQ.csv, here from key 33033.
					StepValues.Add (ZP.D (XQ.csv (33033)));
					CapValues.Add (ZP.D (XQ.C (33037)));
					StatTypes.Add ((EStatType)XQ.C (33041));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33045, 33049));
					SecondaryLevelData.Add (CreateLevelData (33070, 33074));
					TertiaryLevelData.Add (CreateLevelData (33095, 33099));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.Cottage));
					StepValues.Add (ZP.D (XQ.C (33120)));
					CapValues.Add (ZP.D (XQ.C (33124)));
					break;
				// Temple keeps the production layout, but its second stat has its own name and
				// description keys, 31290 and 31301. It still shares hint key 30941 with the food
				// stats of the other production buildings.
				case EMarketplaceItem.Building_Temple:
					Title = localization.C (WQ.C (31238));
					Description = localization.C (WQ.C (31253));
					FirstSetting = XQ.C (33128);
					SecondSetting = XQ.C (33132);
					ThirdSetting = XQ.C (33136);
					StatTypes.Add ((EStatType)XQ.C (33140));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33144, 33148));
					SecondaryLevelData.Add (CreateLevelData (33169, 33173));
					TertiaryLevelData.Add (CreateLevelData (33194, 33198));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.Temple);
					StepValues.Add (ZP.D (XQ.C (33219)));
					CapValues.Add (ZP.D (XQ.C (33223)));
					StatTypes.Add ((EStatType)XQ.C (33227));
					StatNames.Add (localization.C (WQ.C (31290)));
					StatDescriptions.Add (localization.C (WQ.C (31301)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (31290)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33231, 33235));
					SecondaryLevelData.Add (CreateLevelData (33256, 33260));
					TertiaryLevelData.Add (CreateLevelData (33281, 33285));
					// The Production.Faith.Temple base is wrapped in ZP.D, matching how the food
					// bases of the other production buildings are added.
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.Faith.Temple));
					StepValues.Add (ZP.D (XQ.C (33306)));
					CapValues.Add (ZP.D (XQ.C (33310)));
					StatTypes.Add ((EStatType)XQ.C (33314));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33318, 33322));
					SecondaryLevelData.Add (CreateLevelData (33343, 33347));
					TertiaryLevelData.Add (CreateLevelData (33368, 33372));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Temple);
					StepValues.Add (ZP.D (XQ.csv (33393)));
					CapValues.Add (ZP.D (XQ.C (33397)));
					StatTypes.Add ((EStatType)XQ.C (33401));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33405, 33409));
					SecondaryLevelData.Add (CreateLevelData (33430, 33434));
					TertiaryLevelData.Add (CreateLevelData (33455, 33459));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.Temple));
					StepValues.Add (ZP.D (XQ.C (33480)));
					CapValues.Add (ZP.D (XQ.C (33484)));
					break;
				// Warrior layout, shared by Knight, Paladin, ChiefPaladin, Goblin, Orc, Mutant and
				// SuperMutant. The bases come from Warriors.HP, the …Max entry of
				// Warriors.Weapons.Damage, Warriors.Speed and Warriors.Cost. The text keys for the
				// four stats are 31394, 31483, 31572 and 31099.
				case EMarketplaceItem.Warrior_Mercenary:
					Title = localization.C (WQ.C (31326));
					Description = localization.C (WQ.C (31349));
					FirstSetting = XQ.C (33488);
					SecondSetting = XQ.C (33492);
					ThirdSetting = XQ.C (33496);
					StatTypes.Add ((EStatType)XQ.C (33500));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33504, 33508));
					SecondaryLevelData.Add (CreateLevelData (33529, 33533));
					TertiaryLevelData.Add (CreateLevelData (33554, 33558));
					// The Warriors.HP base is added as it stands; its step and cap come from XQ.C.
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Mercenary);
					StepValues.Add (ZP.D (XQ.C (33579)));
					CapValues.Add (ZP.D (XQ.C (33583)));
					StatTypes.Add ((EStatType)XQ.C (33587));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33591, 33595));
					SecondaryLevelData.Add (CreateLevelData (33616, 33620));
					TertiaryLevelData.Add (CreateLevelData (33641, 33645));
					// The damage base is the MercenaryMax entry, added without ZP.D, and its step
					// is read through XQ.csv.
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMax);
					StepValues.Add (ZP.D (XQ.csv (33666)));
					CapValues.Add (ZP.D (XQ.C (33670)));
					StatTypes.Add ((EStatType)XQ.C (33674));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33678, 33682));
					SecondaryLevelData.Add (CreateLevelData (33703, 33707));
					TertiaryLevelData.Add (CreateLevelData (33728, 33732));
					// The speed base is added as it stands, and its step also comes from XQ.csv. A
					// warrior block therefore has two XQ.csv steps where a production building has
					// one.
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Mercenary);
					StepValues.Add (ZP.D (XQ.csv (33753)));
					CapValues.Add (ZP.D (XQ.C (33757)));
					StatTypes.Add ((EStatType)XQ.C (33761));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33765, 33769));
					SecondaryLevelData.Add (CreateLevelData (33790, 33794));
					TertiaryLevelData.Add (CreateLevelData (33815, 33819));
					// Cost is wrapped in ZP.D, the same as the last base of every other case.
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Mercenary));
					StepValues.Add (ZP.D (XQ.C (33840)));
					CapValues.Add (ZP.D (XQ.C (33844)));
					break;
				// Knight follows the warrior layout with the Knight constants and the KnightMax
				// damage entry. Its text keys match Mercenary's, so the two carry the same stat
				// names and labels.
				case EMarketplaceItem.Warrior_Knight:
					Title = localization.C (WQ.C (31655));
					Description = localization.C (WQ.C (31670));
					FirstSetting = XQ.C (33848);
					SecondSetting = XQ.C (33852);
					ThirdSetting = XQ.C (33856);
					StatTypes.Add ((EStatType)XQ.C (33860));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33864, 33868));
					SecondaryLevelData.Add (CreateLevelData (33889, 33893));
					TertiaryLevelData.Add (CreateLevelData (33914, 33918));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Knight);
					StepValues.Add (ZP.D (XQ.C (33939)));
					CapValues.Add (ZP.D (XQ.C (33943)));
					StatTypes.Add ((EStatType)XQ.C (33947));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (33951, 33955));
					SecondaryLevelData.Add (CreateLevelData (33976, 33980));
					TertiaryLevelData.Add (CreateLevelData (34001, 34005));
					// The KnightMax damage base is added without ZP.D, and its step again comes
					// from XQ.csv.
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.KnightMax);
					StepValues.Add (ZP.D (XQ.csv (34026)));
					CapValues.Add (ZP.D (XQ.C (34030)));
					StatTypes.Add ((EStatType)XQ.C (34034));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34038, 34042));
					SecondaryLevelData.Add (CreateLevelData (34063, 34067));
					TertiaryLevelData.Add (CreateLevelData (34088, 34092));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Knight);
					StepValues.Add (ZP.D (XQ.csv (34113)));
					CapValues.Add (ZP.D (XQ.C (34117)));
					StatTypes.Add ((EStatType)XQ.C (34121));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34125, 34129));
					SecondaryLevelData.Add (CreateLevelData (34150, 34154));
					TertiaryLevelData.Add (CreateLevelData (34175, 34179));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Knight));
					StepValues.Add (ZP.D (XQ.C (34200)));
					CapValues.Add (ZP.D (XQ.C (34204)));
					break;
				// Paladin follows the warrior layout with the Paladin constants and the PaladinMax
				// damage entry, keeping the shared warrior text keys.
				case EMarketplaceItem.Warrior_Paladin:
					Title = localization.C (WQ.C (31707));
					Description = localization.C (WQ.C (31724));
					FirstSetting = XQ.C (34208);
					SecondSetting = XQ.C (34212);
					ThirdSetting = XQ.C (34216);
					StatTypes.Add ((EStatType)XQ.C (34220));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34224, 34228));
					SecondaryLevelData.Add (CreateLevelData (34249, 34253));
					TertiaryLevelData.Add (CreateLevelData (34274, 34278));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Paladin);
					StepValues.Add (ZP.D (XQ.C (34299)));
					CapValues.Add (ZP.D (XQ.C (34303)));
					StatTypes.Add ((EStatType)XQ.C (34307));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34311, 34315));
					SecondaryLevelData.Add (CreateLevelData (34336, 34340));
					TertiaryLevelData.Add (CreateLevelData (34361, 34365));
					// The PaladinMax damage base is added as it stands; its step key 34386 is read
					// through XQ.csv.
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMax);
					StepValues.Add (ZP.D (XQ.csv (34386)));
					CapValues.Add (ZP.D (XQ.C (34390)));
					StatTypes.Add ((EStatType)XQ.C (34394));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34398, 34402));
					SecondaryLevelData.Add (CreateLevelData (34423, 34427));
					TertiaryLevelData.Add (CreateLevelData (34448, 34452));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Paladin);
					StepValues.Add (ZP.D (XQ.csv (34473)));
					CapValues.Add (ZP.D (XQ.C (34477)));
					StatTypes.Add ((EStatType)XQ.C (34481));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34485, 34489));
					SecondaryLevelData.Add (CreateLevelData (34510, 34514));
					TertiaryLevelData.Add (CreateLevelData (34535, 34539));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Paladin));
					StepValues.Add (ZP.D (XQ.C (34560)));
					CapValues.Add (ZP.D (XQ.C (34564)));
					break;
				// ChiefPaladin follows the warrior layout with the ChiefPaladin constants and the
				// ChiefPaladinMax damage entry.
				case EMarketplaceItem.Warrior_ChiefPaladin:
					Title = localization.C (WQ.C (31763));
					Description = localization.C (WQ.C (31790));
					FirstSetting = XQ.C (34568);
					SecondSetting = XQ.C (34572);
					ThirdSetting = XQ.C (34576);
					StatTypes.Add ((EStatType)XQ.C (34580));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34584, 34588));
					SecondaryLevelData.Add (CreateLevelData (34609, 34613));
					TertiaryLevelData.Add (CreateLevelData (34634, 34638));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.ChiefPaladin);
					StepValues.Add (ZP.D (XQ.C (34659)));
					CapValues.Add (ZP.D (XQ.C (34663)));
					StatTypes.Add ((EStatType)XQ.C (34667));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34671, 34675));
					SecondaryLevelData.Add (CreateLevelData (34696, 34700));
					TertiaryLevelData.Add (CreateLevelData (34721, 34725));
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMax);
					StepValues.Add (ZP.D (XQ.csv (34746)));
					CapValues.Add (ZP.D (XQ.C (34750)));
					StatTypes.Add ((EStatType)XQ.C (34754));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34758, 34762));
					SecondaryLevelData.Add (CreateLevelData (34783, 34787));
					TertiaryLevelData.Add (CreateLevelData (34808, 34812));
					// The speed base for ChiefPaladin is added as it stands, with an XQ.csv step
					// from key 34833.
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.ChiefPaladin);
					StepValues.Add (ZP.D (XQ.csv (34833)));
					CapValues.Add (ZP.D (XQ.C (34837)));
					StatTypes.Add ((EStatType)XQ.C (34841));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34845, 34849));
					SecondaryLevelData.Add (CreateLevelData (34870, 34874));
					TertiaryLevelData.Add (CreateLevelData (34895, 34899));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.ChiefPaladin));
					StepValues.Add (ZP.D (XQ.C (34920)));
					CapValues.Add (ZP.D (XQ.C (34924)));
					break;
				// Tower layout, shared by CannonTower, ScoutTower and PoisonTower. It uses the
				// building HP text keys 30797/30814/30845, the warrior damage text keys
				// 31483/31496/31523, the range text keys 31907/31918/31943 and then the cost stat.
				// The damage and range bases come from LevelObjs.Weapons rather than Warriors, and
				// both of their steps are read through XQ.csv.
				case EMarketplaceItem.Building_GuardTower:
					Title = localization.C (WQ.C (31839));
					Description = localization.C (WQ.C (31862));
					FirstSetting = XQ.C (34928);
					SecondSetting = XQ.C (34932);
					ThirdSetting = XQ.C (34936);
					StatTypes.Add ((EStatType)XQ.C (34940));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (34944, 34948));
					SecondaryLevelData.Add (CreateLevelData (34969, 34973));
					TertiaryLevelData.Add (CreateLevelData (34994, 34998));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.GuardTower);
					StepValues.Add (ZP.D (XQ.C (35019)));
					CapValues.Add (ZP.D (XQ.C (35023)));
					StatTypes.Add ((EStatType)XQ.C (35027));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35031, 35035));
					SecondaryLevelData.Add (CreateLevelData (35056, 35060));
					TertiaryLevelData.Add (CreateLevelData (35081, 35085));
					// The GuardTowerMax base from LevelObjs.Weapons.Damage is added as it stands.
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMax);
					StepValues.Add (ZP.D (XQ.csv (35106)));
					CapValues.Add (ZP.D (XQ.C (35110)));
					StatTypes.Add ((EStatType)XQ.C (35114));
					StatNames.Add (localization.C (WQ.C (31907)));
					StatDescriptions.Add (localization.C (WQ.C (31918)));
					StatHints.Add (localization.C (WQ.C (31943)));
					StatLabels.Add (localization.C (WQ.C (31907)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35118, 35122));
					SecondaryLevelData.Add (CreateLevelData (35143, 35147));
					TertiaryLevelData.Add (CreateLevelData (35168, 35172));
					// The range base is added as it stands. Only the tower cases use the 31907
					// text keys.
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Range.GuardTower);
					StepValues.Add (ZP.D (XQ.csv (35193)));
					CapValues.Add (ZP.D (XQ.C (35197)));
					StatTypes.Add ((EStatType)XQ.C (35201));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35205, 35209));
					SecondaryLevelData.Add (CreateLevelData (35230, 35234));
					TertiaryLevelData.Add (CreateLevelData (35255, 35259));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.GuardTower));
					StepValues.Add (ZP.D (XQ.C (35280)));
					CapValues.Add (ZP.D (XQ.C (35284)));
					break;
				// CannonTower repeats the GuardTower shape with the CannonTower constants and the
				// CannonTowerMax damage entry.
				case EMarketplaceItem.Building_CannonTower:
					Title = localization.C (WQ.C (31990));
					Description = localization.C (WQ.C (32015));
					FirstSetting = XQ.C (35288);
					SecondSetting = XQ.C (35292);
					ThirdSetting = XQ.C (35296);
					StatTypes.Add ((EStatType)XQ.C (35300));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35304, 35308));
					SecondaryLevelData.Add (CreateLevelData (35329, 35333));
					TertiaryLevelData.Add (CreateLevelData (35354, 35358));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.CannonTower);
					StepValues.Add (ZP.D (XQ.C (35379)));
					CapValues.Add (ZP.D (XQ.C (35383)));
					StatTypes.Add ((EStatType)XQ.C (35387));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35391, 35395));
					SecondaryLevelData.Add (CreateLevelData (35416, 35420));
					TertiaryLevelData.Add (CreateLevelData (35441, 35445));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMax);
					StepValues.Add (ZP.D (XQ.csv (35466)));
					CapValues.Add (ZP.D (XQ.C (35470)));
					StatTypes.Add ((EStatType)XQ.C (35474));
					StatNames.Add (localization.C (WQ.C (31907)));
					StatDescriptions.Add (localization.C (WQ.C (31918)));
					StatHints.Add (localization.C (WQ.C (31943)));
					StatLabels.Add (localization.C (WQ.C (31907)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35478, 35482));
					SecondaryLevelData.Add (CreateLevelData (35503, 35507));
					TertiaryLevelData.Add (CreateLevelData (35528, 35532));
					// The range base for CannonTower comes from LevelObjs.Weapons.Range, with an
					// XQ.csv step from key 35553.
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Range.CannonTower);
					StepValues.Add (ZP.D (XQ.csv (35553)));
					CapValues.Add (ZP.D (XQ.C (35557)));
					StatTypes.Add ((EStatType)XQ.C (35561));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35565, 35569));
					SecondaryLevelData.Add (CreateLevelData (35590, 35594));
					TertiaryLevelData.Add (CreateLevelData (35615, 35619));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.CannonTower));
					StepValues.Add (ZP.D (XQ.C (35640)));
					CapValues.Add (ZP.D (XQ.C (35644)));
					break;
				// MainCamp uses the production layout, but its second stat's base is
				// Production.ChaosFood.MainCamp. Its text keys are still the 30909 set that Castle
				// and Cottage use for OrderFood, so both food stats carry the same name,
				// description, hint and label.
				case EMarketplaceItem.Building_MainCamp:
					Title = localization.C (WQ.C (32062));
					Description = localization.C (WQ.C (32079));
					FirstSetting = XQ.C (35648);
					SecondSetting = XQ.C (35652);
					ThirdSetting = XQ.C (35656);
					StatTypes.Add ((EStatType)XQ.C (35660));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35664, 35668));
					SecondaryLevelData.Add (CreateLevelData (35689, 35693));
					TertiaryLevelData.Add (CreateLevelData (35714, 35718));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.MainCamp);
					StepValues.Add (ZP.D (XQ.C (35739)));
					CapValues.Add (ZP.D (XQ.C (35743)));
					StatTypes.Add ((EStatType)XQ.C (35747));
					StatNames.Add (localization.C (WQ.C (30909)));
					StatDescriptions.Add (localization.C (WQ.C (30918)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (30909)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35751, 35755));
					SecondaryLevelData.Add (CreateLevelData (35776, 35780));
					TertiaryLevelData.Add (CreateLevelData (35801, 35805));
					// ChaosFood.MainCamp is wrapped in ZP.D, like the OrderFood bases in the
					// Castle and Cottage cases.
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.ChaosFood.MainCamp));
					StepValues.Add (ZP.D (XQ.C (35826)));
					CapValues.Add (ZP.D (XQ.C (35830)));
					StatTypes.Add ((EStatType)XQ.C (35834));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35838, 35842));
					SecondaryLevelData.Add (CreateLevelData (35863, 35867));
					TertiaryLevelData.Add (CreateLevelData (35888, 35892));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.MainCamp);
					StepValues.Add (ZP.D (XQ.csv (35913)));
					CapValues.Add (ZP.D (XQ.C (35917)));
					StatTypes.Add ((EStatType)XQ.C (35921));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (35925, 35929));
					SecondaryLevelData.Add (CreateLevelData (35950, 35954));
					TertiaryLevelData.Add (CreateLevelData (35975, 35979));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.MainCamp));
					StepValues.Add (ZP.D (XQ.C (36000)));
					CapValues.Add (ZP.D (XQ.C (36004)));
					break;
				// Building_Butchery reads every base from constants named Slaughterhouse,
				// including ChaosFood.Slaughterhouse for its second stat. If either the item name
				// or the constant names change, the other side has to be checked.
				case EMarketplaceItem.Building_Butchery:
					Title = localization.C (WQ.C (32118));
					Description = localization.C (WQ.C (32139));
					FirstSetting = XQ.C (36008);
					SecondSetting = XQ.C (36012);
					ThirdSetting = XQ.C (36016);
					StatTypes.Add ((EStatType)XQ.C (36020));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36024, 36028));
					SecondaryLevelData.Add (CreateLevelData (36049, 36053));
					TertiaryLevelData.Add (CreateLevelData (36074, 36078));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.Slaughterhouse);
					StepValues.Add (ZP.D (XQ.C (36099)));
					CapValues.Add (ZP.D (XQ.C (36103)));
					StatTypes.Add ((EStatType)XQ.C (36107));
					StatNames.Add (localization.C (WQ.C (30909)));
					StatDescriptions.Add (localization.C (WQ.C (30918)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (30909)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36111, 36115));
					SecondaryLevelData.Add (CreateLevelData (36136, 36140));
					TertiaryLevelData.Add (CreateLevelData (36161, 36165));
					// The ChaosFood.Slaughterhouse base goes through ZP.D and sits under the
					// shared 30909 food text keys, as in MainCamp.
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.ChaosFood.Slaughterhouse));
					StepValues.Add (ZP.D (XQ.C (36186)));
					CapValues.Add (ZP.D (XQ.C (36190)));
					StatTypes.Add ((EStatType)XQ.C (36194));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36198, 36202));
					SecondaryLevelData.Add (CreateLevelData (36223, 36227));
					TertiaryLevelData.Add (CreateLevelData (36248, 36252));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Slaughterhouse);
					StepValues.Add (ZP.D (XQ.csv (36273)));
					CapValues.Add (ZP.D (XQ.C (36277)));
					StatTypes.Add ((EStatType)XQ.C (36281));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36285, 36289));
					SecondaryLevelData.Add (CreateLevelData (36310, 36314));
					TertiaryLevelData.Add (CreateLevelData (36335, 36339));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.Slaughterhouse));
					StepValues.Add (ZP.D (XQ.C (36360)));
					CapValues.Add (ZP.D (XQ.C (36364)));
					break;
				// Building_Trap reads its bases from SlavesCage constants. Its second stat has its
				// own name and description keys, 32226 and 32235, along with the shared hint
				// 30941.
				case EMarketplaceItem.Building_Trap:
					Title = localization.C (WQ.C (32182));
					Description = localization.C (WQ.C (32193));
					FirstSetting = XQ.C (36368);
					SecondSetting = XQ.C (36372);
					ThirdSetting = XQ.C (36376);
					StatTypes.Add ((EStatType)XQ.C (36380));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36384, 36388));
					SecondaryLevelData.Add (CreateLevelData (36409, 36413));
					TertiaryLevelData.Add (CreateLevelData (36434, 36438));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.SlavesCage);
					StepValues.Add (ZP.D (XQ.C (36459)));
					CapValues.Add (ZP.D (XQ.C (36463)));
					StatTypes.Add ((EStatType)XQ.C (36467));
					StatNames.Add (localization.C (WQ.C (32226)));
					StatDescriptions.Add (localization.C (WQ.C (32235)));
					StatHints.Add (localization.C (WQ.C (30941)));
					StatLabels.Add (localization.C (WQ.C (32226)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36471, 36475));
					SecondaryLevelData.Add (CreateLevelData (36496, 36500));
					TertiaryLevelData.Add (CreateLevelData (36521, 36525));
					// The second base is Production.Rage.SlavesCageNoPrisoner passed through ZP.D,
					// not a food or faith constant.
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Production.Rage.SlavesCageNoPrisoner));
					StepValues.Add (ZP.D (XQ.C (36546)));
					CapValues.Add (ZP.D (XQ.C (36550)));
					StatTypes.Add ((EStatType)XQ.C (36554));
					StatNames.Add (localization.C (WQ.C (30986)));
					StatDescriptions.Add (localization.C (WQ.C (31007)));
					StatHints.Add (localization.C (WQ.C (31042)));
					StatLabels.Add (localization.C (WQ.C (30986)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36558, 36562));
					SecondaryLevelData.Add (CreateLevelData (36583, 36587));
					TertiaryLevelData.Add (CreateLevelData (36608, 36612));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.SlavesCage);
					StepValues.Add (ZP.D (XQ.csv (36633)));
					CapValues.Add (ZP.D (XQ.C (36637)));
					StatTypes.Add ((EStatType)XQ.C (36641));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36645, 36649));
					SecondaryLevelData.Add (CreateLevelData (36670, 36674));
					TertiaryLevelData.Add (CreateLevelData (36695, 36699));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.SlavesCage));
					StepValues.Add (ZP.D (XQ.C (36720)));
					CapValues.Add (ZP.D (XQ.C (36724)));
					break;
				// Goblin follows the warrior layout with the Goblin constants and the GoblinMax
				// damage entry.
				case EMarketplaceItem.Warrior_Goblin:
					Title = localization.C (WQ.C (32258));
					Description = localization.C (WQ.C (32273));
					FirstSetting = XQ.C (36728);
					SecondSetting = XQ.C (36732);
					ThirdSetting = XQ.C (36736);
					StatTypes.Add ((EStatType)XQ.C (36740));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36744, 36748));
					SecondaryLevelData.Add (CreateLevelData (36769, 36773));
					TertiaryLevelData.Add (CreateLevelData (36794, 36798));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Goblin);
					StepValues.Add (ZP.D (XQ.C (36819)));
					CapValues.Add (ZP.D (XQ.C (36823)));
					StatTypes.Add ((EStatType)XQ.C (36827));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36831, 36835));
					SecondaryLevelData.Add (CreateLevelData (36856, 36860));
					TertiaryLevelData.Add (CreateLevelData (36881, 36885));
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMax);
					StepValues.Add (ZP.D (XQ.csv (36906)));
					CapValues.Add (ZP.D (XQ.C (36910)));
					StatTypes.Add ((EStatType)XQ.C (36914));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (36918, 36922));
					SecondaryLevelData.Add (CreateLevelData (36943, 36947));
					TertiaryLevelData.Add (CreateLevelData (36968, 36972));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Goblin);
					StepValues.Add (ZP.D (XQ.csv (36993)));
					CapValues.Add (ZP.D (XQ.C (36997)));
					StatTypes.Add ((EStatType)XQ.C (37001));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37005, 37009));
					SecondaryLevelData.Add (CreateLevelData (37030, 37034));
					TertiaryLevelData.Add (CreateLevelData (37055, 37059));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Goblin));
					StepValues.Add (ZP.D (XQ.C (37080)));
					CapValues.Add (ZP.D (XQ.C (37084)));
					break;
				// Orc follows the warrior layout with the Orc constants and the OrcMax damage
				// entry.
				case EMarketplaceItem.Warrior_Orc:
					Title = localization.C (WQ.C (32310));
					Description = localization.C (WQ.C (32319));
					FirstSetting = XQ.C (37088);
					SecondSetting = XQ.C (37092);
					ThirdSetting = XQ.C (37096);
					StatTypes.Add ((EStatType)XQ.C (37100));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37104, 37108));
					SecondaryLevelData.Add (CreateLevelData (37129, 37133));
					TertiaryLevelData.Add (CreateLevelData (37154, 37158));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Orc);
					StepValues.Add (ZP.D (XQ.C (37179)));
					CapValues.Add (ZP.D (XQ.C (37183)));
					StatTypes.Add ((EStatType)XQ.C (37187));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37191, 37195));
					SecondaryLevelData.Add (CreateLevelData (37216, 37220));
					TertiaryLevelData.Add (CreateLevelData (37241, 37245));
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.OrcMax);
					StepValues.Add (ZP.D (XQ.csv (37266)));
					CapValues.Add (ZP.D (XQ.C (37270)));
					StatTypes.Add ((EStatType)XQ.C (37274));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37278, 37282));
					SecondaryLevelData.Add (CreateLevelData (37303, 37307));
					TertiaryLevelData.Add (CreateLevelData (37328, 37332));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Orc);
					StepValues.Add (ZP.D (XQ.csv (37353)));
					CapValues.Add (ZP.D (XQ.C (37357)));
					StatTypes.Add ((EStatType)XQ.C (37361));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37365, 37369));
					SecondaryLevelData.Add (CreateLevelData (37390, 37394));
					TertiaryLevelData.Add (CreateLevelData (37415, 37419));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Orc));
					StepValues.Add (ZP.D (XQ.C (37440)));
					CapValues.Add (ZP.D (XQ.C (37444)));
					break;
				// Mutant follows the warrior layout with the Mutant constants and the MutantMax
				// damage entry.
				case EMarketplaceItem.Warrior_Mutant:
					Title = localization.C (WQ.C (32350));
					Description = localization.C (WQ.C (32365));
					FirstSetting = XQ.C (37448);
					SecondSetting = XQ.C (37452);
					ThirdSetting = XQ.C (37456);
					StatTypes.Add ((EStatType)XQ.C (37460));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37464, 37468));
					SecondaryLevelData.Add (CreateLevelData (37489, 37493));
					TertiaryLevelData.Add (CreateLevelData (37514, 37518));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.Mutant);
					StepValues.Add (ZP.D (XQ.C (37539)));
					CapValues.Add (ZP.D (XQ.C (37543)));
					StatTypes.Add ((EStatType)XQ.C (37547));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37551, 37555));
					SecondaryLevelData.Add (CreateLevelData (37576, 37580));
					TertiaryLevelData.Add (CreateLevelData (37601, 37605));
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.MutantMax);
					StepValues.Add (ZP.D (XQ.csv (37626)));
					CapValues.Add (ZP.D (XQ.C (37630)));
					StatTypes.Add ((EStatType)XQ.C (37634));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37638, 37642));
					SecondaryLevelData.Add (CreateLevelData (37663, 37667));
					TertiaryLevelData.Add (CreateLevelData (37688, 37692));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.Mutant);
					StepValues.Add (ZP.D (XQ.csv (37713)));
					CapValues.Add (ZP.D (XQ.C (37717)));
					StatTypes.Add ((EStatType)XQ.C (37721));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37725, 37729));
					SecondaryLevelData.Add (CreateLevelData (37750, 37754));
					TertiaryLevelData.Add (CreateLevelData (37775, 37779));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.Mutant));
					StepValues.Add (ZP.D (XQ.C (37800)));
					CapValues.Add (ZP.D (XQ.C (37804)));
					break;
				// SuperMutant follows the warrior layout with the SuperMutant constants and the
				// SuperMutantMax damage entry.
				case EMarketplaceItem.Warrior_SuperMutant:
					Title = localization.C (WQ.C (32402));
					Description = localization.C (WQ.C (32427));
					FirstSetting = XQ.C (37808);
					SecondSetting = XQ.C (37812);
					ThirdSetting = XQ.C (37816);
					StatTypes.Add ((EStatType)XQ.C (37820));
					StatNames.Add (localization.C (WQ.C (31394)));
					StatDescriptions.Add (localization.C (WQ.C (31407)));
					StatHints.Add (localization.C (WQ.C (31434)));
					StatLabels.Add (localization.C (WQ.C (31394)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37824, 37828));
					SecondaryLevelData.Add (CreateLevelData (37849, 37853));
					TertiaryLevelData.Add (CreateLevelData (37874, 37878));
					BaseValues.Add (Global.Consts.Battle.Warriors.HP.SuperMutant);
					StepValues.Add (ZP.D (XQ.C (37899)));
					CapValues.Add (ZP.D (XQ.C (37903)));
					StatTypes.Add ((EStatType)XQ.C (37907));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37911, 37915));
					SecondaryLevelData.Add (CreateLevelData (37936, 37940));
					TertiaryLevelData.Add (CreateLevelData (37961, 37965));
					BaseValues.Add (Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMax);
					StepValues.Add (ZP.D (XQ.csv (37986)));
					CapValues.Add (ZP.D (XQ.C (37990)));
					StatTypes.Add ((EStatType)XQ.C (37994));
					StatNames.Add (localization.C (WQ.C (31572)));
					StatDescriptions.Add (localization.C (WQ.C (31583)));
					StatHints.Add (localization.C (WQ.C (31608)));
					StatLabels.Add (localization.C (WQ.C (31572)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (37998, 38002));
					SecondaryLevelData.Add (CreateLevelData (38023, 38027));
					TertiaryLevelData.Add (CreateLevelData (38048, 38052));
					BaseValues.Add (Global.Consts.Battle.Warriors.Speed.SuperMutant);
					StepValues.Add (ZP.D (XQ.csv (38073)));
					CapValues.Add (ZP.D (XQ.C (38077)));
					StatTypes.Add ((EStatType)XQ.C (38081));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38085, 38089));
					SecondaryLevelData.Add (CreateLevelData (38110, 38114));
					TertiaryLevelData.Add (CreateLevelData (38135, 38139));
					BaseValues.Add (ZP.D (Global.Consts.Battle.Warriors.Cost.SuperMutant));
					StepValues.Add (ZP.D (XQ.C (38160)));
					CapValues.Add (ZP.D (XQ.C (38164)));
					break;
				// ScoutTower repeats the tower shape with the ScoutTower constants and the
				// ScoutTowerMax damage entry.
				case EMarketplaceItem.Building_ScoutTower:
					Title = localization.C (WQ.C (32474));
					Description = localization.C (WQ.C (32497));
					FirstSetting = XQ.C (38168);
					SecondSetting = XQ.C (38172);
					ThirdSetting = XQ.C (38176);
					StatTypes.Add ((EStatType)XQ.C (38180));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38184, 38188));
					SecondaryLevelData.Add (CreateLevelData (38209, 38213));
					TertiaryLevelData.Add (CreateLevelData (38234, 38238));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.ScoutTower);
					StepValues.Add (ZP.D (XQ.C (38259)));
					CapValues.Add (ZP.D (XQ.C (38263)));
					StatTypes.Add ((EStatType)XQ.C (38267));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38271, 38275));
					SecondaryLevelData.Add (CreateLevelData (38296, 38300));
					TertiaryLevelData.Add (CreateLevelData (38321, 38325));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMax);
					StepValues.Add (ZP.D (XQ.csv (38346)));
					CapValues.Add (ZP.D (XQ.C (38350)));
					StatTypes.Add ((EStatType)XQ.C (38354));
					StatNames.Add (localization.C (WQ.C (31907)));
					StatDescriptions.Add (localization.C (WQ.C (31918)));
					StatHints.Add (localization.C (WQ.C (31943)));
					StatLabels.Add (localization.C (WQ.C (31907)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38358, 38362));
					SecondaryLevelData.Add (CreateLevelData (38383, 38387));
					TertiaryLevelData.Add (CreateLevelData (38408, 38412));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Range.ScoutTower);
					StepValues.Add (ZP.D (XQ.csv (38433)));
					CapValues.Add (ZP.D (XQ.C (38437)));
					StatTypes.Add ((EStatType)XQ.C (38441));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38445, 38449));
					SecondaryLevelData.Add (CreateLevelData (38470, 38474));
					TertiaryLevelData.Add (CreateLevelData (38495, 38499));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.ScoutTower));
					StepValues.Add (ZP.D (XQ.C (38520)));
					CapValues.Add (ZP.D (XQ.C (38524)));
					break;
				// PoisonTower repeats the tower shape with the PoisonTower constants and the
				// PoisonTowerMax damage entry.
				case EMarketplaceItem.Building_PoisonTower:
					Title = localization.C (WQ.C (32542));
					Description = localization.C (WQ.C (32567));
					FirstSetting = XQ.C (38528);
					SecondSetting = XQ.C (38532);
					ThirdSetting = XQ.C (38536);
					StatTypes.Add ((EStatType)XQ.C (38540));
					StatNames.Add (localization.C (WQ.C (30797)));
					StatDescriptions.Add (localization.C (WQ.C (30814)));
					StatHints.Add (localization.C (WQ.C (30845)));
					StatLabels.Add (localization.C (WQ.C (30797)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38544, 38548));
					SecondaryLevelData.Add (CreateLevelData (38569, 38573));
					TertiaryLevelData.Add (CreateLevelData (38594, 38598));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.HP.PoisonTower);
					StepValues.Add (ZP.D (XQ.C (38619)));
					CapValues.Add (ZP.D (XQ.C (38623)));
					StatTypes.Add ((EStatType)XQ.C (38627));
					StatNames.Add (localization.C (WQ.C (31483)));
					StatDescriptions.Add (localization.C (WQ.C (31496)));
					StatHints.Add (localization.C (WQ.C (31523)));
					StatLabels.Add (localization.C (WQ.C (31483)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38631, 38635));
					SecondaryLevelData.Add (CreateLevelData (38656, 38660));
					TertiaryLevelData.Add (CreateLevelData (38681, 38685));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMax);
					StepValues.Add (ZP.D (XQ.csv (38706)));
					CapValues.Add (ZP.D (XQ.C (38710)));
					StatTypes.Add ((EStatType)XQ.C (38714));
					StatNames.Add (localization.C (WQ.C (31907)));
					StatDescriptions.Add (localization.C (WQ.C (31918)));
					StatHints.Add (localization.C (WQ.C (31943)));
					StatLabels.Add (localization.C (WQ.C (31907)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38718, 38722));
					SecondaryLevelData.Add (CreateLevelData (38743, 38747));
					TertiaryLevelData.Add (CreateLevelData (38768, 38772));
					BaseValues.Add (Global.Consts.Battle.LevelObjs.Weapons.Range.PoisonTower);
					StepValues.Add (ZP.D (XQ.csv (38793)));
					CapValues.Add (ZP.D (XQ.C (38797)));
					StatTypes.Add ((EStatType)XQ.C (38801));
					StatNames.Add (localization.C (WQ.C (31099)));
					StatDescriptions.Add (localization.C (WQ.C (31110)));
					StatHints.Add (localization.C (WQ.C (31135)));
					StatLabels.Add (localization.C (WQ.C (31099)) + WQ.C (30898));
					PrimaryLevelData.Add (CreateLevelData (38805, 38809));
					SecondaryLevelData.Add (CreateLevelData (38830, 38834));
					TertiaryLevelData.Add (CreateLevelData (38855, 38859));
					BaseValues.Add (ZP.D (Global.Consts.Battle.LevelObjs.Cost.PoisonTower));
					StepValues.Add (ZP.D (XQ.C (38880)));
					CapValues.Add (ZP.D (XQ.C (38884)));
					// Last case. An item value outside these eighteen leaves the switch with
					// nothing set or appended.
					break;
			}
		}
	}
}
