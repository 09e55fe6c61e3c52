/*
 * Lists advertising network choices, with nothing as the default value 0.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public enum Adztype 
{
	nothing,admob,unity,charboost,vungle
}
