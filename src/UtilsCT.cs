/* ##AHDOC##
{
"name":"UtilsCT",
"preName":"UtilsCT_",
"description":"This file holds the unit tuning helpers of RMScript.",
"references":[
],
}
*/

public partial class RMScript
{
    // change a unit's ranged DPS for the player at once
    private void UtilsCT_ModifyUnitRangedDPS(int playerID, string strUnit, float fValue1, float fValue2, float fValue3, float fValue4)
    {
        CreateTrigger("UtilsCT_RANGEDDPS_" + m_CurrentCTTriggerIndex + "_TRIGGER", true, true);
        TriggerEffect_ModifyUnitRangedDPS(playerID, strUnit, fValue1, fValue2, fValue3, fValue4);

        m_CurrentCTTriggerIndex++;
    }

    // change a unit's health for the player at once
    private void UtilsCT_ModifyUnitHealth(int playerID, string strUnit, int nValue1, int nValue2)
    {
        CreateTrigger("UtilsCT_HEALTH_" + m_CurrentCTTriggerIndex + "_TRIGGER", true, true);
        TriggerEffect_ModifyUnitHealth(playerID, strUnit, nValue1, nValue2);

        m_CurrentCTTriggerIndex++;
    }
}
