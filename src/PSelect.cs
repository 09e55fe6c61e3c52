/*
 * Declares six selection values numbered from 0, with nothing as the default.
 */
using UnityEngine;


[System.Serializable]
public enum PSelect 
{
	nothing,gmperso,gmcar,gmweapon,easybonus,easyunit
}
