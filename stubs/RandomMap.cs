/*
 * All state lives in static fields that the RandomMap constructor resets. Each new map therefore
 * restarts the log and the unit, army, trigger and object-definition numbering at zero, while the
 * variables carry over from before.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/* ##AHDOC##
{
"name":"RandomMap",
"preName":"",
"description":"STAND-IN for the game's random-map engine, which is not rebuilt here. It reads a plain-text scenario, places each unit at the point it is given and logs each call that changes the map, a line each.",
"references":[
],
}
*/

// STAND-IN: this file stands in for the game's random-map engine. It runs no game and does not search
// for a spot that meets the constraints: it records what the map script asks of it in m_Log.
public abstract class RandomMap
{
    // the engine variables, set by the start before the map loads
    public static Dictionary<string, string> m_Variables = new Dictionary<string, string>();

    // one line for each call that changes the map; a trigger's conditions and effects stand indented under it
    public static List<string> m_Log = new List<string>();

    internal static int m_nObjectDefs = 0;
    private static Dictionary<string, Area> m_Areas = new Dictionary<string, Area>();
    private static List<float[]> m_UnitPositions = new List<float[]>();
    private static float m_fSizeX = 0f;
    private static float m_fSizeZ = 0f;
    private static int m_nArmies = 0;
    private static int m_nTriggers = 0;

    protected RandomMap()
    {
        // a new map starts from an empty engine; the variables stay
        m_Log.Clear();
        m_Areas.Clear();
        m_UnitPositions.Clear();
        m_fSizeX = 0f;
        m_fSizeZ = 0f;
        m_nArmies = 0;
        m_nTriggers = 0;
        m_nObjectDefs = 0;
    }

    public abstract void Main();

    // a call as a line: its name and its values in order, text in quotes
    private static string Call(string strName, params object[] values)
    {
        string strLine = strName + "(";
        for (int i = 0; i < values.Length; i++)
        {
            if (i > 0)
                strLine += ", ";
            if (values[i] is string)
                strLine += "\"" + values[i] + "\"";
            else if (values[i] is bool)
                strLine += ((bool)values[i] ? "true" : "false");
            else
                strLine += System.Convert.ToString(values[i], CultureInfo.InvariantCulture);
        }
        return strLine + ")";
    }

    // a condition or an effect of the current trigger
    private static void TriggerLine(string strName, params object[] values)
    {
        m_Log.Add("  " + Call(strName, values));
    }

    public static string VariableGet(string strName, string strDefault)
    {
        if (m_Variables.ContainsKey(strName))
            return m_Variables[strName];
        return strDefault;
    }

    // scenario lines: "size <x meters> <z meters>" and "area <name> <x fraction> <z fraction>"; "#" starts a comment
    public static void InitializeFromScenario(string strFile)
    {
        m_Log.Add(Call("InitializeFromScenario", strFile));
        foreach (string strLine in File.ReadAllLines(strFile))
        {
            string[] parts = strLine.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
                continue;
            if (parts[0] == "size")
            {
                m_fSizeX = float.Parse(parts[1], CultureInfo.InvariantCulture);
                m_fSizeZ = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            else if (parts[0] == "area")
                m_Areas[parts[1]] = new Area(float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture));
        }
    }

    public static Area GetAreaByName(string strName)
    {
        return m_Areas[strName];
    }

    public static float XFractionToMeters(float fFraction)
    {
        return fFraction * m_fSizeX;
    }

    public static float ZFractionToMeters(float fFraction)
    {
        return fFraction * m_fSizeZ;
    }

    public static string GetTriggerLocationString(float fX, float fZ)
    {
        return fX.ToString(CultureInfo.InvariantCulture) + ",0," + fZ.ToString(CultureInfo.InvariantCulture);
    }

    public static void SetStatusText(string strText, float fProgress)
    {
        m_Log.Add(Call("SetStatusText", strText, fProgress));
    }

    public static void SetBaseTerrain(string strTerrain)
    {
        m_Log.Add(Call("SetBaseTerrain", strTerrain));
    }

    public static void SetSkipBeautify(bool bSkip)
    {
        m_Log.Add(Call("SetSkipBeautify", bSkip));
    }

    public static int CreateArmy(int playerID, string strName)
    {
        m_Log.Add(Call("CreateArmy", playerID, strName) + " -> " + m_nArmies);
        return m_nArmies++;
    }

    public static void AddUnitsToArmy(int playerID, int armyID, int objectDefID)
    {
        m_Log.Add(Call("AddUnitsToArmy", playerID, armyID, objectDefID));
    }

    // places one unit at x, z in meters and gives its id
    internal static int PlaceUnit(string strObjectDef, int playerID, string strProto, float fX, float fZ)
    {
        m_Log.Add(Call("PlaceUnit", strObjectDef, playerID, strProto, fX, fZ) + " -> " + m_UnitPositions.Count);
        m_UnitPositions.Add(new float[] { fX, fZ });
        return m_UnitPositions.Count - 1;
    }

    public static void GetUnitPosition(int unitID, out float fX, out float fZ)
    {
        fX = m_UnitPositions[unitID][0];
        fZ = m_UnitPositions[unitID][1];
    }

    // the engine turns the grouping at random when bRotate is true; the stand-in only logs the flag
    public static void PlaceGrouping(string strName, int playerID, string strGrouping, float fX, float fZ, Class cGroupingClass, bool bRotate)
    {
        m_Log.Add(Call("PlaceGrouping", strName, playerID, strGrouping, fX, fZ, cGroupingClass.mName, bRotate));
    }

    // makes a new trigger the current one
    public static int CreateTrigger(string strName, bool bActive, bool bRunImmediately, bool bLoop = false)
    {
        m_Log.Add(Call("CreateTrigger", strName, bActive, bRunImmediately, bLoop) + " -> " + m_nTriggers);
        return m_nTriggers++;
    }

