/*
 * While an instance exists, collects each exception message and stack trace logged into one static
 * list, which CopyExceptionLog puts on the clipboard.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExceptionLog : BaseObject
{
    public static List<string> exceptionLog = new List<string>();

    private void Awake()
    {
        Application.logMessageReceived += ApplicationOnLogMessageReceived;
    }

    private void ApplicationOnLogMessageReceived(string condition, string stacktrace, LogType type)
    {
        // Errors, warnings and asserts are not recorded.
        if (type == LogType.Exception)
        {
            exceptionLog.Add(condition + " \n" + stacktrace);
        }
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= ApplicationOnLogMessageReceived;
    }

    public static void CopyExceptionLog()
    {
        EgoTool.CopyToClipboard(exceptionLog.GetLog());
    }
}
