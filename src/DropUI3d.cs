/*
 * Shop item card that can be dragged between drop zones to buy or sell. Beginning a drag leaves a
 * placeholder with the card's layout size in its slot, lifts the card to its grandparent at half
 * scale, and stops it blocking raycasts. While dragging, the card follows the pointer; at the end
 * it goes back to its parent at the placeholder's index and restores its scale, the placeholder is
 * destroyed, and 0.01 s later a mouse ray into layer_ground sends hitme with iam. check_change
 * compares drop with lastdrop to charge or credit invo.me.money.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropUI3d : MonoBehaviour ,  IBeginDragHandler, IDragHandler, IEndDragHandler {



	/// <summary>
	/// Value passed to whatever ground object receives hitme.
	/// </summary>
	public int iam;

	public Text txtname;
	public Text txtdescription;
	public Text txt_stat;
	public Image img;
	public Image img_stat;

	public Loot loot;

	public bool Candrag = true;

	public Image imgatk;
	public Image imgdef;
	public Image imgmtk;
	public Image imgpri;

	public Image imgback;

	public Text txtatk;
	public Text txtdef;
	public Text txtmtk;
	public Text txtpri;


	public bool canmove;
	public DropZone drop;
	/// <summary>
	/// Must already be set when check_change runs, because its shop flag is read first.
	/// </summary>
	public DropZone lastdrop;


	public Image[] mono;
	public Text[] alltxt;
	public bool only_img;

	public Vector3 vv;
	public Transform parentToReturnTo;
	public Transform placeholderParent;
	public GameObject placeholder;


	public bool result_craft;

	public LayerMask layer_ground;
	void Start() {

	}

	public void check_change(){
		print ("check_change");
		// Moving from a shop zone to a non-shop zone is a purchase, so cost is taken from money.
		if (lastdrop.shop && !drop.shop) {
			print ("Check buy");
			invo.me.money -= loot.cost;
			invo.me.Info2 ("buy" + loot.rname + " for -" + loot.cost);

			invo.me.son_sell.Play ();
			drop.refresh ();
			if (this.placeholder != null) {
				Destroy (this.placeholder);
			}
		} else if (!lastdrop.shop && drop.shop) {
		
			print ("Check sell");
			invo.me.son_sell.Play ();
			invo.me.money += loot.sell;
			invo.me.Info2 ("Sell " + loot.rname + " for +" + loot.sell);
			drop.refresh ();
			if (this.placeholder != null) {
				Destroy (this.placeholder);
			}
			// Selling removes the card; Destroy takes effect at the end of the frame, so the
			// lastdrop assignment below still runs.
			Destroy (gameObject);
		
		}
		// Moves between two zones of the same kind change nothing except lastdrop.
		lastdrop = drop;
	}
	// Update is called once per frame
	void Update () {


	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		print ("OnBeginDrag" + Candrag);
		// Returning early leaves placeholder null, so OnDrag and OnEndDrag also do nothing for
		// this drag.
		if (!Candrag) {
		
			return;
		}
	
		placeholder = new GameObject();
		placeholder.transform.SetParent (this.transform.parent); // setting placeholder's parent to itemlist
		
		LayoutElement le = placeholder.AddComponent<LayoutElement>();
		// The card must carry a LayoutElement and a CanvasGroup; GetComponent returns null without
		// them, and these lines throw.
		le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
		le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
		le.flexibleWidth = 0;
		le.flexibleHeight = 0;
		
		// The placeholder takes over the card's index, so the layout group keeps the gap where the
		// card was.
		placeholder.transform.SetSiblingIndex (this.transform.GetSiblingIndex()); // setting placeholder's position (as a child of itemList) to current position
		
		parentToReturnTo = this.transform.parent;
		placeholderParent = parentToReturnTo;
		// Moving the card one level up takes it out of the layout group, so it can move freely
		// above its former siblings.
		this.transform.SetParent (this.transform.parent.parent); // draggin object is now a child of Canvas
		this.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		// With raycast blocking off, pointer raycasts pass through the dragged card to the drop
		// zone under it.
		this.GetComponent<CanvasGroup>().blocksRaycasts = false;

	}

	public void OnDrag(PointerEventData eventData)
	{
		if (this.placeholder == null) {
		
			return;
		}
		
		// Assigns the screen pixel position directly, which matches world space on a Screen Space
		// Overlay canvas.
		this.transform.position = eventData.position;

	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		if (this.placeholder == null) {
		
			return;
		}
		print ("OnEndDrag");
		this.transform.SetParent(parentToReturnTo);
		// Takes the index the placeholder holds, so the card returns to that slot.
		this.transform.SetSiblingIndex (placeholder.transform.GetSiblingIndex());
		this.GetComponent<CanvasGroup>().blocksRaycasts = true;

		this.transform.localScale = new Vector3 (1, 1, 1);


		Destroy (placeholder);

		// action is called by name after 0.01 s, so renaming that method stops the drop from
		// reaching the ground.
		this.Invoke ("action", 0.01f);

	}

	public void action(){

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		// The ray reaches 5000 units and hits only layers in layer_ground; with no hit, nothing is
		// sent.
		if (Physics.Raycast(ray, out hit, 5000, layer_ground.value))
		{
			print ("Actio,");
			hit.collider.gameObject.SendMessage ("hitme",iam,SendMessageOptions.DontRequireReceiver);
		}

	}
}
