/*
 * Chooses an enchantment purchase and a target building for one side's AI, building on BD.
 * D(Battle, ZP) stores the battle and marketplace and passes a lerped, randomly varied value to
 * the inherited D(Battle, ZP, ZP), and D(EEnchantment) registers each enchantment as a strategy.
 * On every C() call, UpdatePriorities asks CollectCandidates for each strategy, and
 * CollectCandidates routes to FindBuildings with filters, scorers and weights for that
 * enchantment, folding scores into the strategy's priority by ref. C() may then stop early after
 * an indecisiveness draw; otherwise it draws one strategy against the priorities and writes
 * itemToBuy and targetLevelObj.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace A
{
    public sealed class VC : BD
    {
        protected Marketplace marketplace;
        /// <summary>
        /// Each D(EEnchantment) call overwrites this value, so the last enchantment registered
        /// decides which side FindBuildings searches.
        /// </summary>
        protected ESide improvingSide;
        protected List<VC.EnchantmentStrategy> strategies = new List<VC.EnchantmentStrategy>();
        /// <summary>
        /// Rebuilt from a constant on every UpdatePriorities call.
        /// </summary>
        protected ZP totalPriority = ZP.D(XQ.csv(5608));

        /// <summary>
        /// Rates one building; FindBuildings applies a weight to each scorer's result and keeps the
        /// EQ.Max of them.
        /// </summary>
        protected delegate ZP BuildingScorer(V building);

        /// <summary>
        /// Chooses the type filter in FindBuildings. CollectCandidates casts it from a constant; a
        /// value outside these seven matches no case and leaves only the state filter.
        /// </summary>
        protected enum BuildingKind : int
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3,
            Fifth = 4,
            Sixth = 5,
            Seventh = 6,
        }

        protected sealed class EnchantmentStrategy
        {
            public V Building;
            public EEnchantment Enchantment;
            public ZP Priority;
        }

        /// <summary>
        /// A building and its score from FindBuildings; UpdatePriorities uses the score as that
        /// building's weight in the draw.
        /// </summary>
        public sealed class TC
        {
            public V C;
            public ZP Score;
        }

        public VC()
        {
        }

        public void D(Battle a, ZP b)
        {
            this.m_battle = a;
            this.marketplace = a.GUI.C;

            // The value is the EQ.Lerp result for b combined with a Random.Range draw between two
            // constants, so two AIs given the same b can still differ.
            ZP c = ZP.C(EQ.Lerp(ZP.D(XQ.csv(4988)), ZP.D(XQ.csv(4992)), b),
                ZP.D(UnityEngine.Random.Range(XQ.csv(4996), XQ.csv(5000))));

            this.D(a, b, c);
        }

        /// <summary>
        /// Every call appends a new strategy, even for an enchantment already registered, so a
        /// duplicate gets its own share of the draw.
        /// </summary>
        public void D(EEnchantment a)
        {
            VC.EnchantmentStrategy b = new VC.EnchantmentStrategy();
            b.Enchantment = a;
            b.Priority = ZP.D(XQ.csv(5004));

            this.improvingSide = FJ.GetEnchantmentSide(a);
            this.strategies.Add(b);
        }

        /// <summary>
        /// Filters the improving side's buildings by enchantment, kind and state, then scores each
        /// one. scorers and weights are read at the same index, so weights must be at least as long
        /// as scorers. Each kept building is added to found and its score is folded into total by
        /// ref, which becomes the strategy's priority.
        /// </summary>
        protected List<VC.TC> FindBuildings(VC.BuildingKind kind, List<ELevelObjState> states, VC.BuildingScorer[] scorers, ZP[] weights, ref ZP total)
        {
            List<VC.TC> found = new List<VC.TC>();

            JC levelObjs = this.m_battle.Game.World.LevelObjs;

            foreach (V building in levelObjs.C(this.improvingSide)) {

                // Only buildings whose current enchantment equals one fixed value are considered.
                if ((int)building.Soul.Enchantment != XQ.C(5008)) {
                    continue;
                }

                switch (kind) {
                    case VC.BuildingKind.First:
                        if ((int)building.N != XQ.C(5012) && (int)building.N != XQ.C(5016) && (int)building.N != XQ.C(5020)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Second:
                        if ((int)building.N != XQ.C(5024) && (int)building.N != XQ.C(5028)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Third:
                        // Third and Seventh filter on the side that the building type belongs to,
                        // not on the type itself.
                        if ((int)FJ.GetLevelObjSide(building.N) != XQ.C(5032)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Fourth:
                        if ((int)building.N != XQ.C(5036)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Fifth:
                        if ((int)building.N != XQ.C(5040) && (int)building.N != XQ.C(5044)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Sixth:
                        if ((int)building.N != XQ.C(5048) && (int)building.N != XQ.C(5052)) {
                            continue;
                        }
                        break;
                    case VC.BuildingKind.Seventh:
                        if ((int)FJ.GetLevelObjSide(building.N) != XQ.C(5056)) {
                            continue;
                        }
                        break;
                }

                // A building whose soul state is not in the list supplied by CollectCandidates is
                // skipped.
                if (!states.Contains(building.Soul.State)) {
                    continue;
                }

                // score starts from a constant and takes the EQ.Max with every weighted scorer
                // result, so one high scorer is enough for a high score.
                ZP score = ZP.D(XQ.csv(5060));
                for (Int32 i = 0; i < scorers.Length; i += 1) {
                    ZP weighted = ZP.C(scorers[i](building), weights[i]);
                    score = EQ.Max(score, weighted);
                }

                // Only scores that pass the ZP.H test against a constant become candidates; a
                // building that every scorer rates low adds nothing to total.
                if (ZP.H(score, ZP.D(XQ.csv(5072)))) {
                    VC.TC candidate = new VC.TC();
                    candidate.C = building;
                    candidate.Score = score;
                    found.Add(candidate);
                    total = ZP.E(total, score);
                }
            }
            return found;
        }

        /// <summary>
        /// Maps the health ratio through EQ.InverseLerp between two constants, and the attacker
        /// count divided by a constant through Mathf.Clamp01 into [0,1] (zero attackers gives 0).
        /// It combines the two with ZP.C and then combines the result with itself.
        /// </summary>
        protected ZP ScoreHealthAndAttackersA(V a)
        {
            ZP b = ZP.D(a.HealthNow, a.HealthMax);
            ZP c = EQ.InverseLerp(ZP.D(XQ.csv(5076)), ZP.D(XQ.csv(5080)), b);
            Int32 attackers = a.WarriorsAttackingCount;
            ZP d = ZP.D(Mathf.Clamp01(attackers / XQ.csv(5084)));
            ZP e = ZP.C(c, d);
            e = ZP.C(e, e);
            return e;
        }

        /// <summary>
        /// Same shape as ScoreHealthAndAttackersA but with its own constants; Fear uses it.
        /// </summary>
        protected ZP ScoreHealthAndAttackersB(V a)
        {
            ZP b = ZP.D(a.HealthNow, a.HealthMax);
            ZP c = EQ.InverseLerp(ZP.D(XQ.csv(5088)), ZP.D(XQ.csv(5092)), b);
            Int32 attackers = a.WarriorsAttackingCount;
            ZP d = ZP.D(Mathf.Clamp01(attackers / XQ.csv(5096)));
            ZP e = ZP.C(c, d);
            e = ZP.C(e, e);
            return e;
        }

        /// <summary>
        /// Rates health alone and ignores attackers; DoubleEffort and Overwork use it when the
        /// enemy side has no units.
        /// </summary>
        protected ZP ScoreHealthA(V a)
        {
            ZP b = ZP.D(a.HealthNow, a.HealthMax);
            ZP c = EQ.InverseLerp(ZP.D(XQ.csv(5100)), ZP.D(XQ.csv(5104)), b);
            ZP d = ZP.C(c, c);
            return d;
        }

        /// <summary>
        /// Same shape as the other attacker scorers with its own constants; Armour uses it.
        /// </summary>
        protected ZP ScoreHealthAndAttackersC(V a)
        {
            ZP b = ZP.D(a.HealthNow, a.HealthMax);
            ZP c = EQ.InverseLerp(ZP.D(XQ.csv(5108)), ZP.D(XQ.csv(5112)), b);
            Int32 attackers = a.WarriorsAttackingCount;
            ZP d = ZP.D(Mathf.Clamp01(attackers / XQ.csv(5116)));
            ZP e = ZP.C(c, d);
            e = ZP.C(e, e);
            return e;
        }

        /// <summary>
        /// Returns the starting constant unless the building is one of two types and has more
        /// attackers than a constant count. In that case the inverse-lerped health ratio d is
        /// combined with itself twice.
        /// </summary>
        protected ZP ScoreAttackedKinds(V a)
        {
            ZP b = ZP.D(XQ.csv(5120));
            if ((int)a.N == XQ.C(5124) || (int)a.N == XQ.C(5128)) {

                if (a.WarriorsAttackingCount > XQ.C(5132)) {
                    ZP c = ZP.D(a.HealthNow, a.HealthMax);
                    ZP d = EQ.InverseLerp(ZP.D(XQ.csv(5136)), ZP.D(XQ.csv(5140)), c);

                    b = ZP.C(ZP.C(d, d), d);
                }
            }

            return b;
        }

        /// <summary>
        /// Like ScoreAttackedKinds for two types, but without the attacker condition.
        /// </summary>
        protected ZP ScoreKinds(V a)
        {
            ZP b = ZP.D(XQ.csv(5144));
            if ((int)a.N == XQ.C(5148) || (int)a.N == XQ.C(5152)) {

                ZP c = ZP.D(a.HealthNow, a.HealthMax);
                ZP d = EQ.InverseLerp(ZP.D(XQ.csv(5156)), ZP.D(XQ.csv(5160)), c);

                b = ZP.C(ZP.C(d, d), d);
            }

            return b;
        }

        /// <summary>
        /// Health-only scorer with its own constants; Repair and PatchUp use it.
        /// </summary>
        protected ZP ScoreHealthB(V a)
        {
            ZP b = ZP.D(a.HealthNow, a.HealthMax);
            ZP c = EQ.InverseLerp(ZP.D(XQ.csv(5164)), ZP.D(XQ.csv(5168)), b);
            ZP d = ZP.C(c, c);
            return d;
        }

        /// <summary>
        /// Supplies the kind, states, scorers and weights for one enchantment and returns
        /// FindBuildings' list, updating s by ref. d records whether the enemy of improvingSide has
        /// any unit, and several enchantments search only when it does. An enchantment outside the
        /// switch, or a branch that does not run, returns an empty list and leaves s unchanged.
        /// </summary>
        protected List<VC.TC> CollectCandidates(EEnchantment a, ref ZP s)
        {
            ESide b = FJ.GetEnemySide(this.improvingSide);
            Boolean d = this.m_battle.Game.World.Warriors.HasUnitOnSide(b);
            List<VC.TC> e = new List<VC.TC>();

            switch (a) {

                case EEnchantment.Armour:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5172), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5176) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersC, this.ScoreAttackedKinds }, new ZP[] { ZP.D(XQ.csv(5200)), ZP.D(XQ.csv(5208)) }, ref s);
                    }
                    break;
                case EEnchantment.Repair:
                    // Repair picks between two searches based on the battle's spawn flag for a
                    // fixed side.
                    if (!this.m_battle.GetSpawnFlag((ESide)XQ.C(5212))) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5216), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5220) }, new VC.BuildingScorer[] { this.ScoreHealthB, this.ScoreKinds }, new ZP[] { ZP.D(XQ.csv(5244)), ZP.D(XQ.csv(5252)) }, ref s);
                    } else {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5256), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5260) }, new VC.BuildingScorer[] { this.ScoreHealthB, this.ScoreKinds }, new ZP[] { ZP.D(XQ.csv(5284)), ZP.D(XQ.csv(5292)) }, ref s);
                    }
                    break;
                case EEnchantment.Explosives:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5296), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5300) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersA }, new ZP[] { ZP.D(XQ.csv(5320)) }, ref s);
                    }
                    break;
                case EEnchantment.DoubleEffort:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5324), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5328) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersA }, new ZP[] { ZP.D(XQ.csv(5348)) }, ref s);
                    } else {
                        // With no enemy units, DoubleEffort accepts two states and rates health
                        // alone; Overwork below does the same.
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5352), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5356), (ELevelObjState)XQ.C(5360) }, new VC.BuildingScorer[] { this.ScoreHealthA }, new ZP[] { ZP.D(XQ.csv(5380)) }, ref s);
                    }
                    break;
                case EEnchantment.Fear:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5384), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5388) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersB, this.ScoreAttackedKinds }, new ZP[] { ZP.D(XQ.csv(5412)), ZP.D(XQ.csv(5420)) }, ref s);
                    }
                    break;
                case EEnchantment.Overwork:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5424), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5428) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersA }, new ZP[] { ZP.D(XQ.csv(5448)) }, ref s);
                    } else {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5452), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5456), (ELevelObjState)XQ.C(5460) }, new VC.BuildingScorer[] { this.ScoreHealthA }, new ZP[] { ZP.D(XQ.csv(5480)) }, ref s);
                    }
                    break;
                case EEnchantment.PatchUp:
                    // PatchUp's test is reversed: it scores health and kind when the enemy has no
                    // units, and kind alone when it does.
                    if (!d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5484), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5488) }, new VC.BuildingScorer[] { this.ScoreHealthB, this.ScoreKinds }, new ZP[] { ZP.D(XQ.csv(5512)), ZP.D(XQ.csv(5520)) }, ref s);
                    } else {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5524), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5528) }, new VC.BuildingScorer[] { this.ScoreKinds }, new ZP[] { ZP.D(XQ.csv(5548)) }, ref s);
                    }
                    break;

                case EEnchantment.Spikes:
                    if (d) {
                        e = this.FindBuildings((VC.BuildingKind)XQ.C(5552), new List<ELevelObjState>() { (ELevelObjState)XQ.C(5556) }, new VC.BuildingScorer[] { this.ScoreHealthAndAttackersA }, new ZP[] { ZP.D(XQ.csv(5576)) }, ref s);
                    }
                    break;
            }

            return e;
        }

        /// <summary>
        /// Recomputes every strategy's priority and building on each call. a.Priority is reset, and
        /// CollectCandidates folds scores into it by ref. A random point scaled by that priority
        /// then walks the candidates in order, setting a.Building at each step until ZP.E stops the
        /// walk, so the last candidate is kept if the test never passes.
        /// </summary>
        protected void UpdatePriorities()
        {
            this.totalPriority = ZP.D(XQ.csv(5580));

            foreach (VC.EnchantmentStrategy a in this.strategies) {
                a.Priority = ZP.D(XQ.csv(5584));
                // With no candidates Building stays null, and choosing this strategy later gives a
                // null targetLevelObj.
                a.Building = null;

                List<VC.TC> c = this.CollectCandidates(a.Enchantment, ref a.Priority);

                ZP d = ZP.C(a.Priority, ZP.D(UnityEngine.Random.value));
                foreach (VC.TC e in c) {

                    a.Building = e.C;

                    d = ZP.F(d, e.Score);
                    if (ZP.E(d, ZP.D(XQ.csv(5588)))) {
                        break;
                    }
                }

                // Each strategy's priority is folded into totalPriority, which scales the draw in
                // C().
                this.totalPriority = ZP.E(this.totalPriority, a.Priority);
            }
        }

        protected override void C()
        {
            // Reset first, so the early return below leaves a fixed item and no target.
            this.itemToBuy = (EMarketplaceItem)XQ.C(5592);
            this.targetLevelObj = null;

            this.UpdatePriorities();

            // A Random.Range up to totalPriority combined with IndecisivenessValue is tested
            // against IndecisivenessValue; when it passes, no strategy is chosen this call.
            if (ZP.E(ZP.D(UnityEngine.Random.Range(XQ.csv(5596), ZP.E(this.totalPriority, Global.Consts.Battle.AI.Improver.IndecisivenessValue).ToFloat())),
                Global.Consts.Battle.AI.Improver.IndecisivenessValue)) {
                return;
            }
            ZP a = ZP.D(UnityEngine.Random.Range(XQ.csv(5600), this.totalPriority.ToFloat()));
            // Item and target are written at each strategy visited until the test stops the loop;
            // if it never stops, the last strategy's values remain.
            foreach (VC.EnchantmentStrategy b in this.strategies) {

                this.itemToBuy = Marketplace.GetMarketplaceItem(b.Enchantment);
                this.targetLevelObj = b.Building;
                a = ZP.F(a, b.Priority);
                if (ZP.E(a, ZP.D(XQ.csv(5604)))) {
                    break;
                }
            }
        }
    }
}
