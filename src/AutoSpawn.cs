/*
 * Turns tagged scene spawn points into timed warrior spawns for a battle. C(Battle) must run
 * first: it finds GameObjects with a fixed tag and stores a SpawnEntry for every AutoSpawnWarriors
 * component on them, with scaled times, two edge points and stat multipliers. C(ZP), which Tick
 * calls, converts the elapsed value into a step and advances each entry's duration, delay and
 * timer, spawning through battle.God when one is due. C(EWarrior), exposed as CanSpawn, reports
 * whether any entry uses a given warrior type.
 */
using System;
using System.Collections.Generic;

using A;
using UnityEngine;

public class AutoSpawn
{
    protected Battle battle;
    protected List<AutoSpawn.SpawnEntry> entries = new List<AutoSpawn.SpawnEntry>();

    public void C(Battle a)
    {
        battle = a;
        // Entries are appended without clearing, so a second C(Battle) call duplicates every
        // spawner.
        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag(WQ.C(7130));
        if (spawnPoints.Length == 0) {
            return;
        }
        foreach (GameObject spawnPoint in spawnPoints) {
            AutoSpawnWarriors[] spawners = spawnPoint.GetComponents<AutoSpawnWarriors>();
            foreach (AutoSpawnWarriors spawner in spawners) {
                // Spawners whose warrior equals a fixed value produce no entry.
                if ((int)spawner.m_Warrior != XQ.C(4832)) {
                    AutoSpawn.SpawnEntry entry = new AutoSpawn.SpawnEntry();
                    entry.Side = FJ.GetWarriorSide(spawner.m_Warrior);
                    entry.Warrior = spawner.m_Warrior;
                    // Editor values for delay and frequency are multiplied by constants before
                    // conversion to ZP.
                    entry.Delay = ZP.D(spawner.m_DelayBeforeSpawning * XQ.csv(4836));
                    entry.Frequency = ZP.D(spawner.m_SpawnFrequency * XQ.csv(4840));
                    // A duration equal to the sentinel is replaced by ZP.MaxValue instead of being
                    // scaled, so that spawner is not bounded by the usual countdown.
                    entry.Duration = (spawner.m_SpawnDuration != XQ.csv(4844) ?
                        ZP.D(spawner.m_SpawnDuration * XQ.csv(4848)) :
                        ZP.MaxValue);
                    // The two edges sit at positive and negative m_SpawnWidth divided by a
                    // constant along local z, moved into world space by TransformPoint; each has
                    // its y replaced by a fixed value.
                    entry.PointA = CQ.C(spawnPoint.transform.TransformPoint(XQ.csv(4852), XQ.csv(4856), spawner.m_SpawnWidth / XQ.csv(4860)));
                    entry.PointA.y = ZP.D(XQ.C(4864));
                    entry.PointB = CQ.C(spawnPoint.transform.TransformPoint(XQ.csv(4868), XQ.csv(4872), -spawner.m_SpawnWidth / XQ.csv(4876)));
                    entry.PointB.y = ZP.D(XQ.C(4880));
                    // Level is clamped between two constants and then rounded to an int.
                    entry.Level = Mathf.RoundToInt(Mathf.Clamp(spawner.m_Level, XQ.C(4884), XQ.C(4888)));
                    entry.ScaleMult = ZP.D(spawner.m_ScaleMult);
                    entry.HealthMult = ZP.D(spawner.m_HealthMult);
                    entry.DamageMult = ZP.D(spawner.m_DamageMult);
                    entry.HealAtHome = ZP.D(spawner.m_HealAtHome);
                    entry.CustomMaterial = spawner.m_customMaterial;
                    entry.CustomSkinTexture = spawner.m_CustomSkinTexture;
                    entry.ForceAttack = spawner.m_ForceAttack;
                    this.entries.Add(entry);
                }
            }
        }
    }

    public Boolean C(EWarrior a)
    {
        foreach (AutoSpawn.SpawnEntry entry in this.entries) {
            if (entry.Warrior == a) {
                return true;
            }
        }
        return false;
    }

