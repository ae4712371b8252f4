/*
 * Builds a scenario-based map and its enemy spawn schedule. Main reads the scenario file name,
 * loads terrain and the scenario, places external objects, runs UtilsGT_Init, then PostInitSetup.
 * PostInitSetup queues timed waves for player 2 from fixed quest areas, plus conditional attacks
 * tied to guard tower and long swordsman counts. The two camp builders place an optional factory
 * unit and then wire up triggers: an optional start-delay trigger fires a repeating spawn trigger,
 * which deploys one unit per pass into an army and may fire a move trigger, backed by an optional
 * loop trigger. Both builders share m_CurrentCampIndex for unique names and m_MaxPopAllowed as a
 * population cap.
 */
using System.Collections.Generic;

/* ##AHDOC##
{
"name":"RMScript",
"preName":"",
"description":"This file holds the C03_R1M31_ProtectAlly class.",
"references":[
],
}
*/

public partial class RMScript : RandomMap {

    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();
    private Class playerGroupingClass = new Class("player Grouping");
    private string m_PopupTextResourceBonus = "{61954}";
    /// <summary>
    /// m_CurrentCTTriggerIndex and m_CurrentCHTriggerIndex start at 1001, the same starting value
    /// as the other name counters below.
    /// </summary>
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    /// <summary>
    /// The two tech status values are fixed codes: 2 for active and 1 for obtainable.
    /// </summary>
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    /// <summary>
    /// m_TechData_Start has eight entries, and each age table has eight rows of three, so one row
    /// index selects matching entries across all four tables; keep these shapes in step when
    /// editing.
    /// </summary>
    private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
    private int[,] m_TechData_Age = new int[,] { { 0, 1, 2 }, { 110, 111, 112 }, { 773, 774, 775 }, { 830, 831, 832 }, { 1917, 1918, 1919 }, { 1483, 1418, 1419 }, { 1573, 1574, 1575 }, { 2365, 2366, 2367 } };
    private int[,] m_TechData_ChampionAge = new int[,] { { 0, 1498, 1179 }, { 110, 111, 112 }, { 1777, 1499, 1181 }, { 1757, 1500, 1180 }, { 1917, 1992, 1993 }, { 1483, 1501, 1505 }, { 1744, 1646, 1648 }, { 2365, 2467, 2468 } };
    /// <summary>
    /// In m_TechData_DummyAge, -1 fills every slot except in rows 1 and 5, while the other age
    /// tables hold a number in every slot.
    /// </summary>
    private int[,] m_TechData_DummyAge = new int[,] { { -1, -1, -1 }, { 442, 443, 444 }, { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 }, { 1484, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } };
    private int _gtCurrentTrackingIndex = 1001;
    /// <summary>
    /// With 5 levels per tier, the starting level 20 and the maximum 40 equal 4 and 8 whole tiers
    /// (20 / 5, 40 / 5).
    /// </summary>
    private readonly int _gtLevelsPerTier = 5;
    private readonly int _gtMaxPlayerLevel = 40;
    /// <summary>
    /// The three nugget arrays are parallel, with five entries each; melee and ranged DPS match
    /// only from index 2 on.
    /// </summary>
    private readonly float[] _gtNuggetHp = new float[] { 150f, 180f, 225f, 450f, 700f };
    private readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    private readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    private readonly string _gtPlayerTier = "GT_PlayerTier";
    private readonly int _gtStartingPlayerLevel = 20;
    /// <summary>
    /// This is the name counter shared by both camp builders, which only increment it, so camp
    /// names do not repeat within one run.
    /// </summary>
    private int m_CurrentCampIndex = 1001;
    private int m_CurrentGroupIndex = 1001;
    private int m_CurrentForceCompleteIndex = 1;
    private int m_CurrentObjectIndex = 1;
    private int m_CurrentAreaIndex = 1;
    /// <summary>
    /// Every camp spawn trigger uses this as its population ceiling.
    /// </summary>
    private int m_MaxPopAllowed = 180;
    /// <summary>
    /// Main passes this to GetTerrain before the scenario is initialized.
    /// </summary>
    private string m_DefaultTerrain = "Celtic Alps";

