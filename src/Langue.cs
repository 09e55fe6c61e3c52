/*
 * Lists thirteen language codes, with en as value 0 and the default.
 */
using UnityEngine;

public enum Langue 
{
	en,ar,zh,de,fr,hi,it,ko,ja,pt,ru,tr,es
}
