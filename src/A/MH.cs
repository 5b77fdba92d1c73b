/*
 * Builds the default achievement set: one Achievement for each Order and Chaos mission enum member
 * registered below, each with a localized title and description, a reward and a Game Center id,
 * stored in a new OH keyed by its enum value. C(WM) creates the empty OH, then C(OH, WM) fills the
 * Order side and D(OH, WM) the Chaos side. Both call the generic C<T>, which derives the
 * localization keys from the side name and the enum's integer value plus an offset, then hands the
 * finished Achievement to OH.C<T>. The WM is only read through its C(string) lookup, while the OH
 * is filled in place. Passing the same OH through C(OH, WM) or D a second time re-adds existing
 * keys, and Dictionary.Add then throws.
 */
using System;

namespace A {
	/// <summary>
	/// Stateless: every method works only on the OH and WM passed in, so one WM can serve several
	/// collections.
	/// </summary>
	public static class MH {
		/// <summary>
		/// Registers one achievement. Convert.ToInt32 reads the enum member's underlying integer,
		/// which is why T must be a struct that implements IConvertible. The offset from
		/// XQ.C(24192) is then added to it. For side Order, an enum value v and an offset k give
		/// the prefix "Order_" followed by the number v+k. The title key is that prefix plus
		/// "Title", and the description key is that prefix plus "Description".
		/// </summary>
		public static void C<T>(OH collection, WM localization, ESide side, EAchievmentGroup group, T type , Int32 reward , String gameCenterId ) where T : struct , IConvertible {
			// Both sides share this single offset. Renumbering an enum or changing the offset
			// therefore moves every derived localization key for that enum, and the WM entries
			// must move with it.
			int number = Convert.ToInt32(type) + XQ.C( 24192 );
			// ESide is joined through the enum's ToString, so it contributes its member name, such
			// as Order or Chaos, not its number. Nothing sits between the underscore and the
			// number, and nothing sits between the number and the Title or Description suffix.
			string prefix = side + "_" + number;
			string prefabName = prefix + "Title";
			// Whatever WM.C returns for a key it lacks is stored unchanged as the title. No check
			// or fallback happens here, and the same holds for the description below.
			string title = localization.C( prefabName );
			string prefabName2 = prefix + "Description";
			string desc = localization.C( prefabName2 );
			// The Achievement's type string is type.ToString(), the enum member name such as
			// FinishedMission1. That is a different string from the numeric prefix used for the
			// localization keys, so renaming a member changes this value but not the keys.
			Achievement value = new Achievement( side , type.ToString() , group , reward , title , desc , gameCenterId );
			// OH.C<T> sets the achievement's back-reference to the collection and stores it in the
			// dictionary matching T.
			collection.C<T>( type , value );
		}