    /// <summary>
    /// Order matters here: terrain is fetched before the scenario is initialized, the quest target
    /// class exists before external objects are placed against it, and wave setup runs last, once
    /// the map and objects are in place.
    /// </summary>
    public override void Main()
    {
        // UtilsGT_PreInit runs before the scenario file name is checked, so it still runs when
        // Main returns early.
        UtilsGT_PreInit();

        // show the main status text
        SetStatusText("", 0.01f);

        // get the scenario file
        string scenarioFile = RandomMap.VariableGet("scenarioFile", "");
        // The variable defaults to an empty string, so a missing variable and an empty value both
        // end here, and no terrain, objects or waves are created.
        if (string.IsNullOrEmpty(scenarioFile))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
            return;
        }

        // get the terrain data
        GetTerrain(m_DefaultTerrain);

        // initialize the map
        RandomMap.InitializeFromScenario(scenarioFile);

        // skip terrain beautification if defined in the editor
        SetSkipBeautify(true);

        // create a class for quest targets
        // - this is used later to ensure external map objects are at least x distance away
        Class questTargetsClass = new Class("questTargets");
        ClassDistanceConstraint cDist_QuestTargets = new ClassDistanceConstraint("quest target constraint", questTargetsClass, 30f);

        // place any external map objects (Markets, Relics, etc.)
        PlaceExternalObjects(questTargetsClass, 0f);

        // UtilsGT_Init runs only after the scenario is initialized and external objects are
        // placed, and before PostInitSetup queues the waves.
        UtilsGT_Init();


        // finish map visuals
        FinishMapVisuals();

        // finish map connections
        PostInitSetup();

