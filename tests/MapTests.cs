/*
 * Each test clears the variables, runs Program.Main with a scenarioFile argument and others, and
 * checks the static log it leaves. The checks use prefix counts, exact lines, or whole triggers
 * matched by regex. Triggers rebuilds each trigger as its CreateTrigger line joined by newlines to
 * the indented lines after it. TriggerWith picks the first such block that holds a given line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/* ##AHDOC##
{
"name":"MapTests",
"preName":"",
"description":"Tests of the map's jobs, each through new RMScript().Main() on the engine stand-in, as the start runs it.",
"references":[
],
}
*/

// the stand-in's state is static: one map at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
    /// <summary>
    /// The scenario is looked up beside the test binaries, so it must be copied to the output
    /// folder.
    /// </summary>
    private static readonly string strScenario = "scenarioFile=" + Path.Combine(AppContext.BaseDirectory, "C03_R1M31_ProtectAlly.scenario");

    // an active trigger that does not loop and does not run at once
    private const string strTimedTrigger = "^CreateTrigger\\(\"[^\"]+\", true, false, false\\) -> \\d+\n";

    // load the map through the start with only these engine variables, and give the stand-in's log
    private static List<string> Run(params string[] args)
    {
        // Clearing first stops a variable such as playerLevel from one test carrying into the
        // next, because Program.Main only adds to the static dictionary.
        RandomMap.m_Variables.Clear();
        Program.Main(args);
        // The list returned is the static log itself, so each result must be used before the next
        // Run clears it.
        return RandomMap.m_Log;
    }

    // each trigger of the log with its indented lines, a line each
    private static List<string> Triggers(List<string> log)
    {
        List<string> triggers = new List<string>();
        foreach (string strLine in log)
        {
            // Indented lines that come before any CreateTrigger are dropped, because there is no
            // trigger to join them to.
            if (strLine.StartsWith("CreateTrigger("))
                triggers.Add(strLine);
            else if (strLine.StartsWith("  ") && triggers.Count > 0)
                triggers[triggers.Count - 1] += "\n" + strLine;
        }
        return triggers;
    }

    private static string TriggerWith(List<string> log, string strLine)
    {
        foreach (string strTrigger in Triggers(log))
        {
            // The added newlines make the wanted text match only a whole indented line, including
            // the trigger's last one, not part of a longer line.
            if ((strTrigger + "\n").Contains("\n  " + strLine + "\n"))
                return strTrigger;
        }
        // An empty string means no trigger matched. IndexOf then gives -1, and the regex checks
        // fail.
        return "";
    }

    private static int CountStartingWith(List<string> log, string strStart)
    {
        int nCount = 0;
        foreach (string strLine in log)
        {
            if (strLine.StartsWith(strStart))
                nCount++;
        }
        return nCount;
    }

    [Fact]
    public void MapLoadsWithTerrainAndExternalObjects()
    {
        // Only 'Market,Relic' can account for the two PlaceUnit lines, so nothing else is placed
        // by default. The last line shows the load ran to its end.
        List<string> log = Run(strScenario, "externalObjects=Market,Relic");

        Assert.Contains("SetBaseTerrain(\"Celtic Alps\")", log);
        Assert.Contains("PlaceUnit(\"EXTERNAL_OBJECT_1\", 0, \"Market\", 200, 200) -> 0", log);
        Assert.Equal(2, CountStartingWith(log, "PlaceUnit("));
        Assert.Equal("SetStatusText(\"Done.\", 1)", log[log.Count - 1]);
    }

    [Fact]
    public void NoExternalObjectsPlacesNothing()
    {
        List<string> log = Run(strScenario, "externalObjects=");

        Assert.Equal(0, CountStartingWith(log, "PlaceUnit("));
        Assert.Equal("SetStatusText(\"Done.\", 1)", log[log.Count - 1]);
    }

    [Fact]
    public void NoScenarioFailsToLoad()
    {
        List<string> log = Run("externalObjects=Market");

        Assert.Contains("SetStatusText(\"Failed to load. Invalid scenarioFile.\", 1)", log);
        Assert.Equal(0, CountStartingWith(log, "CreateTrigger("));
        Assert.Equal(0, CountStartingWith(log, "PlaceUnit("));
    }

    [Fact]
    public void SpearmanWaveComesTwelveTimesFromEachSpawnInTurn()
    {
        string[] spawns = new string[] { "50,0,350", "200,0,350", "350,0,350" };
        string[] targets = new string[] { "200,0,200", "100,0,50", "300,0,50" };
        List<string> log = Run(strScenario);
        List<string> triggers = Triggers(log);

        // nFirst is the 80-second wave; the following triggers must be the waves in order. For
        // example, i = 4 gives Timer(112) and spawns[1] '200,0,350' moving to '100,0,50'.
        int nFirst = triggers.IndexOf(TriggerWith(log, "TriggerCondition_Timer(80)"));
        for (int i = 0; i < 12; i++)
        {
            // (\d+) captures the deployed army id, and \1 requires the move to use that same army.
            Assert.Matches(strTimedTrigger
                + "  TriggerCondition_Timer\\(" + (80 + i * 8) + "\\)\n"
                + "  TriggerCondition_QuestVarCheck\\(\"ATTACK_COMPLETE\", \"==\", 0\\)\n"
                + "  TriggerEffect_ArmyDeploy\\(2, (\\d+), \"NPC_Barbarian_Spearman\", \"" + spawns[i % 3] + "\", 2, \"true\"\\)\n"
                + "  TriggerEffect_ArmyMove\\(2, \\1, \"" + targets[i % 3] + "\", \"true\", -1\\)$", triggers[nFirst + i]);
        }
        // The trigger after the twelfth wave must not deploy spearmen, which caps the waves at
        // twelve.
        Assert.DoesNotContain("NPC_Barbarian_Spearman", triggers[nFirst + 12]);
    }

    [Fact]
    public void ConditionalAttackWaitsForTheDefendersTower()
    {
        List<string> log = Run(strScenario);
        string strTrigger = TriggerWith(log, "TriggerCondition_Timer(265)");

        Assert.Matches(strTimedTrigger
            + "  TriggerCondition_Timer\\(265\\)\n"
            + "  TriggerCondition_PlayerUnitCount\\(1, \"Ce_Bldg_GuardTower\", \">=\", 1\\)\n"
            + "  TriggerCondition_QuestVarCheck\\(\"ATTACK_COMPLETE\", \"==\", 0\\)\n"
            + "  TriggerEffect_ArmyDeploy\\(2, (\\d+), \"Ce_Arc_Slinger\", \"50,0,350\", 2, \"true\"\\)\n"
            + "  TriggerEffect_ArmyMove\\(2, \\1, \"200,0,200\", \"true\", -1\\)$", strTrigger);

        // the clubmen of a conditional attack are the same unit as those of the waves
        Assert.Matches("TriggerCondition_Timer\\(580\\)\n"
            + "  TriggerCondition_PlayerUnitCount\\(1, \"Ce_Inf_LongSwordsman\", \">=\", 4\\)\n"
            + "  TriggerCondition_QuestVarCheck\\(\"ATTACK_COMPLETE\", \"==\", 0\\)\n"
            + "  TriggerEffect_ArmyDeploy\\(2, \\d+, \"NPC_Barbarian_Clubman\", ", string.Join("\n", log));
    }

    [Fact]
    public void AttackCompletesAt900Seconds()
    {
        string strTrigger = TriggerWith(Run(strScenario), "TriggerCondition_Timer(900)");

        Assert.Matches(strTimedTrigger
            + "  TriggerCondition_Timer\\(900\\)\n"
            + "  TriggerEffect_QuestVarSet\\(\"ATTACK_COMPLETE\", 1\\)$", strTrigger);
    }

    [Fact]
    public void SlingersAreNerfedForPlayer2AtOnce()
    {
        List<string> log = Run(strScenario);

        // Split('\n')[0] takes the CreateTrigger line. Its second true is the bRunImmediately
        // flag.
        Assert.Matches("^CreateTrigger\\(\"[^\"]+\", true, true, false\\) -> \\d+$", TriggerWith(log, "TriggerEffect_ModifyUnitRangedDPS(2, \"Ce_Arc_Slinger\", -0.2, -0.2, -0.2, -0.2)").Split('\n')[0]);
        Assert.Matches("^CreateTrigger\\(\"[^\"]+\", true, true, false\\) -> \\d+$", TriggerWith(log, "TriggerEffect_ModifyUnitHealth(2, \"Ce_Arc_Slinger\", -25, 0)").Split('\n')[0]);
    }

    [Fact]
    public void PlayerTierFollowsThePlayerLevel()
    {
        // Level 32 must give tier 2 and level 55 tier 4. With no playerLevel variable, the tier is
        // 0.
        Assert.NotEqual("", TriggerWith(Run(strScenario, "playerLevel=32"), "TriggerEffect_QuestVarSet(\"GT_PlayerTier\", 2)"));
        Assert.NotEqual("", TriggerWith(Run(strScenario, "playerLevel=55"), "TriggerEffect_QuestVarSet(\"GT_PlayerTier\", 4)"));
        Assert.NotEqual("", TriggerWith(Run(strScenario), "TriggerEffect_QuestVarSet(\"GT_PlayerTier\", 0)"));
    }
}
