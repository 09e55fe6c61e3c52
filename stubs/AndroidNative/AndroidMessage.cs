// Stand-in for Android Native's AndroidMessage popup: logs its title and message.
using UnityEngine;

public class AndroidMessage
{
    public static void Create(string title, string message) => Debug.Log("AndroidMessage: " + title + ": " + message);
}
