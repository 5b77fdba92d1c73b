/*
 * Runs an AI buyer that picks warriors by weighted random choice. Init sets the battle,
 * marketplace and purchase interval; AddWarrior registers each warrior with a weight; the
 * overridden ChooseWhatToBuyAndWhere fills m_eNextItemToBuy and m_keyLevelObj from that list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Militarist : Strategist
{
    protected Marketplace m_marketplace;   
    protected List<WarriorData> m_allWarriorsData = new List<WarriorData>();
    protected FixedPoint m_fTotalImportance = (FixedPoint)0f;

    public Militarist()
    {        
    }

    public void Init(Battle match, FixedPoint fStrengthOfAI)
    {
        m_battle = match;
        m_marketplace = match.GUI.Marketplace;
        // Stronger AI buys more often: strength 0 gives 20 minutes and 1 gives 10, then the result
        // is scaled by a random factor between 0.9 and 1.1.
        FixedPoint fMinutesBetweenPurchases = MathFixed.Lerp((FixedPoint)20f, (FixedPoint)10f, fStrengthOfAI) * (FixedPoint)UnityEngine.Random.Range(0.9f, 1.1f);

        Init(match, fStrengthOfAI, fMinutesBetweenPurchases);
    }

    public void AddWarrior(EMarketplaceItem eWarrior, FixedPoint fImportance)
    {
        WarriorData newWarriorData = new WarriorData();
        newWarriorData.m_eWarrior = eWarrior;
        newWarriorData.m_fImportance = fImportance;
        m_allWarriorsData.Add(newWarriorData);
        m_fTotalImportance += fImportance;
    }



    protected override void ChooseWhatToBuyAndWhere()
    {                        
        // Roulette selection: with weights 3 and 1 and a roll of 3.5, subtracting 3 leaves 0.5, so
        // the second warrior is chosen; an empty list leaves m_eNextItemToBuy unchanged.
        FixedPoint fRand = (FixedPoint)UnityEngine.Random.Range(0f, m_fTotalImportance.ToFloat());        

        foreach (WarriorData curWarriorData in m_allWarriorsData)
        {
            m_eNextItemToBuy = curWarriorData.m_eWarrior;
            fRand -= curWarriorData.m_fImportance;

            if (fRand <= (FixedPoint)0f)
                break;
        }       

        EWarrior eWarrior = Marketplace.GetWarriorType(m_eNextItemToBuy);
        ESide eAlignment = ItemDataManager.GetWarriorSide(eWarrior);

        // Order warriors are bought at the FortHall, any other side at the CursedLair.
        ELevelObj eQueryLevelObj = eAlignment == ESide.Order ? ELevelObj.FortHall : ELevelObj.CursedLair;
        m_keyLevelObj = m_battle.Game.World.LevelObjs.FindFirstLevelObj(eQueryLevelObj);        
    }

    protected class WarriorData
    {
        public EMarketplaceItem m_eWarrior;
        public FixedPoint m_fImportance;
    }    
}
