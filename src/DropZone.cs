/*
 * Holds a zone of Item cards and decides whether a dragged card may land in it. Pointer enter and
 * exit redirect the dragged card's placeholder here only while the zone has room. OnDrop rejects a
 * drop on a full zone, unless replacing is allowed, in which case it first sends the nearest card
 * to the hand. It then records this zone on the card and lets check_change buy or sell it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
public class DropZone : MonoBehaviour,IDropHandler, IPointerEnterHandler, IPointerExitHandler {

    public List<Item> igot;
    public int maxcount;
    public int count;

    public bool shop;
    public bool Fixsize;
    public bool icon_only;

    public invo.imake typ;
    public bool candrag;
    public bool result_craft;
    public bool can_replace;
    public void Start()
    {
        igot = gameObject.GetComponentsInChildren<Item>().ToList();
    }
    public void cancel_craft()
    {
    }
	public void refresh(){
        igot = gameObject.GetComponentsInChildren<Item>().ToList();

        for (int i=0;i<igot.Count;i++){
        }
        if (typ == invo.imake.craft) {
        }

	}
    public void Update()
    {
        if (Fixsize)
        {
            count = this.gameObject.transform.childCount;
            // Width grows by 132 units per child, so three children give a width of 396.
            gameObject.GetComponent<RectTransform>().sizeDelta=new Vector2(132*count,gameObject.GetComponent<RectTransform>().sizeDelta.y);
        }
        if (typ == invo.imake.craft)
        {
        }
    }
	public void OnPointerEnter(PointerEventData eventData){
        if (eventData.pointerDrag == null)
            return;

        igot = gameObject.GetComponentsInChildren<Item>().ToList();

        // A full zone leaves placeholderParent unchanged, so the placeholder stays where it was.
        if (igot.Count >= maxcount)
        {
            return;
        }


        Item d = eventData.pointerDrag.GetComponent<Item>();
        if (d != null){
            d.placeholderParent = this.transform;
        }
	}
	public void OnPointerExit(PointerEventData eventData){
        if (eventData.pointerDrag == null)
            return;

        Item d =eventData.pointerDrag.GetComponent<Item>();
        if (d!=null &&  d.placeholderParent == this.transform){
            // The redirect is undone only if this zone set it, so leaving a zone that never
            // accepted the card leaves another zone's claim alone.
            d.placeholderParent = d.parentToReturnTo;
        }

    }
	public void OnDrop(PointerEventData eventData){
		Debug.Log (eventData.pointerDrag.name + " was dropped on " + gameObject.name);
         Item itemDragged=eventData.pointerDrag.GetComponent<Item>();
       
        // A card whose drag was refused in OnBeginDrag has no placeholder and is ignored.
        if (itemDragged!=null && itemDragged.placeholder == null)
            return;

        igot = gameObject.GetComponentsInChildren<Item>().ToList();


        // Returning here leaves parentToReturnTo unchanged, so the card's OnEndDrag puts it back
        // in its old zone.
        if (igot.Count >= maxcount && !can_replace)
        {
            return;
        }
        if (igot.Count >= maxcount && can_replace)
        {
            Debug.Log("TRY REPLACE");
            // Sorting by distance to the dragged card puts the card nearest the drop point first,
            // and that card is moved to the hand zone.
            igot = igot.OrderBy(x => Vector3.Distance(eventData.pointerDrag.transform.position, x.transform.position)).ToList();
            DropZone previous = itemDragged != null ? itemDragged.drop : this;
            previous.name += string.Empty;
            igot[0].transform.SetParent(invo.me.zone_hand.transform);
            igot[0].drop = invo.me.zone_hand;
            igot[0].check_change();
        }
        if (eventData.pointerDrag.GetComponent<Item>() != null){
            eventData.pointerDrag.transform.SetParent(this.transform);
            eventData.pointerDrag.GetComponent<Item>().drop = this;
            eventData.pointerDrag.GetComponent<Item>().check_change();
        }
        if (itemDragged != null)
        {
            itemDragged.parentToReturnTo = this.transform;
        }
        DropUI3d card = eventData.pointerDrag.GetComponent<DropUI3d>();
        if (card != null && card.placeholder != null)
        {
            card.parentToReturnTo = this.transform;
            card.drop = this;
            card.check_change();
        }
        
        Debug.Log("after drop");
	}

}
