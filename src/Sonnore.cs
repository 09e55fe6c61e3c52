/*
 * Declares sound kinds, such as hit at value 2, which is played on trigger entry.
 */
using UnityEngine;
using System;

[Serializable]
public enum Sonnore {nothing,atk,hit,click,bonus,action,buy,buynot,boost,take,dead,atk1,atk2,atk3,shoot,explo}
