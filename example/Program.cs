/*
 * Turns each name=value argument into an engine variable, runs the map script once, and then
 * prints every line the engine recorded while it ran.
 */
using System;

/* ##AHDOC##
{
"name":"Program",
"preName":"",
"description":"The start: does the engine's part of loading the map on the engine stand-in and prints its log.",
"references":[
],
}
*/

public class Program
{
    public static void Main(string[] args)
    {
        // each argument name=value becomes an engine variable
        foreach (string strArg in args)
        {
            // Only the first '=' splits, so 'a=b=c' sets a to 'b=c'. An argument with no '=' is
            // skipped, and a repeated name keeps its last value.
            int nSplit = strArg.IndexOf('=');
            if (nSplit < 0)
                continue;
            RandomMap.m_Variables[strArg.Substring(0, nSplit)] = strArg.Substring(nSplit + 1);
        }

        // load the map
        RMScript rmScript = new RMScript();
        rmScript.Main();

        foreach (string strLine in RandomMap.m_Log)
            Console.WriteLine(strLine);
    }
}
