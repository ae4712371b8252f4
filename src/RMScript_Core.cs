/*
 * Part of RMScript. It caches terrain data by name, and turns the comma-separated externalObjects
 * engine variable into one object definition per entry, each placed at the map's centre for player
 * 0.
 */
using System;

/* ##AHDOC##
{
"name":"RMScript_Core",
"preName":"",
"description":"This file holds the terrain types, GetTerrain and PlaceExternalObjects of RMScript.",
"references":[
],
}
*/

public partial class RMScript
{
    public class TerrainData
    {
        public string strName;

        public TerrainData(string strTerrainName)
        {
            strName = strTerrainName;
        }
    }

    public enum TerrainPickerRegionType
    {
    }

    public class AnimalCollective
    {
    }

    // get a terrain's data, adding it on first use, and make it the map's base terrain
    private TerrainData GetTerrain(string strTerrainName)
    {
        // Adding only on a miss keeps one TerrainData per name. The base terrain is still set on
        // every call, not only the first.
        if (!terrainList.ContainsKey(strTerrainName))
            terrainList.Add(strTerrainName, new TerrainData(strTerrainName));

        TerrainData terrainData = terrainList[strTerrainName];
        SetBaseTerrain(terrainData.strName);
        return terrainData;
    }

    // place the external objects that the engine hands in (Markets, Relics, etc.) for player 0 at the map's centre
    private void PlaceExternalObjects(Class cAvoidClass, float nClassDist)
    {
        // RemoveEmptyEntries means an unset or empty variable places nothing. Entries are not
        // trimmed, so ' Relic' keeps its space.
        string[] externalObjects = RandomMap.VariableGet("externalObjects", "").Split(',', StringSplitOptions.RemoveEmptyEntries);
        foreach (string strObject in externalObjects)
        {
            // The same m_CurrentObjectIndex names both the definition and its constraint. It is
            // raised after each placement, so names stay distinct across calls.
            ObjectDef objdExternal = new ObjectDef("EXTERNAL_OBJECT_" + m_CurrentObjectIndex);
            objdExternal.AddItem(strObject, 1, 0);

            // keep it away from the class
            if (nClassDist > 0)
                objdExternal.AddConstraint(new ClassDistanceConstraint("EXTERNAL_OBJECT_" + m_CurrentObjectIndex + "_CLASS", cAvoidClass, nClassDist));

            objdExternal.PlaceAtLoc(0, 0.5f, 0.5f, 1);
            m_CurrentObjectIndex++;
        }
    }
}