    public void C(ZP a)
    {
        // step is derived from a and the length of a day (DayTimesPerDay with DayTimeDuration),
        // and the same step is used for every entry in this call.
        ZP step = ZP.D(ZP.C(a, ZP.D(XQ.C(4908))), ZP.C(ZP.D(Global.Consts.Battle.Time.DayTimesPerDay), Global.Consts.Battle.Time.DayTimeDuration));
        foreach (AutoSpawn.SpawnEntry entry in this.entries) {
            Boolean spawn = false;
            // An entry acts only while Duration passes the ZP.H test. Duration and Delay are each
            // updated with the EQ.Min of themselves and step.
            if (ZP.H(entry.Duration, ZP.D(XQ.csv(4916)))) {
                entry.Duration = ZP.F(entry.Duration, EQ.Min(entry.Duration, step));
                // While Delay is pending it alone decides the first spawn; after that, SpawnTimer
                // cycling on Frequency drives repeat spawns.
                if (ZP.H(entry.Delay, ZP.D(XQ.csv(4920)))) {
                    entry.Delay = ZP.F(entry.Delay, EQ.Min(entry.Delay, step));
                    if (ZP.C(entry.Delay, ZP.D(XQ.csv(4924)))) {
                        spawn = true;
                    }
                } else if (entry.SpawnTimer.IncrementCycled(step, entry.Frequency)) {
                    spawn = true;
                }
            }
            if (spawn) {
                // When the stored side is the default value, the side is taken from the warrior
                // type instead.
                ESide side = ((entry.Side != default(ESide)) ? entry.Side : FJ.GetWarriorSide(entry.Warrior));
                ELevelObj strongholdType = (ELevelObj)((int)side != XQ.C(4936) ? XQ.C(4944) : XQ.C(4940));
                V stronghold = battle.Game.World.LevelObjs.FirstOfType(strongholdType);
                // A missing stronghold, or one whose health fails the test, returns from the whole
                // method, so the entries after this one are not advanced this step.
                if (stronghold == null || ZP.E(stronghold.HealthNow, ZP.D(XQ.csv(4948)))) {
                    return;
                }
                // Random.value picks a point on the segment between the edges; y and z are then
                // exchanged, so the fixed y set in C(Battle) ends up in z.
                CQ point = CQ.Lerp(entry.PointA, entry.PointB, ZP.D(UnityEngine.Random.value));
                ZP swap = point.z;
                point.z = point.y;
                point.y = swap;
                BC body = battle.God.C(entry.Warrior, point);
                NL soul = body.Soul;
                soul.ForceAttack = entry.ForceAttack;
                // Force-attack spawns get no home and are not registered. Other spawns are
                // registered, and soul.U runs only when the spawn flag for the body's N is not
                // set.
                if (soul.ForceAttack) {
                    soul.Home = null;
                } else {
                    battle.God.RegisterOwned(entry.Warrior);
                    if (!battle.GetSpawnFlag(((W)body).N)) {
                        soul.U();
                    }
                }
                soul.Level = entry.Level;
                soul.CustomScaleMult = entry.ScaleMult;
                soul.CustomDamageMult = entry.DamageMult;
                soul.CustomHealthMult = entry.HealthMult;
                soul.HealAtHome = entry.HealAtHome;
                soul.K();
                // Health is copied from HealthMax only after the multipliers are set and soul.K
                // has run, so the spawn starts at whatever maximum those steps leave.
                body.HealthNow = body.HealthMax;
                battle.God.C(body);
                // The custom material and skin are applied only when the spawner supplied them.
                if (entry.CustomMaterial != null) {
                    body.N(entry.CustomMaterial);
                }
                if (entry.CustomSkinTexture != null) {
                    body.N(entry.CustomSkinTexture);
                }
            }
        }
    }

    /// <summary>The battle runs the spawns through this name each fixed step.</summary>
    public void Tick(ZP a)
    {
        C(a);
    }

    /// <summary>Whether some spawner here spawns this warrior type (the HUD's name).</summary>
    public bool CanSpawn(EWarrior a)
    {
        return C(a);
    }

    /// <summary>
    /// Per-spawner settings plus a SpawnTimer of its own, so entries cycle independently; C(Battle)
    /// overwrites every default set here except SpawnTimer.
    /// </summary>
    protected sealed class SpawnEntry
    {
        public ESide Side;
        public EWarrior Warrior;
        public ZP Delay;
        public ZP Frequency;
        public ZP Duration;
        public CQ PointA;
        public CQ PointB;
        public Int32 Level;
        public QM SpawnTimer;
        public ZP ScaleMult;
        public ZP HealthMult;
        public ZP DamageMult;
        public ZP HealAtHome;
        public Texture2D CustomSkinTexture;
        public Material CustomMaterial;
        public Boolean ForceAttack;

        public SpawnEntry()
        {
            Warrior = (EWarrior)XQ.C(4952);
            Delay = ZP.D(XQ.csv(4956));
            Frequency = ZP.D(XQ.csv(4960));
            Duration = ZP.D(XQ.C(4964));
            Level = XQ.C(4968);
            SpawnTimer = new QM();
            ScaleMult = ZP.D(XQ.csv(4972));
            HealthMult = ZP.D(XQ.csv(4976));
            DamageMult = ZP.D(XQ.csv(4980));
            HealAtHome = ZP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
            ForceAttack = XQ.C(4984) != 0;
        }
    }
}