		/// <summary>
		/// Registers every Order achievement, 50 calls in all. FinishedMission1 to
		/// FinishedMission33 and the epilog go into MissionOrder, four missions go into
		/// MissionSurvival, and twelve go into MissionOrderChallenge. Every call passes
		/// ESide.Order, so all their localization keys begin with Order_. Each reward is a separate
		/// XQ.C value.
		/// </summary>
		public static void C( OH collection , WM localization )
		{
			// The first Order mission reports under the Game Center id finish_tutorial. From
			// FinishedMission2 onward the id number is therefore one below the mission number:
			// FinishedMission2 reports as finish_level_01, and FinishedMission32 as
			// finish_level_31.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission1 , XQ.C( 24208 ) , "finish_tutorial" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission2 , XQ.C( 24224 ) , "finish_level_01" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission3 , XQ.C( 24240 ) , "finish_level_02" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission4 , XQ.C( 24256 ) , "finish_level_03" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission5 , XQ.C( 24272 ) , "finish_level_04" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission6 , XQ.C( 24288 ) , "finish_level_05" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission7 , XQ.C( 24304 ) , "finish_level_06" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission8 , XQ.C( 24320 ) , "finish_level_07" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission9 , XQ.C( 24336 ) , "finish_level_08" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission10 , XQ.C( 24352 ) , "finish_level_09" );
			// FinishedMission11 pairs with finish_level_10. Keep this one-step shift in mind when
			// adding or moving a numbered Order mission, because the Game Center id is passed
			// verbatim and is never derived from the enum.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission11 , XQ.C( 24368 ) , "finish_level_10" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission12 , XQ.C( 24384 ) , "finish_level_11" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission13 , XQ.C( 24400 ) , "finish_level_12" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission14 , XQ.C( 24416 ) , "finish_level_13" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission15 , XQ.C( 24432 ) , "finish_level_14" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission16 , XQ.C( 24448 ) , "finish_level_15" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission17 , XQ.C( 24464 ) , "finish_level_16" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission18 , XQ.C( 24480 ) , "finish_level_17" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission19 , XQ.C( 24496 ) , "finish_level_18" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission20 , XQ.C( 24512 ) , "finish_level_19" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission21 , XQ.C( 24528 ) , "finish_level_20" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission22 , XQ.C( 24544 ) , "finish_level_21" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission23 , XQ.C( 24560 ) , "finish_level_22" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission24 , XQ.C( 24576 ) , "finish_level_23" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission25 , XQ.C( 24592 ) , "finish_level_24" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission26 , XQ.C( 24608 ) , "finish_level_25" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission27 , XQ.C( 24624 ) , "finish_level_26" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission28 , XQ.C( 24640 ) , "finish_level_27" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission29 , XQ.C( 24656 ) , "finish_level_28" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission30 , XQ.C( 24672 ) , "finish_level_29" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission31 , XQ.C( 24688 ) , "finish_level_30" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission32 , XQ.C( 24704 ) , "finish_level_31" );
			// FinishedMission33 leaves the numbered id pattern and reports as finish_level_heavy,
			// while it stays in the MissionOrder group.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMission33 , XQ.C( 24720 ) , "finish_level_heavy" );
			// The epilog also stays in MissionOrder. C(EAchievmentGroup) on OH therefore returns
			// it together with the numbered missions.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrder , EOrderAchievementType.FinishedMissionEpilog , XQ.C( 24736 ) , "finish_level_cake_and_kill" );
			// The Order achievements switch to the MissionSurvival group from here. They still use
			// EOrderAchievementType and the Order dictionary. OH.C(EAchievmentGroup) finds them
			// only if Achievement.GetSideForGroup maps this group to Order; any other answer sends
			// it to the Chaos dictionary.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionSurvival , EOrderAchievementType.FinishedMissionMeatCanon , XQ.C( 24752 ) , "finish_level_meat_canon" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionSurvival , EOrderAchievementType.FinishedMissionKrampusCake , XQ.C( 24768 ) , "finish_level_krampus_cake" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionSurvival , EOrderAchievementType.FinishedMissionShakyMove , XQ.C( 24784 ) , "finish_level_shaky_move" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionSurvival , EOrderAchievementType.FinishedMissionAngryBelka , XQ.C( 24800 ) , "finish_level_angry_belka" );
			// Twelve challenge missions follow in MissionOrderChallenge. Their ids keep the
			// finish_level_ prefix, followed by a word name rather than a number.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionSoaking , XQ.C( 24816 ) , "finish_level_soaking" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionFrozenFiend , XQ.C( 24832 ) , "finish_level_frozen_fiend" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionApostate , XQ.C( 24848 ) , "finish_level_apostate" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionThiefCatcher , XQ.C( 24864 ) , "finish_level_thief_catcher" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionRunningMan , XQ.C( 24880 ) , "finish_level_running_man" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionRoll , XQ.C( 24896 ) , "finish_level_roll" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionFugitive , XQ.C( 24912 ) , "finish_level_fugitive" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionCookieShock , XQ.C( 24928 ) , "finish_level_cookie_shoock" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionOilChange , XQ.C( 24944 ) , "finish_level_oil_change" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionWarmSmiley , XQ.C( 24960 ) , "finish_level_warm_smiley" );
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionComingSanta , XQ.C( 24976 ) , "finish_level_coming_santa" );
			// Last Order registration. A new Order achievement needs three things: a new
			// EOrderAchievementType member, Title and Description entries under its derived Order_
			// key, and a call here with a Game Center id not used by any other Order entry.
			// OH.C(ESide, bool) adds the ids as dictionary keys and throws on a repeat.
			C<EOrderAchievementType>( collection , localization , ESide.Order , EAchievmentGroup.MissionOrderChallenge , EOrderAchievementType.FinishedMissionRound , XQ.C( 24992 ) , "finish_level_round" );
		}

