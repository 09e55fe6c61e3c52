/*
 * Declares six values numbered 0 to 5, with Player_life first and the default.
 */
using UnityEngine;


[System.Serializable]
public enum cc 
{
	Player_life,Player_dmg,Boss_Life,Boss_atk,Bot_life,Bot_atk
}
