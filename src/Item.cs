/*
 * Drives one item card: it shows its Loot's stats, hides itself outside a horizontal band and
 * handles dragging and clicking between zones. Drags use a layout placeholder, and DropZone steers
 * them through placeholderParent and parentToReturnTo. Clicks give a second path that moves the
 * card into crafting slots, into the hand or out of a shop. Moving between a shop zone and another
 * zone, by check_change or by a click, spends or earns invo.me.money, and the invo, GameManager
 * and Heartstone singletons are told after each change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class Item : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler,IPointerDownHandler
{

    public int gem = 1;
    public int iam;
	public invo.bigtype typ;
    public bool Candrag=true;
    public bool can_use = false;
    public bool isskill;

    public Text txtname;
    public Text txtdescription;

    public Text txt_stat;
    public Image img;
    public Image img_stat;

    public Loot loot;
    public Image imgatk;
    public Image imgdef;
    public Image imgmtk;
    public Image imgpri;

    public Image imgback;
    public Text txtatk;
    public Text txtdef;
    public Text txtmtk;
    public Text txtpri;
    public Text txt_gem;

    public bool canmove;
    public DropZone drop;
    public DropZone lastdrop;

   

    public Image[] mono;
    public Text[] alltxt;

    public bool only_img;

    public GameObject Obj_cost;
    public GameObject Obj_gemme;

    public GroupUi Group;
   
    public Vector3 vv;

    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;
    public GameObject placeholder = null;

    public bool result_craft;

    void Start()
    {
        if (invo.me.draw_gem)
        {
            Obj_gemme.SetActive(true);
            // iam modulo 5 plus 1 keeps gem between 1 and 5; an iam of 12 gives 3.
            gem = 1 + (iam % 5);
            Group.change(gem);
        }
        refresh();
    }

    public void refresh()
    {
        // Caches every child Image and Text so Update can switch them on and off without searching
        // each frame.
        mono = gameObject.GetComponentsInChildren<Image>();
        alltxt = gameObject.GetComponentsInChildren<Text>();

        transform.localScale = Vector3.one;
        if (imgatk != null)
        {
            imgatk.sprite = invo.me.type[0];
            imgdef.sprite = invo.me.type[1];
            imgmtk.sprite = invo.me.type[2];
            imgpri.sprite = invo.me.type[3];
        }
        if (imgback != null)
        {
            imgback.color = invo.me.color[(int)loot.rare];
        }
        if (txtatk != null)
        {
            txtatk.text = GameManager.me.txt_int(loot.atk);
            txtdef.text = GameManager.me.txt_int(loot.def);
            txtmtk.text = GameManager.me.txt_int(loot.mtk);
            txtpri.text = GameManager.me.txt_int(loot.cost);
        }

        // Resetting lastdrop to the current parent zone means a later check_change only sees a
        // move made after this refresh.
        drop = gameObject.GetComponentInParent<DropZone>();
        lastdrop = drop;
        if (txtname != null)
        {
            txtname.text = loot.rname;
            txtname.color = invo.me.color[(int)loot.rare];
        }
        iam = loot.iam;
        img.sprite = loot.icon;
        if (invo.me.draw_cost)
        {
            Obj_cost.SetActive(true);
        }
    }
    public void buy()
    {
        Debug.Log("Check buy");
        // There is no funds check here: a shop card can only be dragged while money covers its
        // cost, and the click path checks the money before calling.
        invo.me.money -= loot.cost;
        invo.me.Info2("buy" + loot.rname + " for -" + loot.cost);
        invo.me.son_sell.Play();

        drop.refresh();

        if (placeholder != null)
            Destroy(placeholder);

        this.refresh();
        invo.me.global_change();
    }
    public void sell()
    {
        Debug.Log("Check sell");

        if(invo.me.can_sell)
        {
            invo.me.son_sell.Play();
            invo.me.money += loot.sell;
            invo.me.Info2("Sell " + loot.rname + " for +" + loot.sell);
            drop.refresh();
            if (placeholder != null)
                Destroy(placeholder);

            // Destroy takes effect at the end of the frame, so the refresh and global_change below
            // still run on this card.
            Destroy(this.gameObject);
        }     
        this.refresh();
        invo.me.global_change();
    }

    public void check_change()
    {
        Debug.Log("check_change");
        // A move out of a shop zone into a non-shop zone buys and the reverse sells. Moves between
        // zones of the same kind change no money.
        if (lastdrop.shop && !drop.shop)
        {
            // you try buy
            buy();
        }
        else if (!lastdrop.shop && drop.shop)
        {
            sell();
        }

        if(drop.typ==invo.imake.skill)
        {
            Heartstone.me.start_atk();
        }

        lastdrop = drop;

    }
    void Update()
    {
        if(only_img)
        {
            return;
        }
        vv = this.transform.position;

        // fake_occlusion.x is the right edge and fake_occlusion.y the left edge of the visible
        // band. A card at x 1200 with a band from -50 to 1000 has all its images and texts
        // disabled.
        if(vv.x > invo.me.fake_occlusion.x  || vv.x < invo.me.fake_occlusion.y)
        {
            
            foreach(var mn in mono)
            {
                mn.enabled = false;
            }
            foreach (var tx in alltxt)
            {
                tx.enabled = false;
            }
        }
        else
        {
            foreach (var mn in mono)
            {
                mn.enabled = true;
            }
            foreach (var tx in alltxt)
            {
                tx.enabled = true;
            }
        }

        // A card in a shop zone can be dragged only while the player can afford it; in any other
        // zone it can always be dragged.
        if (drop.shop)
        {
            if (invo.me.money >= loot.cost)
            {
                Candrag = true;
            }
            else
            {
                Candrag = false;
            }
        }
        else
        {
             Candrag = true;
        }
        
    }

	public void OnBeginDrag(PointerEventData eventData){
        if (only_img)
        {
            return;
        }
        if (!drop.candrag)
            return;
         
        Debug.Log("OnBeginDrag"+Candrag);
        // Returning here without creating a placeholder makes OnDrag, OnEndDrag and
        // DropZone.OnDrop skip this drag too.
        if (!Candrag)
            return;
        placeholder = new GameObject();
        placeholder.transform.SetParent(this.transform.parent);
        LayoutElement le = placeholder.AddComponent<LayoutElement>();
        le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
        le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
        le.flexibleWidth = 0;
        le.flexibleHeight = 0;
        placeholder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());
        parentToReturnTo = this.transform.parent;
        placeholderParent = parentToReturnTo;
        this.transform.SetParent(this.transform.parent.parent);
        this.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

	public void OnDrag(PointerEventData eventData){
        if (placeholder == null)
            return;
        if (only_img)
        {
            return;
        }
        Vector3 newpos = eventData.position;
        this.transform.position = newpos;
        

        if (placeholder.transform.parent != placeholderParent)
        {
            placeholder.transform.SetParent(placeholderParent);
        }


        // Finds the first child to the right of the card. If the placeholder sits before that
        // child, the index drops by one, because lifting the placeholder out shifts the later
        // children left. With children at x 0, 50 (the placeholder, index 1), 100 and 200 and the
        // card at 150, i is 3 and the index becomes 2.
        int newSiblingIndex = placeholderParent.childCount;
        for(int i =0;i<placeholderParent.childCount;i++)
        {
            if(this.transform.position.x< placeholderParent.GetChild(i).position.x)
            {
                newSiblingIndex = i;
                if (placeholder.transform.GetSiblingIndex() < newSiblingIndex)
                {
                    newSiblingIndex--;
                }

                break;
            }

        }
          placeholder.transform.SetSiblingIndex(newSiblingIndex);

	}
	public void OnEndDrag(PointerEventData eventData){
        if (placeholder == null)
            return;
        if (only_img)
        {
            return;
        }
        Debug.Log ("OnEndDrag");
		this.transform.SetParent (parentToReturnTo);
		this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
		this.GetComponent<CanvasGroup> ().blocksRaycasts = true;
        // Zeroing the local position snaps the card onto its new parent.
        this.transform.localPosition = Vector3.zero;
        Destroy(placeholder);
        // A card taken from the craft result finishes the craft instead of running the general
        // update.
        if (result_craft)
        {
           invo.me.craft_finish();

            result_craft = false;
        }
        else
        {
            invo.me.global_change();
        }

            // Rebuilds the canvas layouts at once, so the reparented card and the removed
            // placeholder are laid out before the zone refresh.
            Canvas.ForceUpdateCanvases();
        drop.refresh();

    }


    public void OnPointerDown(PointerEventData eventData)
    {
        if (Heartstone.me != null)
        {
            Heartstone.me.click(this);
        }

        if (invo.me.make==invo.imake.dez && typ==invo.bigtype.food)
        {
             invo.me.dez_item(this);

        }
        

        // Clicking a card in either craft slot sends it back to the hand. It also clears the
        // pending recipe and destroys any card shown in the result zone.
        if (drop == invo.me.craft2)
        {
            this.transform.SetParent(invo.me.zone_hand.transform);
            this.transform.position = invo.me.zone_hand.transform.transform.position;
            invo.me.crafted = null;
            invo.me.iwant = null;
            invo.me.result.refresh();
            if (invo.me.result.igot.Count != 0)
            {
                Destroy(invo.me.result.igot[0].gameObject);
            }
        }

        if (drop == invo.me.craft3)
        {
            this.transform.SetParent(invo.me.zone_hand.transform);
            this.transform.position = invo.me.zone_hand.transform.transform.position;
            invo.me.crafted = null;
            invo.me.iwant = null;
            invo.me.result.refresh();
            if (invo.me.result.igot.Count != 0)
            {
                Destroy(invo.me.result.igot[0].gameObject);
            }
        }



        if (invo.me.make == invo.imake.craft)
        {

            if (drop == invo.me.zone_hand)
            {

                invo.me.craft2.refresh();
                invo.me.craft3.refresh();

                // Fills craft2 first, then craft3; only placing the second ingredient calls
                // check_for_craft.
                if(invo.me.craft2.igot.Count==0)
                {
                    this.transform.SetParent(invo.me.craft2.transform);
                    this.transform.position = invo.me.craft2.transform.transform.position;

                    invo.me.craft2.refresh();

                }
                else if (invo.me.craft3.igot.Count == 0)
                {
                    this.transform.SetParent(invo.me.craft3.transform);
                    this.transform.position = invo.me.craft3.transform.transform.position;
                    invo.me.craft3.refresh();
                    invo.me.check_for_craft();
                }
            }
            this.refresh();
            

        }


		if(invo.me.make==invo.imake.shop){

			if (drop.shop) {
				if (invo.me.money >= loot.cost) {
						// A full hand blocks the purchase and shows a message instead.
						if (invo.me.zone_hand.count >= invo.me.zone_hand.maxcount) {
						    easy.me.info = "Full";
						    return;
					     }

						this.transform.SetParent (invo.me.zone_hand.transform);
					    this.transform.position= invo.me.zone_hand.transform.transform.position;
						buy ();
				}
				else{

				}
			}
			else {
				// Clicking a card outside a shop zone while the shop is open sells it, if selling
				// is allowed.
				sell();
			}
		}
    }
}