        // show the main status text
        SetStatusText("Done.", 1f);
    }


    /// <summary>
    /// FinishMapVisuals is empty, so the call in Main has no effect; anything added here runs after
    /// UtilsGT_Init and before PostInitSetup.
    /// </summary>
    private void FinishMapVisuals()
    {

    }

    // Set up things after init
    private void PostInitSetup()
    {
        // The three repelling locations (Quest_Area_E and both player areas) are passed unchanged
        // to every wave and conditional attack below, so editing this list changes all of them.
        List<string> repellingSpawnLocations = new List<string>();
        repellingSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_E"));
        repellingSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Player1"));
        repellingSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Player2"));
        // attackSpawnLocation holds only Quest_Area_A and serves the waves at 50, 275, 580, 660
        // and 780, while attackSpawnLocations adds B and C; the two names differ by one letter, so
        // check which list a new wave uses.
        List<string> attackSpawnLocation = new List<string>();
        attackSpawnLocation.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A"));
        List<string> attackSpawnLocations = new List<string>();
        attackSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A"));
        attackSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_B"));
        attackSpawnLocations.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_C"));


        // Set attack complete time and description
        UtilsAH_SetAttackComplete(900);

        // Nerf slingers a little bit
        UtilsCT_ModifyUnitRangedDPS(2, "Ce_Arc_Slinger", -0.2f, -0.2f, -0.2f, -0.2f);
        // Both stat changes apply to player 2's Ce_Arc_Slinger before any slinger wave is
        // scheduled: ranged DPS drops by 0.2 in all four slots and health drops by 25.
        UtilsCT_ModifyUnitHealth(2, "Ce_Arc_Slinger", -25, 0);

        // Waves are listed in ascending time order, and calls that share a time (275, 320, 410,
        // 580, 660, 700, 780, 820) form one mixed group; the last group at 820 still falls before
        // the attack-complete value of 900.
        UtilsWA_SpawnWave(50, 2, "NPC_Barbarian_Spearman", 2, 1, 0, attackSpawnLocation, repellingSpawnLocations);

        // The last two integers (12 and 8 here) differ from the 1 and 0 of the single-shot waves;
        // within each mixed group every unit type repeats the same pair, such as 10 and 7 at 320
        // or 4 and 15 at 820.
        UtilsWA_SpawnWave(80, 2, "NPC_Barbarian_Spearman",2,12,8,attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(128, 2, "Ce_Arc_Slinger",1,6,8,attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(180, 2, "Ce_Arc_Slinger", 2, 6, 8, attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(240, 2, "NPC_Barbarian_Spearman", 3, 1, 0, attackSpawnLocations, repellingSpawnLocations);

        // The spearmen and war leader at 275 come only from Quest_Area_A, unlike the 240 wave just
        // before, which uses all three areas.
        UtilsWA_SpawnWave(275, 2, "NPC_Barbarian_Spearman", 9, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(275, 2, "NPC_Barbarian_WarLeader", 1, 1, 0, attackSpawnLocation, repellingSpawnLocations);

        UtilsWA_SpawnWave(320, 2, "NPC_Barbarian_Spearman",2,10,7,attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(320, 2, "Ce_Arc_Slinger",1,10,7,attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(390, 2, "Ce_Arc_Slinger", 4, 2, 7, attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(410, 2, "NPC_Barbarian_Spearman",3,5,7,attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(410, 2, "Ce_Arc_Slinger",2,5,7,attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(470, 2, "NPC_Barbarian_Spearman", 6,1,0,attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(510, 2, "Ce_Arc_Slinger", 6,1,0, attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(580, 2, "NPC_Barbarian_Spearman", 10, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(580, 2, "Ce_Arc_Slinger", 7, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(580, 2, "NPC_Barbarian_WarLeader", 3, 1, 0, attackSpawnLocation, repellingSpawnLocations);

        // Clubmen first appear at 625, and from then on they join the groups at 660, 700, 780 and
        // 820.
        UtilsWA_SpawnWave(625, 2, "NPC_Barbarian_Clubman", 4, 5, 5, attackSpawnLocations, repellingSpawnLocations);

        UtilsWA_SpawnWave(660, 2, "Ce_Arc_Slinger", 5, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(660, 2, "NPC_Barbarian_Clubman", 10, 1, 0, attackSpawnLocation, repellingSpawnLocations);

        UtilsWA_SpawnWave(700, 2, "NPC_Barbarian_Spearman",2,10,5,attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(700, 2, "NPC_Barbarian_Clubman", 2,10,5, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(700, 2, "Ce_Arc_Slinger", 1,10,5,attackSpawnLocations, repellingSpawnLocations);

        // The 780 group is the only one that combines all four unit types of the schedule, all
        // from Quest_Area_A.
        UtilsWA_SpawnWave(780, 2, "NPC_Barbarian_Spearman", 10, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(780, 2, "NPC_Barbarian_Clubman", 5, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(780, 2, "Ce_Arc_Slinger", 10, 1, 0, attackSpawnLocation, repellingSpawnLocations);
        UtilsWA_SpawnWave(780, 2, "NPC_Barbarian_WarLeader", 5, 1, 0, attackSpawnLocation, repellingSpawnLocations);

        UtilsWA_SpawnWave(820, 2, "NPC_Barbarian_Spearman", 2, 4, 15, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(820, 2, "NPC_Barbarian_Clubman", 1, 4, 15, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_SpawnWave(820, 2, "Ce_Arc_Slinger", 1, 4, 15, attackSpawnLocations, repellingSpawnLocations);


        // Conditional delayed attacks (time, player, count, attackWave, requiredWave, spawnLocations, repellingSpawnLocations)

        List<UnitDataSet> slingerWaveTower2C2 = new List<UnitDataSet>() { new UnitDataSet("Ce_Arc_Slinger", 2) };
        // Each conditional call below passes a count of 1, then an attack wave list, then a
        // required wave list, and the same list objects are reused across the calls of one part.
        List<UnitDataSet> spearWaveTower3 = new List<UnitDataSet>() { new UnitDataSet("NPC_Barbarian_Spearman", 3) };

        List<UnitDataSet> defenderWaveTower1 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 1) };
        List<UnitDataSet> defenderWaveTower2 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 2) };
        List<UnitDataSet> defenderWaveTower3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 3) };
        List<UnitDataSet> defenderWaveTower4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 4) };

        // All four calls pair the same two-slinger attack with a required wave of 1, 2, 3 and then
        // 4 guard towers, at 265, 275, 285 and 300.
        UtilsWA_ConditionalAttack(265, 2, 1, slingerWaveTower2C2, defenderWaveTower1, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(275, 2, 1, slingerWaveTower2C2, defenderWaveTower2, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(285, 2, 1, slingerWaveTower2C2, defenderWaveTower3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(300, 2, 1, slingerWaveTower2C2, defenderWaveTower4, attackSpawnLocations, repellingSpawnLocations);

        List<UnitDataSet> swordsmanWave4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 4) };
        List<UnitDataSet> swordsmanWave7 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 7) };
        List<UnitDataSet> swordsmanWave10 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 10) };

        // All three calls happen at 300 with the same three-spearman attack; they differ only in
        // the required wave of 4, 7 or 10 long swordsmen.
        UtilsWA_ConditionalAttack(300, 2, 1, spearWaveTower3, swordsmanWave4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(300, 2, 1, spearWaveTower3, swordsmanWave7, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(300, 2, 1, spearWaveTower3, swordsmanWave10, attackSpawnLocations, repellingSpawnLocations);


        // part 3
        List<UnitDataSet> slingerWaveTower2 = new List<UnitDataSet>() { new UnitDataSet("Ce_Arc_Slinger", 2) };

        List<UnitDataSet> defenderWaveTower1C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 1) };
        List<UnitDataSet> defenderWaveTower2C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 2) };
        List<UnitDataSet> defenderWaveTower3C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 3) };
        List<UnitDataSet> defenderWaveTower4C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 4) };

        // The times step through 570, 580, 590 and 600 as the required tower count rises from 1 to
        // 4.
        UtilsWA_ConditionalAttack(570, 2, 1, slingerWaveTower2, defenderWaveTower1C3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(580, 2, 1, slingerWaveTower2, defenderWaveTower2C3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(590, 2, 1, slingerWaveTower2, defenderWaveTower3C3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(600, 2, 1, slingerWaveTower2, defenderWaveTower4C3, attackSpawnLocations, repellingSpawnLocations);

        List<UnitDataSet> clubmanWave3 = new List<UnitDataSet>() { new UnitDataSet("NPC_Barbarian_Clubman", 3) };
        List<UnitDataSet> swordsmanWave4C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 4) };
        List<UnitDataSet> swordsmanWave7C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 7) };
        List<UnitDataSet> swordsmanWave10C3 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 10) };

        // Unlike part 2, these swordsman checks are spread over 580, 590 and 600 instead of
        // sharing one time, and the attack is three clubmen instead of three spearmen.
        UtilsWA_ConditionalAttack(580, 2, 1, clubmanWave3, swordsmanWave4C3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(590, 2, 1, clubmanWave3, swordsmanWave7C3, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(600, 2, 1, clubmanWave3, swordsmanWave10C3, attackSpawnLocations, repellingSpawnLocations);


        // part  4
        List<UnitDataSet> slingerWaveTower3C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Arc_Slinger", 3) };    

        List<UnitDataSet> defenderWaveTower1C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 1) };
        List<UnitDataSet> defenderWaveTower2C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 2) };
        List<UnitDataSet> defenderWaveTower3C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 3) };
        List<UnitDataSet> defenderWaveTower4C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Bldg_GuardTower", 4) };

        // The required tower count again rises from 1 to 4, in steps of 10 from 770 to 800.
        UtilsWA_ConditionalAttack(770, 2, 1, slingerWaveTower3C4, defenderWaveTower1C4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(780, 2, 1, slingerWaveTower3C4, defenderWaveTower2C4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(790, 2, 1, slingerWaveTower3C4, defenderWaveTower3C4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(800, 2, 1, slingerWaveTower3C4, defenderWaveTower4C4, attackSpawnLocations, repellingSpawnLocations);

        List<UnitDataSet> clubmanWave4C4 = new List<UnitDataSet>() { new UnitDataSet("NPC_Barbarian_Clubman", 4) };
        List<UnitDataSet> swordsmanWave4C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 4) };
        List<UnitDataSet> swordsmanWave7C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 7) };
        List<UnitDataSet> swordsmanWave10C4 = new List<UnitDataSet>() { new UnitDataSet("Ce_Inf_LongSwordsman", 10) };

        // The swordsman checks use the four-clubman attack at 780, 790 and 800, each one 200 later
        // than its part 3 counterpart.
        UtilsWA_ConditionalAttack(780, 2, 1, clubmanWave4C4, swordsmanWave4C4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(790, 2, 1, clubmanWave4C4, swordsmanWave7C4, attackSpawnLocations, repellingSpawnLocations);
        UtilsWA_ConditionalAttack(800, 2, 1, clubmanWave4C4, swordsmanWave10C4, attackSpawnLocations, repellingSpawnLocations);

    }

    // ========================
    // MAKING CAMP FUNCTIONS
    // ========================

    /*
        Makes a camp in an area
        This camp has a factory, a spawner that sometimes has an army
        This camp also may have a timer start delay on it.
        This camp is placed via Area but cannot have a size.

        Features:
        -Each camp has an Army that gets created and constantly gets new units from Specified Unit.
        -The spawner builds the units that you specify, ways greater than 1 does not work
        -Each camp also has distance calcs between the camp, the edge and other camps
        -Camps have many ways to move so large factories can be made.
        -Camps can be linked to lines so you can have it spawn units over a certain time
        -Camps can have a delay time before its spawns units and you can force the spawner to make the same number of units die before it spits out more
    */
    private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
        // The method returns -1 before creating anything or advancing m_CurrentCampIndex, so a
        // failed call leaves no objects, armies or triggers and uses no name index; callers must
        // treat -1 as no camp.
        if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit))
            return -1;

        float fSourcePosX = 0f;
        float fSourcePosZ = 0f;

        // Every name below is this prefix, then m_CurrentCampIndex, then a suffix; with the index
        // at 1001, the factory is UtilsCA_CAMPA_1001_FACTORY and the spawn trigger is
        // UtilsCA_CAMPA_1001_TRIGGER_SPAWN.
        string strCampPrefix = "UtilsCA_CAMPA_";
        string strDeployZoneIgnore = "true"; // every camp will have this true
        string strSpawnTriggerLocation = null;
        int iMoveTrigger = -1;
        int iLoopTrigger = -1;
        int iSpawnTrigger = -1;

        // Passing an existing army id lets several camps deploy into one army, while -1 creates a
        // fresh deploy army for this camp alone.
        int paID = nPredefinedArmyID;
        if (paID == -1)
            paID = RandomMap.CreateArmy(playerID, strCampPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");

        // Factory
        ObjectDef objdCampFactory = new ObjectDef(strCampPrefix + m_CurrentCampIndex + "_FACTORY");
        objdCampFactory.AddItem(strFactoryUnit, 1, 0);
        objdCampFactory.AddToClass(cSpawnerClass);

        // edge distance
        if (nEdgeDist > 0)
        {
            // Edge and class constraints are added only for positive distances; 0 or a negative
            // value places the factory without them.
            Constraint edgeConCamp = new EdgeDistanceConstraint(strCampPrefix + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
            objdCampFactory.AddConstraint(edgeConCamp);
        }
        // class distance
        if (nClassDist > 0)
        {
            // The constraint is measured against cSpawnerClass, the same class the factory has
            // just joined, so each new factory keeps nClassDist from factories placed earlier in
            // that class.
            Constraint classConCamp = new ClassDistanceConstraint(strCampPrefix + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
            objdCampFactory.AddConstraint(classConCamp);
        }

        // place the factory and record its x and z positions
        objdCampFactory.PlaceInArea(playerID, spawnArea, 1);
        // The factory's actual position is read back, because the constraints decide where it
        // lands inside spawnArea; that position becomes the deploy point and the base for the
        // grouping offsets.
        RandomMap.GetUnitPosition(objdCampFactory.GetUnitPlacedOfPlayer(playerID), out fSourcePosX, out fSourcePosZ);

        // create the spawn trigger location string
        strSpawnTriggerLocation = RandomMap.GetTriggerLocationString(fSourcePosX, fSourcePosZ);

        // army to keep track of created units
        int saID = RandomMap.CreateArmy(playerID, strCampPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
        // The spawn army holds the placed factory, which ties the distance condition on the spawn
        // trigger to the factory's own position.
        RandomMap.AddUnitsToArmy(playerID, saID, objdCampFactory.mID);

        // Do Grouping Stuff if this camp is part of a group/line
        if (!string.IsNullOrEmpty(strCampGrouping))
            UtilsAH_AddGrouping(playerID, strCampGrouping, fSourcePosX + offsetX, fSourcePosZ + offsetZ, strCampPrefix, m_CurrentCampIndex, bRotate);

        // Trigger that moves the camp spawns to another location
        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            // force the army to move
            if (bForceArmy == true)
            {
                // stores an timed loop so that if the army does get stuck it will still move
                iLoopTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true );
                // The loop trigger re-issues the move for the deploy army on a timer of 19, which
                // is fixed here while Core_MakeCampAtLoc takes it from nLoopDelay.
                TriggerCondition_Timer(19);
                TriggerEffect_ArmyMove(playerID, paID, strTargetLoc, "true");
            }

            // move army to target area
            iMoveTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            // iLoopTrigger is still -1 here when bForceArmy is false, so only forced camps hand a
            // loop trigger to the move effect.
            TriggerEffect_ArmyMove(playerID, paID, strTargetLoc, "true", iLoopTrigger);
        }

        // Main Trigger that controls when and if the wave of units come out
        iSpawnTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
        // The timer and every condition that follows are added to this same spawn trigger, since
        // these calls act on the most recently created trigger.
        TriggerCondition_Timer(nSpawnInterval);

        // Forces the spawner to make the spawned array a certain amount before deploying units
        if (saID > -1)
        {
            // Core_MakeCampAtLoc skips this check when no factory was placed, because its saID
            // stays -1.
            TriggerCondition_ArmyDistanceToPoint(playerID, saID, strSpawnTriggerLocation, "<",10);
        }

        // Forces the spawner to keep a certain amount of units before it deploys.
        if (MaintainCount > 0)
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);

        // Check if the quest has ended
        if (!string.IsNullOrEmpty(strReqQuestVar))
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);

        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);

        // Whatever strReqQuestVar says, every camp stops deploying once the quest variable
        // ATTACK_COMPLETE is no longer 0.
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        // Each pass of the spawn trigger deploys one strDeployUnit at the factory's position into
        // the deploy army, ignoring the deploy zone.
        TriggerEffect_ArmyDeploy(playerID, paID,  strDeployUnit, strSpawnTriggerLocation, 1, strDeployZoneIgnore);

        // if a move trigger was made fire it off
        if (iMoveTrigger > -1)
            TriggerEffect_FireEvent(iMoveTrigger);

        // sets start delay timer if we are so concerned
        if ( nStartDelay > 0 )
        {
            // SetTriggerActive has to run while the spawn trigger is still the latest trigger, so
            // that it disables the spawn trigger and not the start trigger created next; the start
            // trigger then fires the spawn trigger after nStartDelay.
            SetTriggerActive(false);
            CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(iSpawnTrigger);
        }

        // The index is incremented only after every name for this camp is built, so all objects,
        // armies and triggers of one camp share a single number.
        m_CurrentCampIndex++;

        // The spawn trigger's id is returned even when a start trigger was also made, so callers
        // get the repeating spawn trigger.
        return iSpawnTrigger;
    }

    /*
        Makes a camp in a player start or in a location

        This camp has a factory, a spawner that sometimes has an army
        This camp also may have a timer start delay on it.
        This camp is placed many ways as you can see the number of parameters
        -Camps also support constraints on spawner, add to the constraint list

        Features:
        -Each camp has an Army that gets created and constantly gets new units from Specified Unit.
        -The spawner builds the units that you specify, ways greater than 1 does not work
        -Each camp also has distance constraints on the factory between the camp, the edge and other camps
        -Camps have many ways to move so large factories can be made.
        -Camps can be linked to lines so you can have it spawn units over a certain time
        -Camps can have a delay time before its spawns units and you can force the spawner to make the same number of units die before it spits out more.
        -The parameter maintainCount will check against the unit deployed type and will stop deploying once you have achieved that number.
    */
    private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints, float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
    {
        float fSourcePosX = 0f;
        float fSourcePosZ = 0f;

        // The naming matches the area builder but uses the CAMPL prefix and draws from the same
        // counter; if an area camp took 1001, the next camp here is UtilsCA_CAMPL_1002.
        string strCampPrefix = "UtilsCA_CAMPL_";
        string strDeployZoneIgnore = "true"; // every camp will have this true
        string strSpawnTriggerLocation = null;
        int iMoveTrigger = -1;
        int iLoopTrigger = -1;
        int iSpawnTrigger = -1;
        // There is no early return in this builder: an empty strFactoryUnit selects the
        // factory-less branch, and saID stays -1 unless a factory is placed.
        int saID = -1;

        int paID = nPredefinedArmyID;
        if (paID == -1)
            paID = RandomMap.CreateArmy(playerID, strCampPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");

        // Create the army spawner
        if (!string.IsNullOrEmpty(strFactoryUnit))
        {
            // Factory
            ObjectDef objdCampFactory = new ObjectDef(strCampPrefix + m_CurrentCampIndex + "_FACTORY");
            objdCampFactory.AddItem(strFactoryUnit, 1, 0);
            // min and max distance
            objdCampFactory.SetMinDistance(minFactoryDistance);
            // The min and max distance and the caller's constraint list decide where near locX and
            // locZ the factory may land; a null list just skips the extra constraints.
            objdCampFactory.SetMaxDistance(maxFactoryDistance);
            // add in the barracks class
            objdCampFactory.AddToClass(cSpawnerClass);
            // Add in campers constraint list (edge, class, etc);
            if (factoryConstraints != null)
            {
                foreach (Constraint tempConstraint in factoryConstraints)
                {
                    objdCampFactory.AddConstraint(tempConstraint);
                }
            }
            // place the factory at the x z location we sent it
            objdCampFactory.PlaceAtLoc(playerID, locX, locZ, 1);
            // The spawn point follows the factory's actual placed position rather than the raw
            // locX and locZ.
            RandomMap.GetUnitPosition(objdCampFactory.GetUnitPlacedOfPlayer(playerID), out fSourcePosX, out fSourcePosZ);

            // create the spawn trigger location string
            strSpawnTriggerLocation = RandomMap.GetTriggerLocationString(fSourcePosX, fSourcePosZ);

            // army to keep track of created units for count matching
            saID = RandomMap.CreateArmy(playerID, strCampPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
            RandomMap.AddUnitsToArmy(playerID, saID, objdCampFactory.mID);
        }
        // no factory, just a camp based on a location
        else
        {
            // Without a factory, locX and locZ are treated as map fractions and converted to
            // meters before they become the deploy point.
            fSourcePosX = XFractionToMeters(locX);
            fSourcePosZ = ZFractionToMeters(locZ);

            // create the spawn trigger location string
            strSpawnTriggerLocation = RandomMap.GetTriggerLocationString(fSourcePosX, fSourcePosZ);
        }

        // Do Grouping Stuff if this camp is part of a group/line
        if (!string.IsNullOrEmpty(strCampGrouping))
            UtilsAH_AddGrouping(playerID, strCampGrouping, fSourcePosX + offsetX, fSourcePosZ + offsetZ, strCampPrefix, m_CurrentCampIndex, bRotate);

        // Trigger that moves the camp spawns to another location
        if (!string.IsNullOrEmpty(strTargetLoc))
        {
            // force the army to move
            if (bForceArmy == true)
            {
                // stores an timed loop so that if the army/unit does get stuck it will still move
                iLoopTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true );
                // The caller sets the loop's repeat timer through nLoopDelay, instead of the fixed
                // 19 used by the area builder.
                TriggerCondition_Timer(nLoopDelay);
                TriggerEffect_ArmyMove(playerID, paID, strTargetLoc, "true");
            }

            // move army to target area
            iMoveTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, paID, strTargetLoc, "true", iLoopTrigger);
        }

        // Main Trigger that controls when and if the wave of units come out
        iSpawnTrigger = CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);

        // hack to account for slower processing due to more units from fast flowing lines
        if (nSpawnInterval <= 5)
            RandomMap.SetTriggerPriority(4);

        // The priority is set on the spawn trigger only for intervals of 5 or less: with
        // nSpawnInterval 5 it is raised to 4, and with 6 it is left as is.
        TriggerCondition_Timer(nSpawnInterval);

        // Forces the spawner to make the spawned array a certain amount before deploying units
        if (saID > -1)
        {
            // A location-only camp has no distance check and deploys on the timer, count, quest
            // and population conditions alone.
            TriggerCondition_ArmyDistanceToPoint(playerID, saID, strSpawnTriggerLocation, "<", 10);
        }

        // Forces the spawner to keep a certain amount of units before it deploys.
        if (MaintainCount > 0)
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);

        // Check if the quest has ended
        if (!string.IsNullOrEmpty(strReqQuestVar))
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);

        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);

        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        // A location-only camp still produces units, because the deploy uses the computed location
        // and not a factory.
        TriggerEffect_ArmyDeploy(playerID, paID, strDeployUnit, strSpawnTriggerLocation, 1, strDeployZoneIgnore);

        // if a move trigger was made fire it off
        if (iMoveTrigger > -1)
            TriggerEffect_FireEvent(iMoveTrigger);

        // sets start delay timer if we are so concerned
        if ( nStartDelay > 0 )
        {
            // As in the area builder, the spawn trigger is disabled before the start trigger is
            // created, and the start trigger fires it after nStartDelay.
            SetTriggerActive(false);
            CreateTrigger(strCampPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(iSpawnTrigger);
        }

        m_CurrentCampIndex++;

        // The spawn trigger id is returned; unlike the area builder, this method never returns -1
        // by itself.
        return iSpawnTrigger;
    }

}