		/// <summary>
		/// Registers every Chaos achievement in the same way: 48 numbered missions in MissionChaos,
		/// then two in MissionChaosSurvival, 50 calls in all. Unlike the Order list, the numbered
		/// Chaos ids match the mission number, because no tutorial id comes first.
		/// </summary>
		public static void D( OH collection , WM localization )
		{
			// ESide.Chaos makes these keys begin with Chaos_. An Order mission and a Chaos mission
			// with equal enum values therefore still read separate localization strings, even
			// though they share the offset.
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission1 , XQ.C( 25008 ) , "finish_level_01" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission2 , XQ.C( 25024 ) , "finish_level_02" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission3 , XQ.C( 25040 ) , "finish_level_03" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission4 , XQ.C( 25056 ) , "finish_level_04" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission5 , XQ.C( 25072 ) , "finish_level_05" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission6 , XQ.C( 25088 ) , "finish_level_06" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission7 , XQ.C( 25104 ) , "finish_level_07" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission8 , XQ.C( 25120 ) , "finish_level_08" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission9 , XQ.C( 25136 ) , "finish_level_09" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission10 , XQ.C( 25152 ) , "finish_level_10" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission11 , XQ.C( 25168 ) , "finish_level_11" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission12 , XQ.C( 25184 ) , "finish_level_12" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission13 , XQ.C( 25200 ) , "finish_level_13" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission14 , XQ.C( 25216 ) , "finish_level_14" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission15 , XQ.C( 25232 ) , "finish_level_15" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission16 , XQ.C( 25248 ) , "finish_level_16" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission17 , XQ.C( 25264 ) , "finish_level_17" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission18 , XQ.C( 25280 ) , "finish_level_18" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission19 , XQ.C( 25296 ) , "finish_level_19" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission20 , XQ.C( 25312 ) , "finish_level_20" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission21 , XQ.C( 25328 ) , "finish_level_21" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission22 , XQ.C( 25344 ) , "finish_level_22" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission23 , XQ.C( 25360 ) , "finish_level_23" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission24 , XQ.C( 25376 ) , "finish_level_24" );
			// FinishedMission25 reports as finish_level_25. The Chaos numbering stays one-to-one
			// through FinishedMission48.
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission25 , XQ.C( 25392 ) , "finish_level_25" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission26 , XQ.C( 25408 ) , "finish_level_26" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission27 , XQ.C( 25424 ) , "finish_level_27" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission28 , XQ.C( 25440 ) , "finish_level_28" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission29 , XQ.C( 25456 ) , "finish_level_29" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission30 , XQ.C( 25472 ) , "finish_level_30" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission31 , XQ.C( 25488 ) , "finish_level_31" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission32 , XQ.C( 25504 ) , "finish_level_32" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission33 , XQ.C( 25520 ) , "finish_level_33" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission34 , XQ.C( 25536 ) , "finish_level_34" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission35 , XQ.C( 25552 ) , "finish_level_35" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission36 , XQ.C( 25568 ) , "finish_level_36" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission37 , XQ.C( 25584 ) , "finish_level_37" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission38 , XQ.C( 25600 ) , "finish_level_38" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission39 , XQ.C( 25616 ) , "finish_level_39" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission40 , XQ.C( 25632 ) , "finish_level_40" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission41 , XQ.C( 25648 ) , "finish_level_41" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission42 , XQ.C( 25664 ) , "finish_level_42" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission43 , XQ.C( 25680 ) , "finish_level_43" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission44 , XQ.C( 25696 ) , "finish_level_44" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission45 , XQ.C( 25712 ) , "finish_level_45" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission46 , XQ.C( 25728 ) , "finish_level_46" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission47 , XQ.C( 25744 ) , "finish_level_47" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaos , EChaosAchievementType.FinishedMission48 , XQ.C( 25760 ) , "finish_level_48" );
			// The two survival entries change the id prefix to finish_mission_ instead of
			// finish_level_, and they sit in the MissionChaosSurvival group.
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaosSurvival , EChaosAchievementType.FinishedMissionRagga , XQ.C( 25776 ) , "finish_mission_ragga" );
			C<EChaosAchievementType>( collection , localization , ESide.Chaos , EAchievmentGroup.MissionChaosSurvival , EChaosAchievementType.FinishedMissionTorture , XQ.C( 25792 ) , "finish_mission_torture" );
		}

		/// <summary>SharedStateManager's name for C(WM): the default achievements.</summary>
		public static OH GetDefaultAchievementsCollection( WM localization ) { return C( localization ); }

		/// <summary>
		/// Creates a fresh OH on every call, so each caller gets its own dictionaries and its own
		/// Achievement objects. Progress on one collection never shows in another.
		/// </summary>
		public static OH C( WM localization )
		{
			// The new OH has no game, side or unlock handler yet. Those are set later by
			// OH.C(Game, ESide, bool, EventHandler), and an unlock cannot credit rewards before
			// that call.
			OH collection = new OH();
			// Order entries are filled first and Chaos entries second. They land in separate
			// dictionaries, so swapping these two calls changes nothing in either dictionary.
			C( collection , localization );
			D( collection , localization );
			return collection;
		}
	}
}
