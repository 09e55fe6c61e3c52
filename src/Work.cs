/*
 * Adds reflection helpers that find methods by exact signature, and drives a unit that spawns the
 * selected option's prefab on the navigation mesh and retargets its cible component when team
 * events arrive. The selected index ido is set through setdo or change_work and read by create.
 * Handlers are attached to the easy events in OnEnable and detached in OnDisable and OnDestroy.
 * They rely on the info and cible components that Start caches from children, so an event that
 * arrives before Start does nothing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;
using UnityEngine.AI;

public static class Extensions2
{

	/// <summary>
	/// Keeps methods whose return type matches exactly, then pairs each with its parameters. A null
	/// paramTypes admits only parameterless methods; otherwise the count and each type must match
	/// in order. For example, void with {typeof(int)} and public instance flags finds setdo,
	/// change_work and the on handlers of work.
	/// </summary>
	public static List<MethodInfo> GetMethods(this MonoBehaviour mb, Type returnType, Type[] paramTypes, BindingFlags flags)
	{
		return mb.GetType()
				.GetMethods(flags)
				.Where(m => m.ReturnType == returnType)
				.Select(m => new { m, Params = m.GetParameters() })
				.Where(x => paramTypes == null ? x.Params.Length == 0 : x.Params.Length == paramTypes.Length && x.Params.Select(p => p.ParameterType).ToArray().IsEqualTo(paramTypes))
				.Select(x => x.m)
				.ToList();
	}
	/// <summary>
	/// Concatenates the matches of every MonoBehaviour on the object in component order, so a
	/// method shared by two components appears once for each.
	/// </summary>
	public static List<MethodInfo> GetMethods(this GameObject go, Type returnType, Type[] paramTypes, BindingFlags flags)
	{
		var mbs = go.GetComponents<MonoBehaviour>();
		var methods = new List<MethodInfo>();
		foreach (var mb in mbs)
			methods.AddRange(GetMethods(mb, returnType, paramTypes, flags));
		return methods;
	}

	/// <summary>
	/// Compares the counts first, then each pair with Equals in index order; two empty lists count
	/// as equal.
	/// </summary>
	public static bool IsEqualTo<T>(this IList<T> list, IList<T> other)
	{
		if (list.Count != other.Count)
			return false;

		for (var i = 0; i < list.Count; i++)
			if (!list[i].Equals(other[i]))
				return false;

		return true;
	}
}
public class work : MonoBehaviour
{
	/// <summary>
	/// Must be a valid index into op whenever create runs.
	/// </summary>
	public int ido;
	[SerializeField]
	public enum Thework
	{
		Nothing, hit, atk, def, super, action, ready, heal, dead
	}
	[SerializeField]
	public List<Option> op;
	[Serializable]
	public class Option
	{
		public Sprite img;
		public string invo;
		public Tagg tt;
		public GameObject obj;
		public int cost;
	}
	public void setdo(int i) {
		Debug.Log ("SetDo" + i);
		ido = i;
	}
	public void OnEnable()
	{
		easy.onatk += onatk;
		easy.ondef += ondef;
		easy.onboost += onboost;
		easy.onbot += onbot;
	}
	void OnDisable()
	{
		easy.onatk -= onatk;
		easy.ondef -= ondef;
		easy.onboost -= onboost;
		easy.onbot -= onbot;
	}

	void OnDestroy()
	{
		easy.onatk -= onatk;
		easy.ondef -= ondef;
		easy.onboost -= onboost;
		easy.onbot -= onbot;
	}
	info inf;
	cible cib;
	void Start()
	{
		inf = gameObject.GetComponentInChildren<info>();
		cib = gameObject.GetComponentInChildren<cible>();
	}
	void Update()
	{
	}
	/// <summary>
	/// Makes up to 30 tries at a random point within range of center, and accepts the first one
	/// that lies within 1 unit of the navigation mesh. After 30 misses it returns false with a zero
	/// result.
	/// </summary>
	bool RandomPoint(Vector3 center, float range, out Vector3 result)
	{
		for (int i = 0; i < 30; i++)
		{
			var randomPoint = center + UnityEngine.Random.insideUnitSphere * range; //random point in a sphere
			NavMeshHit hit = new NavMeshHit();
			if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas) )
			{
				result = hit.position;
				
				return true;
			}
		}
		result = Vector3.zero;
		return false;
	}
	public void create()
	{
		Debug.Log("create"+ ido );
		NavMeshHit hit = new NavMeshHit();

		// Picks a point up to 50 units away in any direction, then snaps it to the nearest
		// navigation mesh position within 50 units before spawning the prefab of option ido there.
		Vector3 randomPoint1 = this.transform.position + UnityEngine.Random.insideUnitSphere * 50; //random point in a sphere
		NavMesh.SamplePosition(randomPoint1, out hit, 50, NavMesh.AllAreas);


		var obj = Instantiate(op [ido].obj, hit.position, Quaternion.identity);
		obj.SetActive(true);
	}
	public void target()
	{
		Debug.Log("Target Work");
		gameObject.GetComponent<cible>().ChangeTarget();
	}
	public void change_work(int i)
	{

		ido = i;
	}
	public void onatk(int i)
	{
		if (cib != null)
		{

			// Reacts only to events for this unit's own team and sends its cible toward
			// Work-tagged targets; ondef and onboost follow the same pattern with Fast and Gold.
			if (i == inf.team)
			{
				cib.Special_Target(Tagg.Work);
			}
		}
	}
	

	public void ondef(int i)
	{
		if (cib != null)
		{

			if (i == inf.team)
			{
				
				cib.Special_Target(Tagg.Fast);
			}
		}
	}
	public void onboost(int i)
	{
		if (cib != null)
		{

			if (i == inf.team)
			{
				
				cib.Special_Target(Tagg.Gold);
			}
		}
	}
	public void onbot(int i)
	{
	}
	public void Action()
	{
		
	}
	public void Action2()
	{
		
	}
	
	
}
