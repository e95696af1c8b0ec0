/*
 * Draws the game's main menu with immediate-mode GUI and sends the player from it to the help
 * screen, the level selection, a credits view or an ad-removal purchase. Start caches the
 * GameManager and the sibling InstructionManager and LevelSelectionManager, then scales fixed
 * button rectangles to the screen. OnGUI hands control to those managers by setting their
 * visibility flags and clearing its own. Update handles Escape, and Receiver takes the purchase
 * result back from ExternalInterfaceHandler and records it in PlayerPrefs and the GameManager.
 */
using UnityEngine;
public class MainMenuManager : MonoBehaviour {
	
	public Texture2D _tMainMenu;
	public Texture2D _tMainMenuBG;
	public Texture2D _tCreditBG;
	public Texture2D[] _arrayTextureMainMenu;
    public GUIStyle _stylePlayButton;
    public GUIStyle _styleCreditsButton;
    public GUIStyle _styleSoundOff;
    public GUIStyle _styleSoundOn;
    public GUIStyle _styleMenu;
    public GUIStyle _sHelp;
    public GUIStyle _sAppStore;
    public GUIStyle _sGoogleStore;
    public GUIStyle _sFacebook;
    public GUIStyle _sTwitter;
    public GUIStyle _sMoreGames;
    public GUIStyle _sRemoveAds;
    public Texture2D _tCursor;
    /// <summary>
    /// Screen size divided by the 782 by 587 layout that every button rectangle is written in; set
    /// once in Start, so the rectangles do not follow a later resolution change.
    /// </summary>
    float mfWidthRatio;
    float mfHeightRatio;
	/// <summary>
	/// One offset per letter, nine in all, set to 50 by both Start and Reset together with the
	/// matching flags in mbAnimateLetter.
	/// </summary>
	float[] mfLetterAnimation;
	float mfScaleSpeed;
	float mfAnimationLowerLimit;
	public float _fCursorWidth;
	public float _fCursorHeight;
	/// <summary>
	/// While false, OnGUI draws nothing and Escape no longer leaves the credits view; the help and
	/// play buttons clear it when they hand control to another manager.
	/// </summary>
	public bool _bGUIVisible;
	/// <summary>
	/// Chooses between the credits background with its menu button and the main menu itself; it is
	/// only read while _bGUIVisible is true.
	/// </summary>
	public bool _bCreditVisible;
	bool[] mbAnimateLetter;
    bool mbLast;
    public AudioClip _aBackGround;

	public Texture _loadingScreen;
    public string _sAppURL;
    public string _sGoogleURL;
	Rect mRectPlay;
    Rect mRectCredit;
    Rect mRectSound;
    Rect mRectHelp;
    Rect mRectMenu;
    Rect mRectMoreGames;
    Rect mRectAppstore;
    Rect mRectRemoveAds;


	GameManager mGameManager;
	InstructionManager mInstructionManager;
	LevelSelectionManager mLevelSelectionManager;


    void Awake()
    {
    }
    
