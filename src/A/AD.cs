/*
 * Periodically picks one of a side's own buildings and passes it to battle.N. C(Battle, ESide, ZP)
 * must run first: it stores the battle and side, chooses the excluded and preferred building types
 * from the side, and sets the pick interval from c. Each C(ZP) call advances the timer. When the
 * timer cycles, PickBuilding checks a battle query, collects eligible buildings with priorities
 * and draws one at random against those priorities.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace A
{
    public sealed class AD
    {
        protected Battle battle;
        protected ESide side;
        /// <summary>
        /// These defaults hold only until C(Battle, ESide, ZP) overwrites them.
        /// </summary>
        protected ZP frequency = ZP.D(XQ.csv(5764));
        /// <summary>
        /// The timer is kept across calls, so a partial cycle carries over from one tick to the
        /// next.
        /// </summary>
        protected QM timer = new QM();
        protected ELevelObj excludedBuilding = (ELevelObj)XQ.C(5768);
        protected ELevelObj preferredBuilding = (ELevelObj)XQ.C(5772);

        public AD()
        {
        }

        /// <summary>
        /// Must run before C(ZP), because PickBuilding dereferences battle and would fail while it
        /// is still null.
        /// </summary>
        public void C(Battle a, ESide b, ZP c)
        {
            this.battle = a;
            this.side = b;

            // Each type is chosen by comparing the side with a constant: when they are equal the
            // second branch value is used, otherwise the first.
            this.excludedBuilding = (ELevelObj)(((int)b != XQ.C(5684)) ?
                XQ.C(5692) :
                XQ.C(5688));
            this.preferredBuilding = (ELevelObj)(((int)b != XQ.C(5696)) ?
                XQ.C(5704) :
                XQ.C(5700));

            // c selects a point between two configured values through EQ.Lerp, and that point
            // becomes the period passed to the timer.
            ZP d = EQ.Lerp(ZP.D(XQ.csv(5708)), ZP.D(XQ.csv(5712)), c);

            this.frequency = d;
        }

        protected void PickBuilding()
        {
            ZP a = ZP.D(XQ.csv(5716));
            // battle.G writes into a by ref, and the search only runs when the result passes the
            // ZP.C test below.
            this.battle.G((ELevelObj)XQ.C(5720), this.side, ref a);
            if (ZP.C(a, ZP.D(XQ.csv(5724)))) {

                ZP b = ZP.D(XQ.csv(5728));
                List<AD.Candidate> c = new List<AD.Candidate>();

                JC d = this.battle.Game.World.LevelObjs;
                foreach (V e in d.C(this.side)) {

                    // A building qualifies only when its type is set and is not the excluded one,
                    // it is alive, its soul's state and enchantment equal fixed values, and its
                    // corpse and slave cages hold no warriors between them.
                    if ((e.N != default(ELevelObj)) && (e.N != this.excludedBuilding) && e.IsAlive && ((int)e.Soul.State == XQ.C(5732)) && ((int)e.Soul.Enchantment == XQ.C(5736)) && (e.Soul.CorpsesCage.Warriors.Count + e.Soul.SlavesCage.Warriors.Count) == 0) {

                        ZP f = ZP.D(XQ.csv(5740));
                        ZP g = ZP.D(e.HealthNow, e.HealthMax);
                        // A preferred building always becomes a candidate, while any other
                        // building must pass the health-ratio test against f.
                        if ((e.N == this.preferredBuilding) || ZP.E(g, f)) {
                            AD.Candidate candidate = new AD.Candidate();
                            candidate.Building = e;
                            // Preferred buildings get a fixed priority; others get one computed
                            // from their health ratio relative to f.
                            candidate.Priority = ((e.N != this.preferredBuilding) ?
                                ZP.F(ZP.D(XQ.csv(5748)), ZP.C(ZP.D(g, f), ZP.D(XQ.csv(5752)))) :
                                ZP.D(XQ.csv(5744)));
                            c.Add(candidate);
                            // b folds in every candidate's priority and later scales the random
                            // draw; with no candidates it keeps its starting value.
                            b = ZP.E(b, candidate.Priority);
                        }
                    }
                }

                if (ZP.H(b, ZP.D(XQ.csv(5756)))) {

                    // Random.value lies in [0,1], so the draw is scaled by the accumulated b.
                    b = ZP.C(b, ZP.D(UnityEngine.Random.value));

                    // Candidates are walked in the order they were collected; the first one for
                    // which the running value passes the ZP.E test goes to battle.N, so at most
                    // one building is chosen per pick.
                    foreach (AD.Candidate e in c) {

                        b = ZP.F(b, e.Priority);
                        if (ZP.E(b, ZP.D(XQ.csv(5760)))) {

                            this.battle.N(e.Building);
                            break;
                        }
                    }
                }
            }
        }

        public void C(ZP a)
        {
            // PickBuilding runs only on the calls where IncrementCycled reports a completed cycle
            // of frequency.
            if (this.timer.IncrementCycled(a, this.frequency)) {
                this.PickBuilding();
            }
        }

        /// <summary>
        /// Pairs a building with its draw priority; the list of them lives for a single
        /// PickBuilding call.
        /// </summary>
        protected sealed class Candidate
        {
            public V Building;
            public ZP Priority;
        }
    }
}
