using System;

/* ##AHDOC##
{
"name":"UtilsGT",
"preName":"UtilsGT_",
"description":"This file holds the player tier helpers of RMScript.",
"references":[
],
}
*/

public partial class RMScript
{
    private int _gtCurrentPlayerTier = 0;

    // work out the player tier from the player's level that the engine hands in
    private void UtilsGT_PreInit()
    {
        int nPlayerLevel = int.Parse(RandomMap.VariableGet("playerLevel", _gtStartingPlayerLevel.ToString()));
        nPlayerLevel = Math.Clamp(nPlayerLevel, _gtStartingPlayerLevel, _gtMaxPlayerLevel);
        _gtCurrentPlayerTier = (nPlayerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier;
    }

    // hand the player tier to the quest
    private void UtilsGT_Init()
    {
        CreateTrigger("UtilsGT_TRACKING_" + _gtCurrentTrackingIndex + "_TRIGGER", true, true);
        TriggerEffect_QuestVarSet(_gtPlayerTier, _gtCurrentPlayerTier);

        _gtCurrentTrackingIndex++;
    }
}