	void Start () {

        // Looks up the GameManager by object name and the other two managers on this same
        // GameObject, so all three must exist when Start runs.
        mGameManager = ((GameManager)GameObject.Find("GameManager").GetComponent("GameManager"));
        mInstructionManager = ((InstructionManager)gameObject.GetComponent("InstructionManager"));
		mLevelSelectionManager = ((LevelSelectionManager)gameObject.GetComponent("LevelSelectionManager"));
        // Example: on a 1564 by 1174 screen both ratios are 2.0, so the play button below lands at
        // (1256, 560) and is 200 by 200 pixels.
        mfWidthRatio = Screen.width / 782.0f;
        mfHeightRatio = Screen.height / 587.0f;
        _bGUIVisible = true;
        mGameManager.ShowBottomBannerAds();
		_bCreditVisible = false;
		// Writing each stored value back creates the key with its default of 0 when it is missing,
		// so later reads find a saved value.
		PlayerPrefs.SetFloat ("PLayerScore", PlayerPrefs.GetFloat ("PLayerScore"));
		PlayerPrefs.SetInt ("LevelPlayed", PlayerPrefs.GetInt ("LevelPlayed"));
        mfScaleSpeed = 2.0f;
        mfAnimationLowerLimit = -30.0f;
        
        mbAnimateLetter = new bool[9];
        mbAnimateLetter[0] = true;
        mbAnimateLetter[1] = false;
        mbAnimateLetter[2] = false;
        mbAnimateLetter[3] = false;
        mbAnimateLetter[4] = false;
        mbAnimateLetter[5] = false;
        mbAnimateLetter[6] = false;
        mbAnimateLetter[7] = false;
        mbAnimateLetter[8] = false;


        mfLetterAnimation = new float[9];
        mfLetterAnimation[0] = 50.0f;
        mfLetterAnimation[1] = 50.0f;
        mfLetterAnimation[2] = 50.0f;
        mfLetterAnimation[3] = 50.0f;
        mfLetterAnimation[4] = 50.0f;
        mfLetterAnimation[5] = 50.0f;
        mfLetterAnimation[6] = 50.0f;
        mfLetterAnimation[7] = 50.0f;
        mfLetterAnimation[8] = 50.0f;
      
        mRectPlay = new Rect(628.0f * mfWidthRatio, 280.0f * mfHeightRatio, 100.0f * mfWidthRatio, 100.0f * mfHeightRatio);
        mRectCredit = new Rect(680.0f * mfWidthRatio, 395.0f * mfHeightRatio, 70.0f * mfWidthRatio, 70.0f * mfHeightRatio);
        // Help sits at the same top-left corner as the credits rectangle and is 5 layout units
        // smaller each way.
        mRectHelp = new Rect(680.0f * mfWidthRatio, 395.0f * mfHeightRatio, 65.0f * mfWidthRatio, 65.0f * mfHeightRatio);
        mRectMenu = new Rect(670.0f * mfWidthRatio, 50.0f * mfHeightRatio, 70.0f * mfWidthRatio, 70.0f * mfHeightRatio);
        mRectSound = new Rect(700.0f * mfWidthRatio, 195.0f  * mfHeightRatio, 60 * mfWidthRatio, 60 * mfHeightRatio);
        mRectMoreGames = new Rect(620.0f * mfWidthRatio, 5.0f * mfHeightRatio, 160.0f * mfWidthRatio , 55.0f * mfHeightRatio);
        mRectRemoveAds = new Rect(620.0f * mfWidthRatio, 5.0f * mfHeightRatio, 160.0f * mfWidthRatio, 55.0f * mfHeightRatio);
        mRectAppstore = new Rect(215.0f * mfWidthRatio, 499.0f * mfHeightRatio, 175.0f * mfWidthRatio, 58.0f * mfHeightRatio);

        // These assignments replace whatever cursor size was set on the component before Start.
        _fCursorWidth = 75.0f;
		_fCursorHeight = 30.0f;
	}

