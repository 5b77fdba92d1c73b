namespace A {
	using System.Collections.Generic;

	/// <summary>
	/// Holds the battle and the three plans as mutable state shared between the setup call and the
	/// per-turn calls; the properties expose the plans read-only and may return null.
	/// </summary>
	public sealed class OC  {
		/// <summary>
		/// Set only by C(Battle, Game). Both builders and the enchantment setup read it, so they
		/// depend on that assignment happening first.
		/// </summary>
		protected Battle battle;
		/// <summary>
		/// Null before setup, or when the chosen builder found none of hasItem1 to hasItem7 set.
		/// </summary>
		protected WC strategyPlan;
		/// <summary>
		/// Setup leaves this unchanged when the side's flag is false, so after a first setup it
		/// stays null, and after a repeated setup it keeps whatever an earlier call assigned.
		/// </summary>
		protected VC enchantmentPlan;
		/// <summary>
		/// Assigned on both branches of setup, so it is non-null after any completed setup call.
		/// </summary>
		protected ID sidePlan;

		public WC StrategyPlan {
			get {
				return strategyPlan;
			}
		}

		public VC EnchantmentPlan {
			get {
				return enchantmentPlan;
			}
		}

		public ID SidePlan {
			get {
				return sidePlan;
			}
		}

		/// <summary>
		/// Leaves every field null; planning starts only once C(Battle, Game) runs.
		/// </summary>
		public OC() {
		}

		/// <summary>
		/// Returns null or a plan with up to four groups passed in a fixed order: first (hasItem1),
		/// second (hasItem3), third (any of hasItem5, 6, 7) and a final group that is always
		/// passed. Inside a group, options are added in the order the code lists them, each only
		/// when its flag is set. For example, with only hasItem5 true the first two groups are
		/// skipped, the third group gets its one hasItem5 option, and the final group gets its
		/// five-entry hasItem5 option, so plan.D receives two groups.
		/// </summary>
		protected WC BuildOrderPlan(Game game) {
			// Each flag comes from a separate battle.I call made once up front; the rest of the
			// method reads only these locals, so the answers stay fixed for the whole build.
			bool hasItem0 = this.battle.I((EMarketplaceItem)XQ.C(3604));
			bool hasItem1 = this.battle.I((EMarketplaceItem)XQ.C(3608));
			bool hasItem2 = this.battle.I((EMarketplaceItem)XQ.C(3612));
			bool hasItem3 = this.battle.I((EMarketplaceItem)XQ.C(3616));
			bool hasItem4 = this.battle.I((EMarketplaceItem)XQ.C(3620));
			bool hasItem5 = this.battle.I((EMarketplaceItem)XQ.C(3624));
			bool hasItem6 = this.battle.I((EMarketplaceItem)XQ.C(3628));
			bool hasItem7 = this.battle.I((EMarketplaceItem)XQ.C(3632));
			// hasItem0 is not part of this test: when it is the only flag set, the method still
			// returns null and its final-group option is not added.
			if (!hasItem1 && !hasItem2 && !hasItem3 && !hasItem4 && !hasItem5 && !hasItem6 && !hasItem7) {
				return null;
			}
			WC plan = new WC();
			// Called on the new plan before any group is passed to it, with the difficulty read
			// from the game's shared state.
			plan.D(this.battle, game.SharedState.Difficulty);
			if (hasItem1) {
				FD firstGroup = new FD(this.battle);
				// Unlike the final group, each gated group starts with this two-argument call
				// before its options.
				firstGroup.C((FD.CD)XQ.C(3636), XQ.C(3640));
				if (hasItem6) {
					firstGroup.C((EStrategicOption)XQ.C(3644), (EMarketplaceItem)XQ.C(3648), new List<ZP> {
						ZP.D(XQ.csv(3652)),
						ZP.D(XQ.csv(3656)),
						ZP.D(XQ.csv(3660))
					});
				}
				if (hasItem1) {
					firstGroup.C((EStrategicOption)XQ.C(3664), (EMarketplaceItem)XQ.C(3668), new List<ZP> {
						ZP.D(XQ.csv(3672)),
						ZP.D(XQ.csv(3676)),
						ZP.D(XQ.csv(3680))
					});
					firstGroup.C((EStrategicOption)XQ.C(3684), (EMarketplaceItem)XQ.C(3688), new List<ZP> {
						ZP.D(XQ.csv(3692)),
						ZP.D(XQ.csv(3696)),
						ZP.D(XQ.csv(3700))
					});
				}
				if (hasItem3) {
					firstGroup.C((EStrategicOption)XQ.C(3704), (EMarketplaceItem)XQ.C(3708), new List<ZP> {
						ZP.D(XQ.csv(3712)),
						ZP.D(XQ.csv(3716)),
						ZP.D(XQ.csv(3720))
					});
				}
				if (hasItem2) {
					firstGroup.C((EStrategicOption)XQ.C(3724), (EMarketplaceItem)XQ.C(3728), new List<ZP> {
						ZP.D(XQ.csv(3732)),
						ZP.D(XQ.csv(3736)),
						ZP.D(XQ.csv(3740))
					});
				}
				plan.D(firstGroup);
			}
			// Built whenever hasItem3 is set, whether or not the first group was; its options
			// depend on hasItem5, 6, 7, 3 and 1, in that order.
			if (hasItem3) {
				FD secondGroup = new FD(this.battle);
				secondGroup.C((FD.CD)XQ.C(3744), XQ.C(3748));
				if (hasItem5) {
					secondGroup.C((EStrategicOption)XQ.C(3752), (EMarketplaceItem)XQ.C(3756), new List<ZP> {
						ZP.D(XQ.csv(3760)),
						ZP.D(XQ.csv(3764)),
						ZP.D(XQ.csv(3768))
					});
				}
				if (hasItem6) {
					secondGroup.C((EStrategicOption)XQ.C(3772), (EMarketplaceItem)XQ.C(3776), new List<ZP> {
						ZP.D(XQ.csv(3780)),
						ZP.D(XQ.csv(3784)),
						ZP.D(XQ.csv(3788))
					});
				}
				if (hasItem7) {
					secondGroup.C((EStrategicOption)XQ.C(3792), (EMarketplaceItem)XQ.C(3796), new List<ZP> {
						ZP.D(XQ.csv(3800)),
						ZP.D(XQ.csv(3804))
					});
				}
				if (hasItem3) {
					secondGroup.C((EStrategicOption)XQ.C(3808), (EMarketplaceItem)XQ.C(3812), new List<ZP> {
						ZP.D(XQ.csv(3816)),
						ZP.D(XQ.csv(3820)),
						ZP.D(XQ.csv(3824))
					});
				}
				if (hasItem1) {
					secondGroup.C((EStrategicOption)XQ.C(3828), (EMarketplaceItem)XQ.C(3832), new List<ZP> {
						ZP.D(XQ.csv(3836)),
						ZP.D(XQ.csv(3840)),
						ZP.D(XQ.csv(3844))
					});
				}
				plan.D(secondGroup);
			}
			// Unlike the first two groups, this one is gated on any of three flags; with only
			// hasItem6 set it gets exactly one option.
			if (hasItem5 || hasItem6 || hasItem7) {
				FD thirdGroup = new FD(this.battle);
				thirdGroup.C((FD.CD)XQ.C(3848), XQ.C(3852));
				if (hasItem5) {
					thirdGroup.C((EStrategicOption)XQ.C(3856), (EMarketplaceItem)XQ.C(3860), new List<ZP> {
						ZP.D(XQ.csv(3864)),
						ZP.D(XQ.csv(3868)),
						ZP.D(XQ.csv(3872))
					});
				}
				if (hasItem6) {
					thirdGroup.C((EStrategicOption)XQ.C(3876), (EMarketplaceItem)XQ.C(3880), new List<ZP> {
						ZP.D(XQ.csv(3884)),
						ZP.D(XQ.csv(3888)),
						ZP.D(XQ.csv(3892))
					});
				}
				if (hasItem7) {
					thirdGroup.C((EStrategicOption)XQ.C(3896), (EMarketplaceItem)XQ.C(3900), new List<ZP> {
						ZP.D(XQ.csv(3904)),
						ZP.D(XQ.csv(3908))
					});
				}
				plan.D(thirdGroup);
			}
			// Created and passed without a gate. It is never empty of options here: the early
			// return guarantees that one of hasItem1 to hasItem7 is set, and each of those flags
			// adds at least one option below. hasItem0 adds one more only alongside them.
			FD finalGroup = new FD(this.battle);
			if (hasItem0) {
				finalGroup.C((EStrategicOption)XQ.C(3912), (EMarketplaceItem)XQ.C(3916), new List<ZP> {
					ZP.D(XQ.csv(3920))
				});
			}
			if (hasItem5) {
				finalGroup.C((EStrategicOption)XQ.C(3924), (EMarketplaceItem)XQ.C(3928), new List<ZP> {
					ZP.D(XQ.csv(3932)),
					ZP.D(XQ.csv(3936)),
					ZP.D(XQ.csv(3940)),
					ZP.D(XQ.csv(3944)),
					ZP.D(XQ.csv(3948))
				});
			}
			if (hasItem6) {
				finalGroup.C((EStrategicOption)XQ.C(3952), (EMarketplaceItem)XQ.C(3956), new List<ZP> {
					ZP.D(XQ.csv(3960)),
					ZP.D(XQ.csv(3964))
				});
			}
			if (hasItem7) {
				finalGroup.C((EStrategicOption)XQ.C(3968), (EMarketplaceItem)XQ.C(3972), new List<ZP> {
					ZP.D(XQ.csv(3976)),
					ZP.D(XQ.csv(3980))
				});
			}
			if (hasItem3) {
				finalGroup.C((EStrategicOption)XQ.C(3984), (EMarketplaceItem)XQ.C(3988), new List<ZP> {
					ZP.D(XQ.csv(3992)),
					ZP.D(XQ.csv(3996)),
					ZP.D(XQ.csv(4000))
				});
				finalGroup.C((EStrategicOption)XQ.C(4004), (EMarketplaceItem)XQ.C(4008), new List<ZP> {
					ZP.D(XQ.csv(4012)),
					ZP.D(XQ.csv(4016))
				});
			}
			if (hasItem4) {
				finalGroup.C((EStrategicOption)XQ.C(4020), (EMarketplaceItem)XQ.C(4024), new List<ZP> {
					ZP.D(XQ.csv(4028)),
					ZP.D(XQ.csv(4032)),
					ZP.D(XQ.csv(4036)),
					ZP.D(XQ.csv(4040))
				});
				finalGroup.C((EStrategicOption)XQ.C(4044), (EMarketplaceItem)XQ.C(4048), new List<ZP> {
					ZP.D(XQ.csv(4052))
				});
			}
			if (hasItem2) {
				finalGroup.C((EStrategicOption)XQ.C(4056), (EMarketplaceItem)XQ.C(4060), new List<ZP> {
					ZP.D(XQ.csv(4064)),
					ZP.D(XQ.csv(4068)),
					ZP.D(XQ.csv(4072))
				});
				finalGroup.C((EStrategicOption)XQ.C(4076), (EMarketplaceItem)XQ.C(4080), new List<ZP> {
					ZP.D(XQ.csv(4084)),
					ZP.D(XQ.csv(4088)),
					ZP.D(XQ.csv(4092))
				});
			}
			if (hasItem1) {
				finalGroup.C((EStrategicOption)XQ.C(4096), (EMarketplaceItem)XQ.C(4100), new List<ZP> {
					ZP.D(XQ.csv(4104)),
					ZP.D(XQ.csv(4108)),
					ZP.D(XQ.csv(4112)),
					ZP.D(XQ.csv(4116))
				});
				finalGroup.C((EStrategicOption)XQ.C(4120), (EMarketplaceItem)XQ.C(4124), new List<ZP> {
					ZP.D(XQ.csv(4128)),
					ZP.D(XQ.csv(4132)),
					ZP.D(XQ.csv(4136))
				});
			}
			// Passed after any earlier groups, so it is the last group plan.D receives.
			plan.D(finalGroup);
			return plan;
		}

		/// <summary>
		/// Same shape as BuildOrderPlan but with its own item and option values: null when none of
		/// hasItem1 to hasItem7 is set, otherwise up to four groups. The first group is gated on
		/// hasItem2 rather than hasItem1, and the final group lists hasItem1's options before
		/// hasItem2's. With hasItem2 and hasItem3 set, for example, the first group gets the
		/// hasItem2 pair and the hasItem3 option, the second group gets the hasItem3 and hasItem2
		/// options, the third is skipped, and the final group gets two options from each flag.
		/// </summary>
		protected WC BuildChaosPlan(Game game) {
			bool hasItem0 = this.battle.I((EMarketplaceItem)XQ.C(4140));
			bool hasItem1 = this.battle.I((EMarketplaceItem)XQ.C(4144));
			bool hasItem2 = this.battle.I((EMarketplaceItem)XQ.C(4148));
			bool hasItem3 = this.battle.I((EMarketplaceItem)XQ.C(4152));
			bool hasItem4 = this.battle.I((EMarketplaceItem)XQ.C(4156));
			bool hasItem5 = this.battle.I((EMarketplaceItem)XQ.C(4160));
			bool hasItem6 = this.battle.I((EMarketplaceItem)XQ.C(4164));
			bool hasItem7 = this.battle.I((EMarketplaceItem)XQ.C(4168));
			// As in BuildOrderPlan, hasItem0 alone does not prevent the null result.
			if (!hasItem1 && !hasItem2 && !hasItem3 && !hasItem4 && !hasItem5 && !hasItem6 && !hasItem7) {
				return null;
			}
			WC plan = new WC();
			plan.D(this.battle, game.SharedState.Difficulty);
			if (hasItem2) {
				FD firstGroup = new FD(this.battle);
				firstGroup.C((FD.CD)XQ.C(4172), XQ.C(4176));
				if (hasItem5) {
					firstGroup.C((EStrategicOption)XQ.C(4180), (EMarketplaceItem)XQ.C(4184), new List<ZP> {
						ZP.D(XQ.csv(4188)),
						ZP.D(XQ.csv(4192)),
						ZP.D(XQ.csv(4196))
					});
				}
				if (hasItem6) {
					firstGroup.C((EStrategicOption)XQ.C(4200), (EMarketplaceItem)XQ.C(4204), new List<ZP> {
						ZP.D(XQ.csv(4208)),
						ZP.D(XQ.csv(4212)),
						ZP.D(XQ.csv(4216))
					});
				}
				if (hasItem2) {
					firstGroup.C((EStrategicOption)XQ.C(4220), (EMarketplaceItem)XQ.C(4224), new List<ZP> {
						ZP.D(XQ.csv(4228)),
						ZP.D(XQ.csv(4232)),
						ZP.D(XQ.csv(4236))
					});
					firstGroup.C((EStrategicOption)XQ.C(4240), (EMarketplaceItem)XQ.C(4244), new List<ZP> {
						ZP.D(XQ.csv(4248)),
						ZP.D(XQ.csv(4252))
					});
				}
				if (hasItem3) {
					firstGroup.C((EStrategicOption)XQ.C(4256), (EMarketplaceItem)XQ.C(4260), new List<ZP> {
						ZP.D(XQ.csv(4264)),
						ZP.D(XQ.csv(4268)),
						ZP.D(XQ.csv(4272))
					});
				}
				if (hasItem1) {
					firstGroup.C((EStrategicOption)XQ.C(4276), (EMarketplaceItem)XQ.C(4280), new List<ZP> {
						ZP.D(XQ.csv(4284)),
						ZP.D(XQ.csv(4288)),
						ZP.D(XQ.csv(4292))
					});
				}
				plan.D(firstGroup);
			}
			if (hasItem3) {
				FD secondGroup = new FD(this.battle);
				secondGroup.C((FD.CD)XQ.C(4296), XQ.C(4300));
				if (hasItem5) {
					secondGroup.C((EStrategicOption)XQ.C(4304), (EMarketplaceItem)XQ.C(4308), new List<ZP> {
						ZP.D(XQ.csv(4312)),
						ZP.D(XQ.csv(4316)),
						ZP.D(XQ.csv(4320))
					});
				}
				if (hasItem6) {
					secondGroup.C((EStrategicOption)XQ.C(4324), (EMarketplaceItem)XQ.C(4328), new List<ZP> {
						ZP.D(XQ.csv(4332)),
						ZP.D(XQ.csv(4336))
					});
				}
				if (hasItem7) {
					secondGroup.C((EStrategicOption)XQ.C(4340), (EMarketplaceItem)XQ.C(4344), new List<ZP> {
						ZP.D(XQ.csv(4348)),
						ZP.D(XQ.csv(4352))
					});
				}
				if (hasItem3) {
					secondGroup.C((EStrategicOption)XQ.C(4356), (EMarketplaceItem)XQ.C(4360), new List<ZP> {
						ZP.D(XQ.csv(4364)),
						ZP.D(XQ.csv(4368)),
						ZP.D(XQ.csv(4372))
					});
				}
				if (hasItem2) {
					secondGroup.C((EStrategicOption)XQ.C(4376), (EMarketplaceItem)XQ.C(4380), new List<ZP> {
						ZP.D(XQ.csv(4384)),
						ZP.D(XQ.csv(4388)),
						ZP.D(XQ.csv(4392))
					});
				}
				plan.D(secondGroup);
			}
			if (hasItem5 || hasItem6 || hasItem7) {
				FD thirdGroup = new FD(this.battle);
				thirdGroup.C((FD.CD)XQ.C(4396), XQ.C(4400));
				if (hasItem5) {
					thirdGroup.C((EStrategicOption)XQ.C(4404), (EMarketplaceItem)XQ.C(4408), new List<ZP> {
						ZP.D(XQ.csv(4412)),
						ZP.D(XQ.csv(4416)),
						ZP.D(XQ.csv(4420)),
						ZP.D(XQ.csv(4424))
					});
				}
				if (hasItem6) {
					thirdGroup.C((EStrategicOption)XQ.C(4428), (EMarketplaceItem)XQ.C(4432), new List<ZP> {
						ZP.D(XQ.csv(4436)),
						ZP.D(XQ.csv(4440)),
						ZP.D(XQ.csv(4444))
					});
				}
				if (hasItem7) {
					thirdGroup.C((EStrategicOption)XQ.C(4448), (EMarketplaceItem)XQ.C(4452), new List<ZP> {
						ZP.D(XQ.csv(4456)),
						ZP.D(XQ.csv(4460))
					});
				}
				plan.D(thirdGroup);
			}
			// Always passed. Every flag from hasItem1 to hasItem7 contributes at least one option
			// to it, so after the early return it holds at least one.
			FD finalGroup = new FD(this.battle);
			if (hasItem0) {
				finalGroup.C((EStrategicOption)XQ.C(4464), (EMarketplaceItem)XQ.C(4468), new List<ZP> {
					ZP.D(XQ.csv(4472))
				});
			}
			if (hasItem5) {
				finalGroup.C((EStrategicOption)XQ.C(4476), (EMarketplaceItem)XQ.C(4480), new List<ZP> {
					ZP.D(XQ.csv(4484)),
					ZP.D(XQ.csv(4488)),
					ZP.D(XQ.csv(4492)),
					ZP.D(XQ.csv(4496)),
					ZP.D(XQ.csv(4500)),
					ZP.D(XQ.csv(4504)),
					ZP.D(XQ.csv(4508))
				});
			}
			if (hasItem6) {
				finalGroup.C((EStrategicOption)XQ.C(4512), (EMarketplaceItem)XQ.C(4516), new List<ZP> {
					ZP.D(XQ.csv(4520)),
					ZP.D(XQ.csv(4524)),
					ZP.D(XQ.csv(4528)),
					ZP.D(XQ.csv(4532)),
					ZP.D(XQ.csv(4536))
				});
			}
			if (hasItem7) {
				finalGroup.C((EStrategicOption)XQ.C(4540), (EMarketplaceItem)XQ.C(4544), new List<ZP> {
					ZP.D(XQ.csv(4548)),
					ZP.D(XQ.csv(4552)),
					ZP.D(XQ.csv(4556)),
					ZP.D(XQ.csv(4560)),
					ZP.D(XQ.csv(4564))
				});
			}
			if (hasItem3) {
				finalGroup.C((EStrategicOption)XQ.C(4568), (EMarketplaceItem)XQ.C(4572), new List<ZP> {
					ZP.D(XQ.csv(4576)),
					ZP.D(XQ.csv(4580)),
					ZP.D(XQ.csv(4584)),
					ZP.D(XQ.csv(4588))
				});
				finalGroup.C((EStrategicOption)XQ.C(4592), (EMarketplaceItem)XQ.C(4596), new List<ZP> {
					ZP.D(XQ.csv(4600)),
					ZP.D(XQ.csv(4604)),
					ZP.D(XQ.csv(4608))
				});
			}
			if (hasItem4) {
				finalGroup.C((EStrategicOption)XQ.C(4612), (EMarketplaceItem)XQ.C(4616), new List<ZP> {
					ZP.D(XQ.csv(4620)),
					ZP.D(XQ.csv(4624)),
					ZP.D(XQ.csv(4628)),
					ZP.D(XQ.csv(4632))
				});
				finalGroup.C((EStrategicOption)XQ.C(4636), (EMarketplaceItem)XQ.C(4640), new List<ZP> {
					ZP.D(XQ.csv(4644)),
					ZP.D(XQ.csv(4648)),
					ZP.D(XQ.csv(4652))
				});
			}
			if (hasItem1) {
				finalGroup.C((EStrategicOption)XQ.C(4656), (EMarketplaceItem)XQ.C(4660), new List<ZP> {
					ZP.D(XQ.csv(4664)),
					ZP.D(XQ.csv(4668)),
					ZP.D(XQ.csv(4672)),
					ZP.D(XQ.csv(4676)),
					ZP.D(XQ.csv(4680))
				});
				finalGroup.C((EStrategicOption)XQ.C(4684), (EMarketplaceItem)XQ.C(4688), new List<ZP> {
					ZP.D(XQ.csv(4692)),
					ZP.D(XQ.csv(4696))
				});
			}
			if (hasItem2) {
				finalGroup.C((EStrategicOption)XQ.C(4700), (EMarketplaceItem)XQ.C(4704), new List<ZP> {
					ZP.D(XQ.csv(4708)),
					ZP.D(XQ.csv(4712)),
					ZP.D(XQ.csv(4716)),
					ZP.D(XQ.csv(4720))
				});
				finalGroup.C((EStrategicOption)XQ.C(4724), (EMarketplaceItem)XQ.C(4728), new List<ZP> {
					ZP.D(XQ.csv(4732)),
					ZP.D(XQ.csv(4736)),
					ZP.D(XQ.csv(4740))
				});
			}
			plan.D(finalGroup);
			return plan;
		}

		/// <summary>
		/// Must run before any turn call. It stores the battle first, because both builders and the
		/// enchantment setup read this.battle. The strategy and side plans are assigned on either
		/// branch. The enchantment plan is assigned only when that branch's flag is true, and it
		/// then receives up to four D calls, one for each item check that passes.
		/// </summary>
		public void C(Battle battle, Game game) {
			this.battle = battle;
			// Any side value other than the one XQ.C(4744) yields takes the Order branch; only
			// that exact value reaches the Chaos branch.
			if ((int)game.SharedState.Side != XQ.C(4744)) {
				this.strategyPlan = this.BuildOrderPlan(game);
				// The side plan gets its own ESide constant here, separate from the shared side
				// value that chose this branch.
				this.sidePlan = new ID(this.battle, (ESide)XQ.C(4748), game.SharedState.Difficulty);
				// When CanOrderUseFaith is false the enchantment block is skipped and
				// enchantmentPlan keeps its previous value.
				if (this.battle.CanOrderUseFaith) {
					this.enchantmentPlan = new VC();
					// Called before any enchantment is passed to the new object, as the builders
					// call plan.D with the battle and difficulty before adding groups.
					this.enchantmentPlan.D(this.battle, game.SharedState.Difficulty);
					// The four checks are independent, so any subset of the enchantments can be
					// passed, from none to all four.
					if (this.battle.I((EMarketplaceItem)XQ.C(4752))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4756));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4760))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4764));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4768))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4772));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4776))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4780));
					}
				}
			} else {
				// Can set strategyPlan to null, which the per-turn call then skips.
				this.strategyPlan = this.BuildChaosPlan(game);
				this.sidePlan = new ID(this.battle, (ESide)XQ.C(4784), game.SharedState.Difficulty);
				// Uses CanChaosUseRage in place of the Order branch's faith flag; the same four
				// independent item checks follow.
				if (this.battle.CanChaosUseRage) {
					this.enchantmentPlan = new VC();
					this.enchantmentPlan.D(this.battle, game.SharedState.Difficulty);
					if (this.battle.I((EMarketplaceItem)XQ.C(4788))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4792));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4796))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4800));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4804))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4808));
					}
					if (this.battle.I((EMarketplaceItem)XQ.C(4812))) {
						this.enchantmentPlan.D((EEnchantment)XQ.C(4816));
					}
				}
			}
		}

		/// <summary>
		/// Forwards the turn to the three plans in a fixed order: strategy, then side, then
		/// enchantment. Any null plan is skipped, so before setup this does nothing, and after a
		/// null build the other two plans are still updated.
		/// </summary>
		public void C(ZP turn) {
			if (this.strategyPlan != null) {
				this.strategyPlan.D(turn);
			}
			if (this.sidePlan != null) {
				// The side plan is driven through Update rather than D, unlike the other two.
				this.sidePlan.Update(turn);
			}
			if (this.enchantmentPlan != null) {
                enchantmentPlan.D(turn);
			}
		}

		/// <summary>
		/// An alias for C(ZP); both names reach the same update order.
		/// </summary>
		public void Tick(ZP turn) { C(turn); }
	}
}
