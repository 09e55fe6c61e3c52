/*
 * Names the Unity tags that spawn points and targets are looked up by; tagg.ToString() is the tag.
 * Value 0 (nothing, also named nul) means no tag.
 */
using UnityEngine;

[System.Serializable]
public enum Tagg
{
	nothing, nul = nothing, Untagged, Respawn, Finish, MainCamera, Player, GameController, Work, Fast, Gold
}