	// Update is called once per frame
	void Update () {

		// In the credits view, Escape plays the click sound and returns to the main menu instead
		// of reaching the quit branch below.
		if(_bGUIVisible == true && _bCreditVisible == true && Input.GetKeyDown (KeyCode.Escape))
		{
			audio.Play();
			_bCreditVisible = false;
			Reset ();
		}

        // Any other Escape press asks the host app to quit, unless the level selection takes it
        // to go back or a level in play takes it to pause.
        else if (Input.GetKeyDown(KeyCode.Escape) && !mLevelSelectionManager._bGUIVisible
            && !(mGameManager._bGUIVisible && !mGameManager._bGameOver && !mGameManager._bLevelCompleted))
        {
            // Asks the host application to quit; no callback is passed, so nothing here learns the
            // outcome.
            ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.ApplicationQuit,string.Empty,null);

            Debug.Log("Quitted sucsessfully");
        }   
	}
    
    /// <summary>
    /// Puts the letter animation back to its first state: only the first letter flagged, every
    /// offset at 50 and mbLast cleared. It runs whenever the credits view closes, from Escape or
    /// the menu button.
    /// </summary>
    public void Reset()
    {
        mbAnimateLetter[0] = true;
        mbAnimateLetter[1] = false;
        mbAnimateLetter[2] = false;
        mbAnimateLetter[3] = false;
        mbAnimateLetter[4] = false;
        mbAnimateLetter[5] = false;
        mbAnimateLetter[6] = false;
        mbAnimateLetter[7] = false;
        mbAnimateLetter[8] = false;


        mfLetterAnimation[0] = 50.0f;
        mfLetterAnimation[1] = 50.0f;
        mfLetterAnimation[2] = 50.0f;
        mfLetterAnimation[3] = 50.0f;
        mfLetterAnimation[4] = 50.0f;
        mfLetterAnimation[5] = 50.0f;
        mfLetterAnimation[6] = 50.0f;
        mfLetterAnimation[7] = 50.0f;
        mfLetterAnimation[8] = 50.0f;

        mbLast = false;
    }

    void OnGUI()
    {


        if (_bGUIVisible)
        {
            
            if (_bCreditVisible == false)
            {

            // Both textures fill the whole screen with alpha blending, the background drawn
            // second, over the menu image.
            GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), _tMainMenu, ScaleMode.StretchToFill, true, 0);
            GUI.DrawTexture (new Rect(0 , 0, Screen.width, Screen.height), _tMainMenuBG, ScaleMode.StretchToFill, true, 0);

            // Help hands control to the InstructionManager: it loads the instruction content,
            // shows and initializes that GUI and hides this menu.
            if (GUI.Button(mRectHelp, string.Empty, _sHelp))
            {
                audio.Play();
                mGameManager.LoadInstruction ();
                mGameManager.ShowBottomBannerAds();
                mInstructionManager._bGUIVisible = true;
                mInstructionManager.AutoInitialize();
                _bGUIVisible = false;
            }

            if (GUI.Button(mRectPlay, string.Empty, _stylePlayButton))
            {
                // Clears the GameManager's clip before going to level selection, then removes
                // leftover clones and rewinds the level list to its top, with up disabled and down
                // enabled.
                mGameManager.audio.clip = null;
                
                audio.Play();
                _bGUIVisible = false;
                mGameManager.DestroyAllClones();
                mLevelSelectionManager._fMoveButtons = 0;
                mLevelSelectionManager._fCurrentButtonShift = 0;
                mLevelSelectionManager._iDownButtonCount = 0;
                mLevelSelectionManager._sUp = mLevelSelectionManager._sDisableUp;
                mLevelSelectionManager._sDown = mLevelSelectionManager._sEnableDown;
                mLevelSelectionManager._bGUIVisible = true;
                mGameManager.ShowBottomBannerAds();
                mGameManager._bInstructionLevel = false;
            }

            // Only exact volumes of 1 and 0 show a sound button, so any other value leaves it
            // hidden. Because the 0 check follows the 1 check, a click that mutes also draws the
            // off button in the same pass.
            if (AudioListener.volume == 1.0f)
            {
                if (GUI.Button(mRectSound, string.Empty, _styleSoundOn))
                {
                    AudioListener.volume = 0.0f;
                } 
             }
            if (AudioListener.volume == 0.0f)
            {
                if (GUI.Button(mRectSound, string.Empty, _styleSoundOff))
                {
                    AudioListener.volume = 1.0f;
                }
            }

            // The && keeps the button from being drawn at all once ads are removed; the purchase
            // id "1" is matched in Receiver.
            if (!mGameManager._bIsAdsRemoved && GUI.Button(mRectRemoveAds, string.Empty, _sRemoveAds))
            {
                audio.Play();
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", Receiver);
            }
            }


                else
                 {
			// Credits view: the menu button restores the banner ad and returns to the main menu
			// with the letter animation reset.
			GUI.DrawTexture (new Rect(0 , 0, Screen.width, Screen.height), _tCreditBG, ScaleMode.StretchToFill, true, 0);
            if (GUI.Button(mRectMenu, string.Empty, _styleMenu))
            {
                audio.Play();
                mGameManager.ShowBottomBannerAds();
                _bCreditVisible = false;
                Reset();
            }
			}
         }

        }

	/// <summary>
	/// Callback for the purchase request, with statuses arriving as the strings "true" and "false".
	/// Only a successful non-consumable purchase with id "1" changes anything: it saves AdsRemoved
	/// as "True", sets the GameManager flag that hides the remove-ads button and hides all ads.
	/// </summary>
	void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	      {
	        if (receivedStatus == "false")
	        {
	          

	        }

	        else if (receivedStatus == "true")
	        {
	          switch (reqType)
	          {
	            case eEXTERNAL_REQ_TYPE.InAppConsumable:
	              switch (requestedId)
	              {
	                case "1":
	                
	                  break;
	                  
	                case "2":
	                  break;
	                  
	                case "3":
	                  
	                  break;
	                  
	                case "4":

	                  break;
	                  
	                case "5":
	                  break;
	              }

                  break;
	              
	            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                      switch(requestedId)
                      {
	                case "1":
	                  Debug.Log("Request completed");
	                  PlayerPrefs.SetString("AdsRemoved", "True");
	                  mGameManager._bIsAdsRemoved = true;
	                  mGameManager.HideAllAds();
	                  break;
	                  
	                case "2":
	                  break;
	                  
	                case "3":
	                  
	                  break;
	                  
	              }	
	              break;
	              
	          }
	        }
	      }
}
