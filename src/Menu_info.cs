/*
 * Fills one level button using its GameObject name, which must parse as an integer index into
 * GameManager.me.lvl. The button shows the stored score if it is nonzero. In pre-select mode it is
 * labelled with the first level of a group of ten and stays locked until the level just before
 * that group has a score. Otherwise it shows its level number and stars and unlocks once the
 * previous level has a score. Level 1 and team selection are always unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_info : MonoBehaviour
{
	public GameObject obj;

	public GameObject cadena;

	public Text txt_score;

	public Text txt_level;

	public bouton bouto;

	public GroupUi group;

	public int iam;

	public Transform[] mono;

	public Vector3 vv;

	private void Start()
	{
		Refresh();
	}

	public void change(int facteur)
	{
		// Multiplies the button's index, kept in its name, by facteur and then redraws the button
		// with the new index.
		name = (int.Parse(gameObject.name) * facteur).ToString();
		Refresh();
	}

	public void Refresh()
	{
		if (GameManager.me.lvl[int.Parse(gameObject.name)] != 0)
		{
			txt_score.text = GameManager.me.lvl[int.Parse(gameObject.name)].ToString();
		}
		else
		{
			txt_score.text = string.Empty;
		}
		if (Menu.me.menu_pre_select_level)
		{
			// Example: name "3" gives first_lvl 20 and the label "20", and the button unlocks when
			// lvl[19] is nonzero. Name "1" gives 0, and the clamp makes it check lvl[0].
			int first_lvl = (int.Parse(gameObject.name) - 1) * 10;
			txt_level.text = string.Empty + (int.Parse(gameObject.name) - 1) * 10;
			txt_score.text = string.Empty;
			group.gameObject.SetActive(false);
			if (GameManager.me.lvl[Mathf.Clamp(first_lvl - 1, 0, 3000)] != 0)
			{
				bouto.enabled = true;
				cadena.SetActive(false);
			}
			else
			{
				bouto.enabled = false;
				cadena.SetActive(true);
			}
		}
		else
		{
			txt_level.text = string.Empty + int.Parse(gameObject.name);
			group.gameObject.SetActive(true);
			group.change(GameManager.me.lvl_star[int.Parse(gameObject.name)]);
			if (int.Parse(gameObject.name) != 1)
			{
				if (GameManager.me.lvl[int.Parse(gameObject.name) - 1] != 0)
				{
					bouto.enabled = true;
					cadena.SetActive(false);
				}
				else
				{
					bouto.enabled = false;
					cadena.SetActive(true);
					txt_level.text = string.Empty;
				}
			}
			else
			{
				bouto.enabled = true;
				cadena.SetActive(false);
				txt_level.text = string.Empty + name;
			}
			if (Menu.me.Select_Team)
			{
				bouto.enabled = true;
				cadena.SetActive(false);
				txt_level.text = string.Empty;
			}
		}
	}

	private void Update()
	{
	}
}
