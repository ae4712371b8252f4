using System.Collections.Generic;

/* ##AHDOC##
{
"name":"UtilsWA",
"preName":"UtilsWA_",
"description":"This file holds the attack wave helpers of RMScript.",
"references":[
],
}
*/

public partial class RMScript
{
    // a unit's proto name and a count
    public class UnitDataSet
    {
        public string strUnit;
        public int nCount;

        public UnitDataSet(string strUnitName, int nUnitCount)
        {
            strUnit = strUnitName;
            nCount = nUnitCount;
        }
    }

    /*
        Spawns nWaves waves of nCount units for the player, the first at nTime seconds, then one every nInterval seconds.
        Wave i deploys at spawnLocations[i] and attacks repellingSpawnLocations[i], each list taken in turn.
    */
    private void UtilsWA_SpawnWave(float nTime, int playerID, string strUnit, int nCount, int nWaves, float nInterval, List<string> spawnLocations, List<string> repellingSpawnLocations)
    {
        string strWavePrefix = "UtilsWA_WAVE_";

        for (int i = 0; i < nWaves; i++)
        {
            int iArmy = RandomMap.CreateArmy(playerID, strWavePrefix + m_CurrentGroupIndex + "_ARMY");

            // the wave comes at its time unless the attack is complete
            CreateTrigger(strWavePrefix + m_CurrentGroupIndex + "_TRIGGER", true, false);
            TriggerCondition_Timer(nTime + i * nInterval);
            TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

            TriggerEffect_ArmyDeploy(playerID, iArmy, strUnit, spawnLocations[i % spawnLocations.Count], nCount, "true");
            TriggerEffect_ArmyMove(playerID, iArmy, repellingSpawnLocations[i % repellingSpawnLocations.Count], "true");

            m_CurrentGroupIndex++;
        }
    }

    /*
        Sends nCount groups of attackWave for the player at nTime seconds, once the defending player 1 has every unit of requiredWave.
        Group i deploys at spawnLocations[i] and attacks repellingSpawnLocations[i], each list taken in turn.
    */
    private void UtilsWA_ConditionalAttack(float nTime, int playerID, int nCount, List<UnitDataSet> attackWave, List<UnitDataSet> requiredWave, List<string> spawnLocations, List<string> repellingSpawnLocations)
    {
        string strAttackPrefix = "UtilsWA_ATTACK_";

        // an army for each group
        List<int> armies = new List<int>();
        for (int i = 0; i < nCount; i++)
            armies.Add(RandomMap.CreateArmy(playerID, strAttackPrefix + m_CurrentGroupIndex + "_ARMY_" + i));

        CreateTrigger(strAttackPrefix + m_CurrentGroupIndex + "_TRIGGER", true, false);
        TriggerCondition_Timer(nTime);

        // the defender must have built what is required
        foreach (UnitDataSet requiredUnits in requiredWave)
            TriggerCondition_PlayerUnitCount(1, requiredUnits.strUnit, ">=", requiredUnits.nCount);

        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        for (int i = 0; i < nCount; i++)
        {
            foreach (UnitDataSet attackUnits in attackWave)
                TriggerEffect_ArmyDeploy(playerID, armies[i], attackUnits.strUnit, spawnLocations[i % spawnLocations.Count], attackUnits.nCount, "true");
            TriggerEffect_ArmyMove(playerID, armies[i], repellingSpawnLocations[i % repellingSpawnLocations.Count], "true");
        }

        m_CurrentGroupIndex++;
    }
}
