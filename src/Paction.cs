/*
 * Declares action values numbered from 0, with jump last at value 16.
 */
using UnityEngine;


[System.Serializable]
public enum Paction 
{
	nothing,atk,def,hit,shoot,dead,super,special,
	atka,atkb,atkc,atkd,atke,atkf,atkg,atkh,
	jump
}
