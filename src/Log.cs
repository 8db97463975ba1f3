using UnityEngine;

/// <summary>The game's error log: the message with the type of the object that reports it.</summary>
public static class Log
{
    public static void error(object sender, string message)
    {
        Debug.LogError((sender == null ? "" : sender.GetType().Name) + message);
    }
}