    public static void SetTriggerActive(bool bActive)
    {
        TriggerLine("SetTriggerActive", bActive);
    }

    public static void SetTriggerPriority(int nPriority)
    {
        TriggerLine("SetTriggerPriority", nPriority);
    }

    public static void TriggerCondition_Timer(float nSeconds)
    {
        TriggerLine("TriggerCondition_Timer", nSeconds);
    }

    public static void TriggerCondition_ArmyDistanceToPoint(int playerID, int armyID, string strLocation, string strOp, float nDistance)
    {
        TriggerLine("TriggerCondition_ArmyDistanceToPoint", playerID, armyID, strLocation, strOp, nDistance);
    }

    public static void TriggerCondition_PlayerUnitCount(int playerID, string strUnit, string strOp, int nCount)
    {
        TriggerLine("TriggerCondition_PlayerUnitCount", playerID, strUnit, strOp, nCount);
    }

    public static void TriggerCondition_PlayerPopulation(int playerID, string strOp, int nPopulation)
    {
        TriggerLine("TriggerCondition_PlayerPopulation", playerID, strOp, nPopulation);
    }

    public static void TriggerCondition_QuestVarCheck(string strVar, string strOp, int nValue)
    {
        TriggerLine("TriggerCondition_QuestVarCheck", strVar, strOp, nValue);
    }

    public static void TriggerEffect_QuestVarSet(string strVar, int nValue)
    {
        TriggerLine("TriggerEffect_QuestVarSet", strVar, nValue);
    }

    public static void TriggerEffect_ArmyDeploy(int playerID, int armyID, string strUnit, string strLocation, int nCount, string strIgnoreDeployZone)
    {
        TriggerLine("TriggerEffect_ArmyDeploy", playerID, armyID, strUnit, strLocation, nCount, strIgnoreDeployZone);
    }

    public static void TriggerEffect_ArmyMove(int playerID, int armyID, string strLocation, string strAttackMove, int iLoopTrigger = -1)
    {
        TriggerLine("TriggerEffect_ArmyMove", playerID, armyID, strLocation, strAttackMove, iLoopTrigger);
    }

    public static void TriggerEffect_FireEvent(int iTrigger)
    {
        TriggerLine("TriggerEffect_FireEvent", iTrigger);
    }

    public static void TriggerEffect_ModifyUnitRangedDPS(int playerID, string strUnit, float fValue1, float fValue2, float fValue3, float fValue4)
    {
        TriggerLine("TriggerEffect_ModifyUnitRangedDPS", playerID, strUnit, fValue1, fValue2, fValue3, fValue4);
    }

    public static void TriggerEffect_ModifyUnitHealth(int playerID, string strUnit, int nValue1, int nValue2)
    {
        TriggerLine("TriggerEffect_ModifyUnitHealth", playerID, strUnit, nValue1, nValue2);
    }
}

// a named area of the scenario, its location as fractions of the map
public class Area
{
    public float mX;
    public float mZ;

    public Area(float fX, float fZ)
    {
        mX = fX;
        mZ = fZ;
    }
}

public class Class
{
    public string mName;

    public Class(string strName)
    {
        mName = strName;
    }
}

// the stand-in does not search for a spot that meets the constraints, so it keeps none of their values
public abstract class Constraint
{
}

public class ClassDistanceConstraint : Constraint
{
    public ClassDistanceConstraint(string strName, Class cClass, float fDistance)
    {
    }
}

public class EdgeDistanceConstraint : Constraint
{
    public EdgeDistanceConstraint(string strName, Area area, float fDistance)
    {
    }
}

public class ObjectDef
{
    public int mID;
    private string m_strName;
    private List<string> m_Protos = new List<string>();
    private Dictionary<int, int> m_FirstUnitOfPlayer = new Dictionary<int, int>();

    public ObjectDef(string strName)
    {
        m_strName = strName;
        mID = RandomMap.m_nObjectDefs++;
    }

    // the stand-in places all of an item's units at one spot
    public void AddItem(string strProto, int nCount, float fClusterDistance)
    {
        for (int i = 0; i < nCount; i++)
            m_Protos.Add(strProto);
    }

    // classes, constraints and distances steer the engine's search for a spot, which the stand-in does not do
    public void AddToClass(Class cClass)
    {
    }

    public void AddConstraint(Constraint constraint)
    {
    }

    public void SetMinDistance(float fDistance)
    {
    }

    public void SetMaxDistance(float fDistance)
    {
    }

    public void PlaceInArea(int playerID, Area area, int nTimes)
    {
        Place(playerID, RandomMap.XFractionToMeters(area.mX), RandomMap.ZFractionToMeters(area.mZ), nTimes);
    }

    // x and z are fractions of the map
    public void PlaceAtLoc(int playerID, float fX, float fZ, int nTimes)
    {
        Place(playerID, RandomMap.XFractionToMeters(fX), RandomMap.ZFractionToMeters(fZ), nTimes);
    }

    private void Place(int playerID, float fX, float fZ, int nTimes)
    {
        for (int i = 0; i < nTimes; i++)
        {
            foreach (string strProto in m_Protos)
            {
                int unitID = RandomMap.PlaceUnit(m_strName, playerID, strProto, fX, fZ);
                if (!m_FirstUnitOfPlayer.ContainsKey(playerID))
                    m_FirstUnitOfPlayer[playerID] = unitID;
            }
        }
    }

    public int GetUnitPlacedOfPlayer(int playerID)
    {
        if (m_FirstUnitOfPlayer.ContainsKey(playerID))
            return m_FirstUnitOfPlayer[playerID];
        return -1;
    }
}
