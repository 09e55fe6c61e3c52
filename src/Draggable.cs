/*
 * Moves a UI card with the pointer while an empty placeholder of the same preferred size holds its
 * slot, so the other cards in the zone keep the gap and reflow as it slides. OnBeginDrag creates
 * the placeholder and lifts the card out of the zone. OnDrag moves both the card and the
 * placeholder. OnEndDrag puts the card into parentToReturnTo at the placeholder's index. Drop
 * zones steer a drag by changing placeholderParent and parentToReturnTo.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class Draggable : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler {
    public Transform parentToReturnTo = null;
    public Transform placeholderParent = null;
    private GameObject placeholder = null;
	public void OnBeginDrag(PointerEventData eventData){
		Debug.Log ("OnBeginDrag");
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
        // Reparenting to the grandparent takes the card out of the zone's layout group, so it can
        // follow the pointer freely.
        this.transform.SetParent(this.transform.parent.parent);
        // With raycast blocking off, the zones under the pointer get the enter, exit and drop
        // events instead of the card itself.
        this.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

	public void OnDrag(PointerEventData eventData){
		this.transform.position = eventData.position;
        if(placeholder.transform.parent != placeholderParent)
        {
            placeholder.transform.SetParent(placeholderParent);
        }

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

		Debug.Log ("OnEndDrag");
		this.transform.SetParent (parentToReturnTo);
		this.transform.SetSiblingIndex(placeholder.transform.GetSiblingIndex());
		this.GetComponent<CanvasGroup> ().blocksRaycasts = true;
        Destroy(placeholder);
	}
}
