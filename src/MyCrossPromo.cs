/*
 * Fetches a text descriptor and an image in parallel with WWW coroutines. The descriptor text
 * replaces id. The image goes into the RawImage, which is shown with its button only if AdShown
 * still holds after a frame. A click opens id as a URL.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using UnityEngine.EventSystems;

public class MyCrossPromo : MonoBehaviour {

	// Use this for initialization
	public bool onetime;
	//Your webpage url here. 

	private
	string DescriptorUrl = "https://docs.google.com/uc?export=&id=DESCRIPTOR_FILE_ID";
	
	private string ImageUrl = "https://docs.google.com/uc?export=&id=IMAGE_FILE_ID"; 

	/// <summary>
	/// Default target. It is replaced by the entire downloaded descriptor text.
	/// </summary>
	private 	string id ="com.garvaro.superskyflydaddy"; 

	public Button bt ;
	public RawImage img;
	public bool AdShown;
	public bool LogOn;

	public void Reactive()
	{
		img.enabled = true;
		bt.enabled = true;
	}

	void Start () {


		if (onetime)
			return;

				// The whole root, canvas included, survives scene loads.
				DontDestroyOnLoad (this.transform.root);


		img = GetComponent<RawImage>();
		bt = GetComponent<Button> ();

		// The image stays hidden until Imag runs. AdShown starts true and is cleared by any
		// download error.
		img.enabled = false;
		AdShown = true;

		StartCoroutine(DownloadJsonDescriptor());    
		StartCoroutine (DownloadImage ());

		// A sorting order of 10 draws this canvas above canvases with lower orders.
		this.transform.root.GetComponent<Canvas> ().sortingOrder = 10;

			bt.onClick.AddListener (delegate {
				play();
			});

		onetime = true;

	}



	IEnumerator DownloadJsonDescriptor()
	{
		AdShown = true;
		WWW www = new WWW(DescriptorUrl);
		yield return www;
		
		if (www.error != null) {
			
			AdShown = false;
			Debug.LogError ("CrossPromo: WWW error: " + www.error);
			yield break;
		}

		if (LogOn) 
		{
			Debug.Log ("CrossPromo: Descriptor downloaded");
		}

		
		// The raw bytes are decoded as UTF-8 and passed on unparsed.
		string textMess =	System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
		
		yield return StartCoroutine (HandleResponse (textMess));    

	}
	
	IEnumerator HandleResponse(string responseJson)
	{
		
		
		id = responseJson;
		
		Debug.Log (responseJson);

		yield return new WaitForEndOfFrame ();
		
		
	}

	IEnumerator DownloadImage()
	{

		
		WWW www = new WWW (ImageUrl); 
		
		yield return www;
		
		
		if (www.error != null){
			
			AdShown = false;
			Debug.LogError("Cross Image: WWW error: " + www.error);
			yield break;
		}
		if (LogOn)
		{
			Debug.Log ("Cross Image: Descriptor downloaded");
		}		
		
		yield return StartCoroutine (Imag (www.texture));

		
	}
	


	public IEnumerator Imag(Texture texture)
	{
		
		img.texture = texture;
		yield return new WaitForEndOfFrame ();

		// If either download has failed by now, the image and button stay hidden.
		if (AdShown) {
			bt.gameObject.SetActive (true);
			img.enabled = true;
		
		}
		
	}

	public void play(){


		// Concatenating with "" turns a null id into an empty string.
		string url = ""+id;
		


		
		Application.OpenURL(url);

	}
	

	// Update is called once per frame
	void Update () {
	
	}


}
