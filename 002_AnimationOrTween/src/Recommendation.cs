/*
 * Loads two recommendation textures through RecommendModel, using one for an on-screen GUI button
 * and the other for the quit dialog's icon. Escape moves a quit panel to y 400, picking the
 * no-network panel until the textures have arrived.
 */
using UnityEngine;

public class Recommendation : MonoBehaviour
{
	/// <summary>
	/// Static, so once HideButton runs the GUI button stays hidden for every later instance.
	/// </summary>
	private static bool showButton = true;

	public UITexture button;
	public UITexture OnQuitIcon;
	public GameObject quitUI;
    public GameObject quitUINoNetWork;
	public GameObject buttonObj;
	
	static Texture2D buttonTexture;
	public GUIStyle buttonStyle;

	bool hasReceived = false;
	void Start()
	{
		RecommendModel.Init (ReceivedHandler);
	}

	void Update()
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
			if(hasReceived){
				
				ShowQuitUI (); 
				
				}else{                                                            //没联网
                      
                ShowQuitUINoNetwork();
                }
		}
	}

	
	void ReceivedHandler(Texture2D recommend1, Texture2D recommend2)
	{
		buttonTexture = recommend1;
		
		SetTexture (OnQuitIcon,recommend2);
				
		hasReceived = true;
	}

	void SetTexture(UITexture t, Texture2D obj)
	{
		// A null texture leaves the UITexture unchanged; otherwise its size and collider are
		// fitted to the texture.
		if(null != obj)
		{
			t.mainTexture = obj;
			t.width = obj.width;
			t.height = obj.height;
			
			t.ResizeCollider();
		}
	}

	void OpenRecommendation()
	{
		RecommendModel.OpenRecommend ();
	}

	void DoQuit ()
	{
		TalkingDataControl.TDEnd();
		Application.Quit ();
	}

	void ShowQuitUI ()
	{
		quitUI.transform.localPosition = new Vector3 (0,400,0);
	}

    void ShowQuitUINoNetwork()
    {
        quitUINoNetWork.transform.localPosition = new Vector3(0, 400, 0);



    }
    void HideQuitUI()
    {
        quitUI.transform.localPosition = new Vector3(0, -800, 0);
    }

	void HideButton()
	{
		showButton = false;
		buttonObj.SetActive(showButton);
	}

	void OnGUI()
	{
		// Drawn only after the textures arrive and until HideButton runs; the button takes the
		// texture's full size at the screen's top-left.
		if (hasReceived && showButton && buttonTexture!= null) 
		{			
			// The button is the texture's size.
			if (GUI.Button (new Rect (0, 0, buttonTexture.width, buttonTexture.height), buttonTexture, buttonStyle)) 
			{
				OpenRecommendation ();				
			}
		}	
	}
}
