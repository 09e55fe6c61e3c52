/*
 * Spawns a GameObject at this object's position. The prefab comes from its own obj array or from
 * GameManager's perso, weapon or car lists. Spawning happens once at start, or repeatedly while
 * the player stays within check_distance. The ready flag, cleared here and set again by a delayed
 * call to after, gives each spawn a cooldown of wait seconds. The selection flags are tested in a
 * fixed order and each later one overwrites the pick, so random_Obj wins when several are set.
 * Objects held in list_obj are destroyed when this component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class instance_Random : MonoBehaviour
{
	public GameObject[] obj;

	/// <summary>
	/// Incremented by every call to instance_one that gets past the cooldown, even when nothing
	/// ends up spawned.
	/// </summary>
	public int count;

	public int max;

	public int wait;

	public bool onstarting = true;

	public bool ByIlvl;

	public bool incar;

	public bool inperso;

	public bool inweapon;

	public bool random_Obj;

	public bool random_perso;

	public bool random_car;

	public bool random_inwepaon;

	private bool ready = true;

	public int check_distance;

	public bool instance_seulement_un;

	public bool Active_Obj;

	public List<GameObject> list_obj;

	public bool destroyme;

	public bool set_parent;

	public Vector3 off;

	public Vector3 euler;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.01f);
		if (onstarting)
		{
			instance_one();
		}
		if (check_distance != 0)
		{
			// Checks the player's distance once per second, starting after 1 s. While the player
			// stays close, the cooldown limits spawns to one per wait seconds.
			InvokeRepeating("check_dis", 1f, 1f);
		}
	}

	public void check_dis()
	{
		if (Vector3.Distance(easy.me.player.transform.position, transform.position) < (float)check_distance)
		{
			instance_one();
		}
	}

	public void after()
	{
		ready = true;
	}

	public void instance_one()
	{
		if (!ready)
		{
			return;
		}
		count++;
		ready = false;
		// The int wait is passed as a delay in seconds.
		Invoke("after", wait);
		GameObject prefab = null;
		if (inperso)
		{
			// The modulo wraps the selected index into the list. For example, inperso 5 with 3
			// entries picks entry 2.
			prefab = GameManager.me.perso[GameManager.me.inperso % GameManager.me.perso.Count].iam;
		}
		if (inweapon)
		{
			prefab = GameManager.me.weapon[GameManager.me.inweapon % GameManager.me.weapon.Count].iam;
		}
		if (random_perso)
		{
			prefab = GameManager.me.perso[Random.Range(0, GameManager.me.perso.Count)].iam;
		}
		if (random_car)
		{
			prefab = GameManager.me.car[Random.Range(0, GameManager.me.car.Count)].iam;
		}
		if (incar)
		{
			prefab = GameManager.me.car[GameManager.me.incar % GameManager.me.car.Count].iam;
		}
		if (random_Obj)
		{
			prefab = obj[Random.Range(0, obj.Length)];
		}
		// When Active_Obj is set, nothing is instantiated. Instead a random entry already in obj
		// is switched on, and any pick made above is ignored.
		if (!Active_Obj && prefab != null)
		{
			// off is added in world space. euler is applied on top of this object's rotation.
			GameObject clone = Object.Instantiate(prefab, transform.position + off, transform.rotation * Quaternion.Euler(euler));
			if (set_parent)
			{
				clone.transform.SetParent(transform);
			}
			clone.SetActive(true);
		}
		if (Active_Obj)
		{
			obj[Random.Range(0, obj.Length)].SetActive(true);
		}
		if (destroyme)
		{
			// Destroys only this component, not its GameObject. Its pending Invoke calls end with
			// it.
			Object.Destroy(this);
		}
	}

	public bool checkzone()
	{
		bool result = false;
		Collider[] hits = Physics.OverlapSphere(transform.position, 10f);
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].gameObject.tag == "Finish")
			{
				result = true;
			}
		}
		return result;
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
		for (int i = 0; i < list_obj.Count; i++)
		{
			// Skips entries that were already destroyed elsewhere.
			if (list_obj[i] != null)
			{
				Object.Destroy(list_obj[i]);
			}
		}
		list_obj.Clear();
	}

	private void intance_only()
	{
		GameObject clone = Object.Instantiate(obj[Random.Range(0, obj.Length)], transform.position, transform.rotation);
		clone.transform.SetParent(transform);
	}

	private void intance()
	{
		if (!checkzone())
		{
			for (int i = 0; i < count; i++)
			{
				GameObject clone = Object.Instantiate(obj[Random.Range(0, obj.Length)], transform.position, transform.rotation);
				clone.tag = "Finish";
				list_obj.Add(clone);
			}
		}
		Invoke("intance", Random.Range(1.5f, 7.5f));
	}

	private void bylvl()
	{
		int ilvl = GameManager.me.ilvl;
		List<GameObject> spawns = GameObject.FindGameObjectsWithTag("Respawn").ToList();
		for (int i = 0; i < Random.Range(3, 7); i++)
		{
			int spot = Random.Range(0, spawns.Count);
			int loot = Random.Range(ilvl - 10, ilvl + 10);
			loot = Mathf.Clamp(loot, 0, invo.me.all.Count - 1);
			GameObject clone = Object.Instantiate(obj[Random.Range(0, obj.Length)], spawns[spot].transform.position, Quaternion.identity);
			clone.GetComponent<SpriteRenderer>().sprite = invo.me.all[loot].GetComponent<Loot>().icon;
			clone.GetComponent<PlayerLoot>().iam = invo.me.all[loot].GetComponent<Loot>().id;
		}
	}

	private void Update()
	{
	}
}
