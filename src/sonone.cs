/*
 * Declares six sound values numbered 0 to 5, with nothing as the default.
 */
using UnityEngine;

[System.Serializable]
public enum sonone {nothing,click,buy,buynot,win,money}
