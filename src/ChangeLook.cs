/*
 * Dresses one object from selection indices kept on GameManager.me: it picks a material, a sprite,
 * an attached prefab and blend-shape weights. Start waits 0.01 seconds and then calls refresh,
 * which sets Select from the flags and applies the matching material, sprite and attachments. The
 * set_mask and change_mask methods share one slot, gotmask: each destroys the current object,
 * instantiates an obj_mask prefab and writes its index back to GameManager.me.inweapon, where -1
 * means none. check builds one UI slider per blend shape, and slide_Update copies each slider's
 * value into blend and GameManager.me.custom_skin. set_skin later reapplies that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeLook : MonoBehaviour {
  
	/// <summary>
	/// Index into mat. refresh overwrites it in the order random, bylevel, incar, inperso, so the
	/// last flag that is set wins.
	/// </summary>
	public int Select;
	public bool take_mesh;
	public bool random;
	public bool bylevel;
	public bool incar;
	public bool inperso;
	public bool inweapon;
	/// <summary>
	/// While true, set_iam ignores its argument and iam keeps its Inspector value.
	/// </summary>
	public bool iamfix=true;
	public HumanBodyBones Ikpos;
	public GameObject Ikobj;
	public List<int> blend;
	public List<string> blendname;
	public Slider slide;
	public GameObject Root;
	public SkinnedMeshRenderer skin;
	public MeshRenderer MeshRender;
	public Animator meca;
	public Mesh mesh;
	public GameObject head;
	public Material[] mat;
	public GameObject[] obj_mask;
	public GameObject gotmask;
	public GameObject boot_Left;
	public GameObject boot_right;
	public Image img;
	public Sprite[] spr;
	public string set_textue;
	public Material this_mat;
	public Texture2D[] texture_for_mat;
	public bool create_weapon;
	/// <summary>
	/// In set_mask, values 0 to 3 pick the atk, def, nitro or speed stat as the prefab index; the
	/// value is also sent to the spawned object.
	/// </summary>
	public int iam;
	/// <summary>
	/// Makes check build the sliders only once.
	/// </summary>
	public bool onetime;


	/// <summary>
	/// Holds whichever instance ran Awake last.
	/// </summary>
	public static ChangeLook me { get; private set;}

	void Awake () {				
		me = this;
	}

	void OnEnable () {				         
		// Subscribing here and unsubscribing in OnDisable means only enabled instances rebuild on
		// reset.
		btplay.OnResest += reset;        
	}

	void OnDisable () {				         
		btplay.OnResest -= reset;        
	}

	void reset (int mun) {				         
		create_stuff ();
	}

	/// <summary>
	/// Sums the four stats of perso[iam] and wraps the sum by obj_mask.Length, e.g. 3+2+4+1=10 with
	/// 4 prefabs gives 2. set_mask replaces this value when iam is 0 to 3.
	/// </summary>
	public void create_stuff(){

		int total = GameManager.me.perso [iam].atk + 
			GameManager.me.perso [iam].def + 
			GameManager.me.perso [iam].speed + 
			GameManager.me.perso [iam].nitro ;
		
		set_mask((total)%obj_mask.Length);
		
	}
	
	IEnumerator Start () {
		
		yield return new WaitForSeconds(.01f);
		refresh();       
		yield return new WaitForSeconds(0.0f);                
	}

	public void set_iam(int i){

		if(!iamfix){

		iam = i;

		}
	}
	public void refresh(){
		skin = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		if(random){

			// Random.Range with int arguments excludes the upper bound, so 3 materials give 0, 1
			// or 2.
			Select = Random.Range(0, mat.Length);
		}

		if(bylevel){
			
			Select = GameManager.me.inlevel % mat.Length;
		}

		if(incar){
			
			Select = GameManager.me.incar ;
		}
		if(inperso){
			
			Select = GameManager.me.inperso;
		}

		if(take_mesh){

			MeshRender = this.gameObject.GetComponentInChildren<MeshRenderer>();
		}
				
		// Parenting the spawned object to the bone makes it follow the animated pose.
		if(meca != null && Ikobj != null){
			
			Transform bone = meca.GetBoneTransform(Ikpos);
			
			gotmask = Instantiate(Ikobj, bone.transform.position, bone.transform.rotation);
			gotmask.transform.parent = bone.transform;
			
			
		}
		
		if(MeshRender != null){
			
			int total = GameManager.me.car [GameManager.me.incar ].atk  + GameManager.me.car [GameManager.me.incar ].def  + GameManager.me.car [GameManager.me.incar ].speed + GameManager.me.car [GameManager.me.incar ].nitro ;
			// Taking the modulo keeps an incar or inperso index in range, e.g. Select 5 with 3
			// materials gives mat[2].
			MeshRender.material = mat[Select%mat.Length];
		}

		// A value of -1 in inweapon means nothing is selected, and this skips activating any
		// prefab.
		if(obj_mask.Length!=0 && inweapon && GameManager.me.inweapon != -1){
		obj_mask[(GameManager.me.inweapon)%obj_mask.Length].SetActive(true);
		}

		if(create_weapon){
			set_mask(GameManager.me.inweapon);
		}
		
		if(skin!=null){
			
			set_this_mat(Select);
		}
		
		// When a shader property name is given, it gets a random texture from texture_for_mat.
		if(set_textue != string.Empty){
			
			this_mat.SetTexture(set_textue, texture_for_mat[Random.Range(0,texture_for_mat.Length)]);
			
		}
		
		if(img!=null){
			
			// Each flag here may assign the sprite, and a later assignment replaces an earlier
			// one.
			if(random){
				
				set_random_sprite();            
				
			}            

			if(bylevel){
				
				set_sprite_by_level();
				
			}
			
			if(inperso){
				set_this_sprite(spr[GameManager.me.inperso % spr.Length]);
			}
			
			if(inweapon && GameManager.me.inweapon != -1){
				set_this_sprite(spr[GameManager.me.inweapon % spr.Length]);           
			}
			
		}

	}
	
	public void set_sprite_by_level(){
		
		img.sprite = spr[GameManager.me.inlevel % spr.Length];

	}
	public void set_this_sprite(Sprite sp){
		
		img.sprite = sp;
		
	}
	public void set_random_sprite(){
		
		img.sprite = spr[Random.Range(0,spr.Length)];
		
	}
	
	/// <summary>
	/// Shifts blend shapes 1 and 2 by poids and clamps them to 0 to 100, e.g. 95 plus 10 gives 100
	/// and 5 minus 10 gives 0.
	/// </summary>
	public void addpoids(int poids){
		
		int v1 = (int)skin.GetBlendShapeWeight(1);
		int v2 = (int)skin.GetBlendShapeWeight(2);
		
		
		v1 = Mathf.Clamp(v1+poids, 0, 100);
		v2 = Mathf.Clamp(v2+poids, 0, 100);        
		
		Debug.Log(v2+"Trop rigolo"+v1);
		
		skin.SetBlendShapeWeight(1, v1);
		skin.SetBlendShapeWeight(2, v2);
		
		
	}
	
	
	
	/// <summary>
	/// Decrements life but never leaves it below 1, e.g. 1 becomes 0 and is then reset to 1.
	/// </summary>
	void timing(){
		
		GameManager.me.life = GameManager.me.life - 1;
		
		if(GameManager.me.life <= 0){
			
			GameManager.me.life = 1;
		}
		
		
	}
	
	/// <summary>
	/// Reports 10 plus the weights of shapes 1 and 2, e.g. 30 and 40 give "Weight80".
	/// </summary>
	public void cacul_poids(){
		
		int total = 10;
		
		total += (int)skin.GetBlendShapeWeight(1) ;
		total += (int)skin.GetBlendShapeWeight(2) ;
		
		
		
		easy.me.info = "Weight"+total.ToString();
		
	}
	
	
	
	/// <summary>
	/// Clones the template slider once per blend shape of mesh under Root. Each clone is named by
	/// its shape index, because slide_Update parses that name.
	/// </summary>
	public void check(){
		
		if(onetime){
			return;
		}
		
		onetime=true;
		
		for(int i = 0; (i<mesh.blendShapeCount); i++){
			// Adds one zero entry per shape so that blend[shape] in slide_Update is in range.
			blend.Add(0);
			
			GameObject insta = Instantiate(slide.gameObject);
			insta.transform.SetParent(Root.transform);
			insta.transform.localScale = Vector3.one;
			Slider ss = insta.GetComponent<Slider>();
			ss.gameObject.SetActive(true);
			ss.gameObject.name = i.ToString();
			
			Debug.Log("Ok"+i);
			// Copying the index gives each closure its own value instead of the shared loop
			// variable.
			int next = i;
			
			Text txt = insta.GetComponentInChildren<Text>();
			txt.text = (mesh.GetBlendShapeName(i));
			ss.onValueChanged.AddListener((float val) => { slide_Update(next,ss); });
			
		}
		
	}
	
	
	/// <summary>
	/// blend becomes the same list object as custom_skin, which must hold at least blendShapeCount
	/// entries.
	/// </summary>
	public void set_skin(){
		
		blend = GameManager.me.custom_skin;
		
		for (int i = 0; (i<mesh.blendShapeCount); i++){
			
			skin.SetBlendShapeWeight(i, blend[i]);
		}
	}
	
	public void destroy_mask(){
		
		if(gotmask!=null){
			
			Destroy(gotmask);            
		}
		
		GameManager.me.inweapon = -1;
		
	}

	/// <summary>
	/// Destroys the current attachment. An index of -1 only clears it. Otherwise the prefab is
	/// spawned under this transform and the index used is stored in inweapon.
	/// </summary>
	public void set_mask(int select){
		
		
		if(gotmask!=null){
			
			Destroy(gotmask);            
		}

		if(select ==-1){
			return;
		}
		
		//perso
		if (iam == 0) {
			select = GameManager.me.perso[GameManager.me.inperso].atk;
		}
		if (iam == 1) {
			select = GameManager.me.perso[GameManager.me.inperso].def;
		}
		if (iam == 2) {			
			select = GameManager.me.perso[GameManager.me.inperso].nitro;
		}			

		if (iam == 3) {				
			select = GameManager.me.perso[GameManager.me.inperso].speed;	
		}
		
		Debug.Log("select"+select);
		
		GameObject takeobj = obj_mask[(select)%obj_mask.Length];
		
		
		gotmask = Instantiate(takeobj, transform.position, transform.rotation);
		
		gotmask.transform.parent = this.transform;
		// DontRequireReceiver lets prefabs without a Set_iam method be spawned without an error.
		gotmask.SendMessage("Set_iam",iam,SendMessageOptions.DontRequireReceiver);
		// Reapplies the prefab's own scale as the local scale under this parent.
		gotmask.transform.localScale = takeobj.transform.localScale;	
		
		
		
		GameManager.me.inweapon = select;
		
	}
	public void change_mask(){
		
		
		if(gotmask!=null){
			
			Destroy(gotmask);            
		}
		
		
		// Cycles forward, e.g. 3 with 4 prefabs becomes 0, and -1 becomes 0.
		int newobj = (GameManager.me.inweapon +1) % obj_mask.Length;
		
		Debug.Log("select"+newobj);
		
		GameObject takeobj = obj_mask[newobj];
		
		
		gotmask = Instantiate(takeobj, head.transform.position, head.transform.rotation);
		
		gotmask.transform.parent = this.head.transform;
		gotmask.transform.localScale = takeobj.transform.localScale;
		
		GameManager.me.inweapon = newobj;
		
	}
	
	public void change_mask_moin(){
		
		
		if(gotmask!=null){
			
			Destroy(gotmask);            
		}
		
		
		// Adding the length keeps the value non-negative when stepping back, e.g. 0 with 4 prefabs
		// becomes 3.
		int newobj = (GameManager.me.inweapon -1 + obj_mask.Length) % obj_mask.Length;
		
		GameObject takeobj = obj_mask[newobj];
		
		
		gotmask = Instantiate(takeobj, head.transform.position, head.transform.rotation);
		
		gotmask.transform.parent = this.head.transform;
		// Unlike change_mask, this also adds the prefab's own position and rotation as offsets.
		gotmask.transform.position += takeobj.transform.position;
		gotmask.transform.eulerAngles += takeobj.transform.eulerAngles;
		gotmask.transform.localScale = takeobj.transform.localScale;
		
		GameManager.me.inweapon = newobj;
		
	}
	
	
	public void set_mat_random(){
		
		skin.material = mat[Random.Range(0,mat.Length)];
		
		
	}
	
	public void set_mat(){
		
		skin.material = mat[GameManager.me.inlevel % mat.Length];
		
	}

	public void set_this_mat(int index){
		
		skin.material = mat[index % mat.Length];
		
		
	}
	
	public void change_mat(){
		
		// Advances inperso cyclically through mat and stores the new value before applying it.
		int mat_ch = (GameManager.me.inperso +1) % mat.Length ;
		GameManager.me.inperso = mat_ch ;
		
		skin.material = mat[GameManager.me.inperso];
		
		
	}
	public void slide_Update (int index, Slider slid) {
		
		
		
		Debug.Log(slid.name+"Slide Update"+index);
		
		// The shape index comes from the slider name set in check.
		int shape =  int.Parse(slid.name) ;
		
		skin.SetBlendShapeWeight(shape,slid.value);
		
		blend[shape] = (int)slid.value;
		
		// Shares the updated list with GameManager so set_skin can reapply it.
		GameManager.me.custom_skin = blend;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
}
