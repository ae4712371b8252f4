/* ##AHDOC##
{
"name":"UtilsAH",
"preName":"UtilsAH_",
"description":"This file holds the area, attack complete and grouping helpers of RMScript.",
"references":[
],
}
*/

public partial class RMScript
{
    // the trigger location string of the scenario's area with that name
    private string UtilsAH_ConvertAreaToTriggerString(string strAreaName)
    {
        Area questArea = RandomMap.GetAreaByName(strAreaName);
        return RandomMap.GetTriggerLocationString(XFractionToMeters(questArea.mX), ZFractionToMeters(questArea.mZ));
    }

    // set ATTACK_COMPLETE to 1 after nSeconds, which stops the waves, the conditional attacks and the camps
    private void UtilsAH_SetAttackComplete(float nSeconds)
    {
        CreateTrigger("UtilsAH_FORCECOMPLETE_" + m_CurrentForceCompleteIndex + "_TRIGGER", true, false);
        TriggerCondition_Timer(nSeconds);
        TriggerEffect_QuestVarSet("ATTACK_COMPLETE", 1);

        m_CurrentForceCompleteIndex++;
    }

    // place a camp's grouping at x, z (meters), turned at random by the engine when bRotate is true
    private void UtilsAH_AddGrouping(int playerID, string strGrouping, float x, float z, string strCampPrefix, int campIndex, bool bRotate)
    {
        RandomMap.PlaceGrouping(strCampPrefix + campIndex + "_GROUPING", playerID, strGrouping, x, z, playerGroupingClass, bRotate);
    }
}
