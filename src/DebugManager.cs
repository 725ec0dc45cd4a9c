/*
 * Static log, warning and error calls; each body is empty, so calls do nothing.
 */
using UnityEngine;
using TMPro;

public class DebugManager
{
    public static void Log(object tMessage)
    {
    }
    public static void LogWarning(object tMessage)
    {
    }
    public static void LogError(object tMessage)
    {
    }
}
