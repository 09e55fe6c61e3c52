/*
 * Declares five event values numbered 0 to 4, with noting as the default.
 */
using UnityEngine;


[System.Serializable]
public enum doEvent 
{
	noting,doatk,dodef,doboost,dobot
}
