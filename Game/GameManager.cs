/*
 * Runs one play session of a tile-placing puzzle. The player clicks grid cells on a plane to place
 * left-slope, square and right-slope tiles, and a car's downward raycasts against those tiles set
 * its tilt or end the run. Awake and Start derive width and height ratios from the screen size and
 * build every hit rectangle from them. Update routes keyboard and mouse input, places tiles
 * through OnGetMouseButtonDown and AddPlatformType (which share the hit field), follows the car in
 * PathDetectionByCar and scores completed levels. OnGUI draws the HUD and the pause, completion
 * and game-over panels, whose slide-in offsets and button pulse are advanced each frame by
 * GUIAnimation and ButtonAnimation. Levels load through LevelManager, progress is stored in
 * PlayerPrefs, and ads are requested through ExternalInterfaceHandler.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Multiplier that turns Mathf.Atan2 radians into the degrees that Quaternion.Euler and
	/// Transform.Rotate take. With equal ratios, atan2 gives about 0.785 rad, which this turns into
	/// about 45 degrees.
	/// </summary>
	private const float RADIANTODEGREE = 57.272728f;
	/// <summary>
	/// Current level number, read from LevelSelectionManager in Awake. Retry paths decrement it and
	/// then call LoadNextLevel, which increments it back before loading.
	/// </summary>
	public int _iLevel;
	
	/// <summary>
	/// Signed half-cell offsets added to a truncated grid coordinate so that a new tile lands on
	/// its cell centre. Their sign follows the quadrant of the hit point. They are set on each
	/// Plane hit and reused when an existing tile is clicked and cycled.
	/// </summary>
	private float mfDx;						         				  // dx
	private float mfDy;								                  // dy
	/// <summary>
	/// Tile type the next Plane click places: 1 is the left slope, 2 the square and 3 the right
	/// slope. Cycling an existing tile moves this index to match the replacement.
	/// </summary>
	private int miTrackIndex;							                // Track Index
	/// <summary>
	/// Frames spent levelling the car on a square after a right slope. It resets when it reaches
	/// 35.
	/// </summary>
	private int miRotateCount;					      		        // Rotate Count
	/// <summary>
	/// Screen width divided by 782, and height divided by 587. Every layout coordinate and
	/// world-space tile size is multiplied by these, so a 1564 by 1174 screen gives 2 and 2.
	/// </summary>
	private float mfWidthRatio;
	private float mfHeightRatio;
	/// <summary>
	/// Screen split into 14 columns and 10.6 rows, in pixels. This sizes each tutorial hit
	/// rectangle to roughly one tile cell.
	/// </summary>
	private float RECTWIDTH;
	private float RECTHEIGHT;
	/// <summary>
	/// Index into mrectArray of the only tutorial cell that accepts a click. It advances by one per
	/// accepted click and stops at 13, the zero-size entry.
	/// </summary>
	public int _iEnableRectArea;
	/// <summary>
	/// Computed from the column of the tutorial cell just clicked. It is reset to 0 whenever a
	/// level or the tutorial starts.
	/// </summary>
	public float _fDistanceLimit;
	/// <summary>
	/// Frame counter shared by the grow and shrink halves of ButtonAnimation; each half runs ten
	/// frames.
	/// </summary>
	private int miCount;
	/// <summary>
	/// Vertical offset of the level-complete panel in layout units. It starts at -445, which puts
	/// the panel above the visible area, and GUIAnimation moves it to 0.
	/// </summary>
	private float mfGUILevelCompleted;
	/// <summary>
	/// Offsets of the pause popup. GUIAnimation slides them to 0, and they are set back to -300
	/// when play resumes.
	/// </summary>
	private float mfGUIPauseX;
	private float mfGUIPauseY;
	/// <summary>
	/// Offset of the game-over panel. It starts at Screen.height in layout units, so the panel
	/// begins below view and slides up to 0.
	/// </summary>
	private float mfGUIGameOver;
	/// <summary>
	/// Extra button width and height in layout units, swinging between 0 and 5 to make panel
	/// buttons pulse.
	/// </summary>
	private float mfButtonAnimation;
	public float _fRatioDifference;
	/// <summary>
	/// Time.time of the last full-screen ad request. Starting at -21 lets the first request pass
	/// the 20-second gap check at any time.
	/// </summary>
	private float mfAdsShownTime;
	private string msScore;
	private string msHighScore;
	private string msLevel;
	public bool _bPause;								               // Pause
	public bool _bLevelCompleted;					           // Level Completed
	public bool _bGameOver;							              // GameOver
	/// <summary>
	/// Set when the car is on a right slope, so that the next square or checkpost track eases it
	/// back to 180 degrees.
	/// </summary>
	private bool mbIsSquare;
	/// <summary>
	/// The last ground was a right slope. This makes the car turn more slowly on the next left
	/// slope.
	/// </summary>
	private bool mbRightInclinedPlane;
	/// <summary>
	/// Set when a left slope meets a right slope just ahead of the car. While it is set, the car
	/// tilts for the right slope, and a missing ground ray does not end the run.
	/// </summary>
	private bool mbRightAnglePlane;
	public bool _bGUIVisible;
	public bool _bInstructionLevel;
	public bool _bEraseButton;
	public bool _bGUIAnimation;
	private bool mbButtonAnimation;
	private bool mbButtonReverse;
	private bool mbQuitGUI;
	/// <summary>
	/// Set by Update when the pointer is over an active button. OnGUI then draws the custom cursor
	/// in place of the hidden system one.
	/// </summary>
	private bool mbChangeCursor;
	public bool _bGameCompleted;
	public bool _bTrophy;
	/// <summary>
	/// Selects the OnGUI layout branch. False scales each axis by its own ratio; true sizes by the
	/// height ratio and shifts x using _fRatioDifference. Awake sets it to false.
	/// </summary>
	public bool _bIsNot4Ratio3;
	public bool _bIsAdsRemoved;		
	/// <summary>
	/// Camera position after Awake's scaling. It is restored whenever a level or the tutorial
	/// restarts.
	/// </summary>
	private Vector3 mvCameraPosition;
	public GameObject _square;						             //Square
	public Transform _car;							               //Car
	public GameObject _plane;						              //Plane(LeftPlane, RightPlane)
	public GameObject _leftTriangle;				          //Left InclinedLine
	public GameObject _rightTriangle;				         //Right InclinedLine
	
	private GameObject mPersistingObject;
	public LevelManager _levelManager;					     //LevelManager
	/// <summary>
	/// Most recent tile created by AddPlatformType, which is the one Undo destroys; entering erase
	/// mode clears it.
	/// </summary>
	public GameObject _lastPlacedTile;

	private Ray ray;									              //Ray
	/// <summary>
	/// Shared with AddPlatformType, which reads hit.point for placement. AddPlatformType must
	/// therefore be called right after a Raycast has filled this field.
	/// </summary>
	private RaycastHit hit;							             //HitTest
	private RaycastHit carHit;						            //CarHit 
	private RaycastHit mRightAnglePlaneHit;         //RightAnglePlanHit 	
	
	public Texture2D _tLevelCompleted;
	public Texture2D _tLevelCompletedBack;
	public Texture2D _tHighScore;
	public Texture2D _tMedal;
	public Texture2D _tTrophy;
	public Texture2D _tQuit;
	public Texture2D _tQuitBack;
	public Texture2D _tGameCompletedBack;
	public Texture2D _tGameCompleted;
	public GUIStyle _sRetry;
	public GUIStyle _sMenu;
	public GUIStyle _sNext;
	public GUIStyle _sLevelLabel;
	public GUIStyle _sPause;
	public GUIStyle _sUndo;
	public GUIStyle _sErase;
	public GUIStyle _sHighScoreLabel;
	public GUIStyle _sScoreLabel;
	public GUIStyle _sEraseHighLighted;
	public GUIStyle _sYes;
	public GUIStyle _sNo;
	
	public Texture2D _tPauseBalckScreen;
	public Texture2D _tPauseMenuPopUp;
	public Texture2D _tPauseSound;	
	public GUIStyle _sPauseMenu;
	public GUIStyle _sPausePlay;
	public GUIStyle _sPauseRestart;
	public GUIStyle _sPauseSoundOn;
	public GUIStyle _sPauseSoundOff;
	
	public Texture2D _tOver;
	public Texture2D _tOverBack;
	public GUIStyle _sOverMenu;
	public GUIStyle _sOverRetry;
			
	/// <summary>
	/// HUD button rects, used both for hover tests in Update and for drawing in OnGUI.
	/// </summary>
	private Rect mRectPauseButton;
	private Rect mRectEraseButton;
	private Rect mRectUndoButton;
	/// <summary>
	/// Tutorial click cells in Input.mousePosition space, where y grows upward. They are therefore
	/// tested against the raw mouse position, not the flipped GUI point.
	/// </summary>
	private Rect[] mrectArray;
	
	public AudioClip _aChekPoint;
	public AudioClip _aWheel;
	public AudioClip _aGameOver;
	public AudioClip _aGameComplete;
	public AudioClip _aClick;
	public AudioClip _aTrophy;
	
	public int _iNumOfShapeUsed;													//Num Of Shapes Used
	public int _iNumOfCheckPoint;													//Num Of CheckPoints
	public int _iNumOfColoumnsInLevel;										//Num Of Coloumns In Each Level
	public int _iNumOfWheelCollected;											//Num Of Wheels Collected By Car
	public int _iNumOfWheelsInLevel;											//Num Of Wheels In Each Level
	public int _iExtraBlockUsed;													//Extra Blocks Used
	public int _iNumOfBlockToBeUsed;											//Num Of Block To Used 
	public int _iEraseCount;											        //Erase Btn Clicked Count
	public int _iScr;																				//Score Value
	public int _iHighScore;																	//HighScore Value
	public int _iMaxScore;																  //MaximumScore Value
	public int _iTrophyCount;																//Trophy Count
	/// <summary>
	/// Number of trophies shown so far. Wait raises it one at a time up to _iTrophyCount, and OnGUI
	/// draws that many.
	/// </summary>
	private int miTrophy;
	
	private Rect mRectPause;
	private Rect mRectUndo;
	private Rect mRectEraser;
	
	/// <summary>
	/// Hover rects for the pause popup buttons. They sit where OnGUI draws those buttons once the
	/// slide-in offsets reach 0.
	/// </summary>
	private Rect mRectPauseMenu;
	private Rect mRectPausePlay;
	private Rect mRectPauseRetry;
	private Rect mRectPauseSound;
	
	private Rect mRectGameOverRetry;
	private Rect mRectGameOverMenu;
	
	private Rect mRectLevelCompleteNext;
	private Rect mRectLevelCompleteRetry;
	private Rect mRectLevelCompleteMenu;
	private Rect mRectQuitYes;
	private Rect mRectQuitNo;
	private Rect mRectGameCompletedMenu;
	private Rect mRectGameCompletedRetry;
	private MainMenuManager mMainMenuManager;
	private InstructionManager mInstructionManager;
	private LevelSelectionManager mLevelSelectionManager;
	/// <summary>
	/// Starts as the bit for layer 8. Start inverts it, so car raycasts hit every layer except 8.
	/// </summary>
	private int miLayerMask = 1 << 8;
	
	void Awake()
	{
		// This object must exist in the scene, because its LevelSelectionManager supplies the
		// level number read below.
		mPersistingObject = GameObject.Find("MainMenuManager");
		mfWidthRatio = Screen.width / 782f;
		mfHeightRatio = Screen.height / 587f;
		_bIsNot4Ratio3 = false;
		_iLevel =  ((LevelSelectionManager)mPersistingObject.GetComponent("LevelSelectionManager"))._iLevelNumber;
		// One tile cell in pixels is about Screen.width/14 by Screen.height/10.6. At 782 by 587
		// that is about 55.9 by 55.4.
		RECTWIDTH = Screen.width / 14f;
		RECTHEIGHT = Screen.height / 10.6f;
		// The orthographic size grows with screen height, so pixels per world unit stay fixed at
		// 587 / (2 × 5.25), about 55.9. World content sized by the ratios therefore fills the same
		// share of any screen.
		Camera.main.orthographicSize = (Screen.height * 5.25f) / 587;
		// Camera x and y are scaled by the same ratios as tile positions, so the view keeps
		// framing the scaled grid.
		Camera.main.transform.position = new Vector3((Camera.main.transform.position.x * mfWidthRatio),(Camera.main.transform.position.y * mfHeightRatio), Camera.main.transform.position.z);
	}
	
	//GameStart(Called After Awake)
	void Start()
	{
		// Only the exact stored text True turns ads off.
		if(PlayerPrefs.GetString("AdsRemoved") != null && PlayerPrefs.GetString("AdsRemoved") == "True")
		{
			_bIsAdsRemoved = true;
		}
		
		mfAdsShownTime = -21f;
		
		Application.targetFrameRate = 60;
	
		// Main menu, tutorial helper and level selection all live on one object. They are used to
		// hand control back to the menus and to gate clicks.
		mMainMenuManager = (MainMenuManager)GameObject.Find("MainMenuManager").GetComponent("MainMenuManager");
		mInstructionManager = (InstructionManager)GameObject.Find("MainMenuManager").GetComponent("InstructionManager");
		mLevelSelectionManager = (LevelSelectionManager)GameObject.Find("MainMenuManager").GetComponent("LevelSelectionManager");
		// Default half-cell offsets point toward positive x and y until the first Plane hit sets
		// their signs.
		mfDx = mfWidthRatio / 2f;
		mfDy = mfHeightRatio / 2f;
		miTrackIndex = 1;
		_bPause = false;
		_iScr = 0;
		_bLevelCompleted = false;
		_bGameOver = false;
		mbIsSquare = false;
		miRotateCount = 0;
		mbRightAnglePlane = false;
		mbRightInclinedPlane = false;
		
		miLayerMask = ~miLayerMask;
		mvCameraPosition = Camera.main.transform.position;
		
		// The scene starts in tutorial mode with the HUD hidden. Update's keyboard and cursor
		// handling stays off until _bInstructionLevel is cleared.
		_bInstructionLevel = true;	
		_bGUIVisible = false;
		
		// In the alternate layout, button widths use the height ratio so buttons keep their shape;
		// the default layout scales each axis separately.
		if(_bIsNot4Ratio3)
		{
			
			mRectPauseButton = new Rect(30 * mfWidthRatio, 0f, 70 * mfHeightRatio, 65 * mfHeightRatio);
			mRectEraseButton = new Rect(400 * mfWidthRatio, 0f, 70 * mfHeightRatio, 65 * mfHeightRatio);
			mRectUndoButton = new Rect(315 * mfWidthRatio, 0f, 90 * mfHeightRatio, 65 * mfHeightRatio);
		}
		else
		{
			mRectPauseButton = new Rect(30 * mfWidthRatio, 0f, 70 * mfWidthRatio, 60 * mfHeightRatio);
			mRectEraseButton = new Rect(400 * mfWidthRatio, 0f, 60 * mfWidthRatio, 60 * mfHeightRatio);
			mRectUndoButton = new Rect(315 * mfWidthRatio, 0f, 80 * mfWidthRatio, 60 * mfHeightRatio);
		}
					
		_bEraseButton = false;
		_iEnableRectArea = 0;
		_fDistanceLimit = 0;
		mfGUILevelCompleted = -445f;
		mfGUIPauseX = -300f;
		mfGUIPauseY = 300f;
		mfGUIGameOver = Screen.height;
		mfButtonAnimation = 0f;
		mbButtonAnimation = false;
		mbButtonReverse = false;
		mbQuitGUI = false;
		miCount = 0;
		// Thirteen tutorial cells, one per step, each one tile cell in size. Repeated entries (2
		// and 3, 4 and 5, 7 to 9) mean the same cell is clicked again, which hits the tile already
		// there and cycles it. Entry 13 has zero size, so no click matches it and the tutorial
		// stops accepting clicks after the last step.
		mrectArray = new Rect[14];
		mrectArray[0] = new Rect(RECTWIDTH * 3, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[1] = new Rect(RECTWIDTH * 4, Screen.height - (RECTHEIGHT * 7), RECTWIDTH, RECTHEIGHT);
		mrectArray[2] = new Rect(RECTWIDTH * 5, Screen.height - (RECTHEIGHT * 8), RECTWIDTH, RECTHEIGHT);
		mrectArray[3] = new Rect(RECTWIDTH * 5, Screen.height - (RECTHEIGHT * 8), RECTWIDTH, RECTHEIGHT);
		mrectArray[4] = new Rect(RECTWIDTH * 6, Screen.height - (RECTHEIGHT * 7), RECTWIDTH, RECTHEIGHT);
		mrectArray[5] = new Rect(RECTWIDTH * 6, Screen.height - (RECTHEIGHT * 7), RECTWIDTH, RECTHEIGHT);
		mrectArray[6] = new Rect(RECTWIDTH * 7, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[7] = new Rect(RECTWIDTH * 9, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[8] = new Rect(RECTWIDTH * 9, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[9] = new Rect(RECTWIDTH * 9, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[10] = new Rect(RECTWIDTH * 10, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[11] = new Rect(RECTWIDTH * 11, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[12] = new Rect(RECTWIDTH * 12, Screen.height - (RECTHEIGHT * 6), RECTWIDTH, RECTHEIGHT);
		mrectArray[13] = new Rect(RECTWIDTH * 0, Screen.height - (RECTHEIGHT * 0), 0, 0);
		
		
		_iNumOfShapeUsed = 0;
		_iNumOfCheckPoint = 0;
		_iNumOfColoumnsInLevel = 0;
		_iNumOfWheelCollected = 0;
		_iNumOfWheelsInLevel = 0;
		_iExtraBlockUsed = 0;
		_iNumOfBlockToBeUsed = 0;
		_iEraseCount = 0;
		_iScr = 0;
		_iMaxScore = 0;
		_iTrophyCount = 0;
		miTrophy = 0;
		_bTrophy = false;
		
		// Font sizes scale by the smaller ratio so text fits on both axes: ratios 2 and 1.5 give
		// 1.5, and a size-20 font becomes 30. Content offsets scale per axis.
		float fMin = (mfWidthRatio <= mfHeightRatio) ? mfWidthRatio : mfHeightRatio;
				
		_sLevelLabel.fontSize = (int)(_sLevelLabel.fontSize *fMin);
		_sHighScoreLabel.fontSize = (int)(_sHighScoreLabel.fontSize * fMin);
		_sScoreLabel.fontSize = (int)(_sScoreLabel.fontSize * fMin);
		_sLevelLabel.contentOffset = new Vector2(_sLevelLabel.contentOffset.x * mfWidthRatio, (_sLevelLabel.contentOffset.y * mfHeightRatio));
		_sHighScoreLabel.contentOffset = new Vector2(_sHighScoreLabel.contentOffset.x * mfWidthRatio, (_sHighScoreLabel.contentOffset.y * mfHeightRatio));
		_sScoreLabel.contentOffset = new Vector2(_sScoreLabel.contentOffset.x * mfWidthRatio, (_sScoreLabel.contentOffset.y * mfHeightRatio));
		
		mRectPauseMenu = new Rect(40 * mfWidthRatio, 195 * mfHeightRatio, 70 * mfWidthRatio, 70 * mfHeightRatio);
		mRectPausePlay = new Rect(100 * mfWidthRatio, 105 * mfHeightRatio, 90 * mfWidthRatio, 90 * mfHeightRatio);
		mRectPauseRetry = new Rect(185 * mfWidthRatio, 40 * mfHeightRatio, 70 * mfWidthRatio, 70 * mfHeightRatio);
		mRectGameOverRetry = new Rect(483 * mfWidthRatio, 320 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio); 
		mRectGameOverMenu = new Rect(263 * mfWidthRatio, 320 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectLevelCompleteNext = new Rect(520 * mfWidthRatio, 380 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectLevelCompleteRetry = new Rect(180 * mfWidthRatio, 325 * mfHeightRatio, 40 * mfWidthRatio, 40 * mfHeightRatio);
		mRectLevelCompleteMenu = new Rect(260 * mfWidthRatio, 370 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectGameCompletedMenu = new Rect(260 * mfWidthRatio, 370 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectGameCompletedRetry = new Rect(508 * mfWidthRatio, 380 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectQuitYes = new Rect(300 * mfWidthRatio, 360 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectQuitNo = new Rect(460 * mfWidthRatio, 360 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectGameOverMenu = new Rect(263 * mfWidthRatio, 320 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectGameOverRetry = new Rect(483 * mfWidthRatio, 320 * mfHeightRatio, 50 * mfWidthRatio, 50 * mfHeightRatio);
		mRectPauseSound = new Rect(34 * mfWidthRatio, 33 * mfHeightRatio, 68 * mfWidthRatio, 68 * mfHeightRatio);
		
		// The first interstitial is requested on scene start; ShowFullScreenAds checks the ads
		// flag again itself.
		if(!_bIsAdsRemoved)
		{
			ShowFullScreenAds();	
		}
	}
	
	//Set All Variables And Positions
	private void SetVariablesAndPositions()
	{
		// Restores per-level state before LevelManager builds a level: flags, counters, scores,
		// panel offsets and the camera. It leaves _bInstructionLevel, _iEnableRectArea and
		// _bGUIVisible as they are, so tutorial mode and HUD visibility don't change here.
		miTrackIndex = 1;
		_bPause = false;
		_iScr = 0;
		_bLevelCompleted = false;
		_bGameOver = false;
		mbIsSquare = false;
		miRotateCount = 0;
		mbRightAnglePlane = false;
		mbRightInclinedPlane = false;
		// Returns the camera to the post-Awake position captured in Start.
		Camera.main.transform.position = mvCameraPosition;
		_bEraseButton = false;
		_fDistanceLimit = 0;
		mfGUILevelCompleted = -445f;
		mfGUIPauseX = -300;
		mfGUIPauseY = -300;
		mfGUIGameOver = Screen.height;
		_bGUIAnimation = false;
		mfButtonAnimation = 0f;
		mbButtonAnimation = false;
		mbButtonReverse = false;
		mbQuitGUI = false;
		_bGameCompleted = false;
		miCount = 0;
		_iNumOfShapeUsed = 0;
		_iNumOfCheckPoint = 0;
		_iNumOfColoumnsInLevel = 0;
		_iNumOfWheelCollected = 0;
		_iNumOfWheelsInLevel = 0;
		_iExtraBlockUsed = 0;
		_iNumOfBlockToBeUsed = 0;
		_iEraseCount =0;
		_iScr = 0;
		_iHighScore =0;
		_iMaxScore = 0;
		_iTrophyCount = 0;
		miTrophy = 0;
		_bTrophy = false;
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Cursor swapping and keyboard shortcuts apply only outside the tutorial.
		if(!_bInstructionLevel)
		{
			if(_bGUIVisible)
			{
				// GUI space measures y down from the top, so the mouse y is flipped before testing
				// GUI rects. On a 587-high screen, a mouse y of 500 becomes 87.
				Vector2 p = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
				// Checks follow the panel that is open: quit confirmation, pause popup, game over,
				// completion screens, then the HUD buttons. Only the open panel's buttons swap the
				// cursor.
				if(_bPause)
				{
					if(mbQuitGUI)
					{
						if(mRectQuitYes.Contains(p) || mRectQuitNo.Contains(p))
						{
							mbChangeCursor = true;
							Screen.showCursor = false;
						}
						else
						{
							mbChangeCursor = false;
							Screen.showCursor = true;
						}
					}
					else if(mRectPauseMenu.Contains(p) || mRectPausePlay.Contains(p) || mRectPauseRetry.Contains(p) || mRectPauseSound.Contains(p))
					{
						mbChangeCursor = true;
						Screen.showCursor = false;
					}
					else
					{
						mbChangeCursor = false;
						Screen.showCursor = true;	
					}
				}
				else if(_bGameOver)
				{
					if(mRectGameOverMenu.Contains(p) || mRectGameOverRetry.Contains(p))
					{
						mbChangeCursor = true;
						Screen.showCursor = false;
					}
					else
					{
						mbChangeCursor = false;	
						Screen.showCursor = true;	
					}
				}
				else if(_bLevelCompleted)
				{
					if(_bGameCompleted)
					{
						if(mRectGameCompletedMenu.Contains(p) || mRectGameCompletedRetry.Contains(p))
						{
							mbChangeCursor = true;
							Screen.showCursor = false;
						}
						else
						{
							mbChangeCursor = false;
							Screen.showCursor = true;
						}
					}
					else if(mRectLevelCompleteMenu.Contains(p) || mRectLevelCompleteNext.Contains(p) || mRectLevelCompleteRetry.Contains(p))
					{
						mbChangeCursor = true;
						Screen.showCursor = false;	
					}
					else
					{
						mbChangeCursor = false;
						Screen.showCursor = true;	
					}
				}
				else if(!_bPause && !_bGameOver && !_bLevelCompleted)
				{
					if(mRectPauseButton.Contains(p) || mRectUndoButton.Contains(p) || mRectEraseButton.Contains(p))
					{
						mbChangeCursor = true;
						Screen.showCursor = false;	
					}
					else
					{
						mbChangeCursor = false;
						Screen.showCursor = true;	
					}
				}
			}
			
			// Space or Escape toggles pause. While the quit confirmation is open the key does
			// nothing, so the confirmation must be answered with its buttons.
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
			{
				
				if(_bPause)
				{
					if(!mbQuitGUI)
					{
						// Resuming also sends the popup back off screen, so the next pause slides
						// in again.
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_bPause = false;
						_bGUIAnimation = false;
						mfGUIPauseX = -300f;
						mfGUIPauseY = -300f;
					}
				}
				else if(!_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted && !_bGameOver)
				{
					// Opening pause from the keyboard starts the slide-in but, unlike the
					// on-screen pause button, requests no ad.
					_bGUIAnimation = true;
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_bPause = true;
				}
			}
			
			// R restarts by stepping _iLevel back one so that LoadNextLevel reloads the same
			// level: level 7 becomes 6, then LoadNextLevel increments it to 7 and loads it. This
			// works in any state except the quit confirmation.
			if(Input.GetKeyDown(KeyCode.R))
			{
				if(!mbQuitGUI)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_iLevel--;
					LoadNextLevel ();
					_bGUIAnimation = false;
				}
			}
			
			// Z is the keyboard Undo, allowed only during active play.
			if (Input.GetKeyDown(KeyCode.Z))
			{
				if(!_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					OnUndoButtonClicked ();
				}
			}
		}

		// Clicks and car tracking run only while play is active, so pausing freezes both.
		if(!_bLevelCompleted && !_bGameOver && !_bPause)
		{
			if(Input.GetMouseButtonDown (0))
			{
				// Input.mousePosition has y pointing up. This test excludes a bottom strip
				// 0.6/10.6 of the height, and the next one excludes the top row of 1/10.6 where
				// the HUD buttons sit. On a 587-high screen these are about 33 and 55 pixels.
				if(!(new Rect(0, 0, Screen.width, Screen.height * 0.6f / 10.6f).Contains(Input.mousePosition)))
				{
					if(!(new Rect(0, Screen.height - Screen.height / 10.6f, Screen.width, Screen.height / 10.6f).Contains(Input.mousePosition)))
					{
						// The tutorial accepts a click only inside the current step's cell.
						if(_bInstructionLevel)
						{
							if(mrectArray[_iEnableRectArea].Contains(Input.mousePosition))
							{
								audio.loop = false;
								audio.clip = _aClick;
								audio.Play();
								OnGetMouseButtonDown ();
								// Computed from the clicked cell before the index advances. The
								// first cell has x = 3 × RECTWIDTH, giving 3 × ratio − ratio = 2 ×
								// ratio; at ratio 1 this is 2.
								_fDistanceLimit = ((mrectArray[_iEnableRectArea].x / RECTWIDTH) * mfWidthRatio) - (1f * mfWidthRatio);
								if(_iEnableRectArea < 13)
								{
									_iEnableRectArea++;
								}	
								// After the cell at index 12 (x of 12 columns, giving 11 × ratio),
								// the index reaches 13 and the limit gains 3 × ratio, ending at 14
								// × ratio.
								if(_iEnableRectArea == 13)
								{
									_fDistanceLimit = _fDistanceLimit + (3f * mfWidthRatio);
								}
							}
						}
						else if(!mLevelSelectionManager._bGUIVisible && !mMainMenuManager._bGUIVisible && !((Car)GameObject.Find("Car(Clone)").GetComponent("Car"))._bCount)
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							OnGetMouseButtonDown ();
						}
					}
				}
			}
			// Runs on every active frame, including in the tutorial.
			PathDetectionByCar ();
		}
		
		// Recomputed every frame while the completion panel is up, so the stored high score is
		// written again with the same value each frame.
		if(_bLevelCompleted)
		{
			CalculateScore ();
		}
		
		GUIAnimation ();
		ButtonAnimation ();
		
		// Setting _bTrophy starts one Wait coroutine and is cleared immediately, so each time the
		// flag is set, one trophy sequence plays.
		if(_bTrophy)
		{
			StartCoroutine("Wait");
			_bTrophy = false;
		}
	}
	
	/// <summary>
	/// Schedules a full-screen ad at most once per 20 seconds since Show last ran. After a game
	/// over the ad waits 1.2 s; other callers wait 0.8 s.
	/// </summary>
	public void ShowFullScreenAds()
	{
		if(!_bIsAdsRemoved)
		{
			// If the last ad went out at 100 s, calls before 120 s are ignored. The timestamp
			// changes only inside Show, so calls made within the delay window still pass this
			// check.
			if(mfAdsShownTime + 20f <= Time.time)
			{
				if(_bGameOver)
				{
					Invoke("Show", 1.2f);
				}
				else
				{
					Invoke("Show", 0.8f);
				}
			}
		}
	}
	
	/// <summary>
	/// Invoked by name from ShowFullScreenAds. It records the time and sends the request with an
	/// empty payload.
	/// </summary>
	void Show()
	{
		mfAdsShownTime = Time.time;
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
	}
	
	public void ShowBottomBannerAds()
	{
		if(!_bIsAdsRemoved)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
		}
	}
	
	public void HideBannerAds()
	{
		if(!_bIsAdsRemoved)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		}
	}
	
	public void ShowTopBannerAds()
	{
		if(!_bIsAdsRemoved)
		{
		}
	}
	
	/// <summary>
	/// Hides both banner and full-screen ads, regardless of _bIsAdsRemoved.
	/// </summary>
	public void HideAllAds()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_FullScreen_Ads, string.Empty, null);
	}
	
	/// <summary>
	/// After one second, plays a trophy sound every half second and raises miTrophy after each, so
	/// OnGUI reveals the trophies one by one. With three trophies the last appears about 2.5 s in.
	/// _iTrophyCount is read on each loop pass.
	/// </summary>
	IEnumerator Wait() 
	{
		yield return new WaitForSeconds(1f);
		for(int i = 0; i < _iTrophyCount ; i++)
		{
			yield return new WaitForSeconds(0.5f);
			audio.loop = false;
			audio.clip = _aTrophy;
			audio.Play();
			miTrophy = i + 1;
		}
	}
	
	
	/// <summary>
	/// Moves each open panel's offset toward 0 at 400 layout units per second, then starts the
	/// button pulse and stops. The level-complete panel from -445 takes about 1.1 s, the pause
	/// popup from -300 takes 0.75 s, and game over from a Screen.height of 587 takes about 1.5 s.
	/// </summary>
	private void GUIAnimation()
	{
		if(_bGUIAnimation)
		{
			if(_bLevelCompleted)
			{
				 mfGUILevelCompleted = Mathf.MoveTowards(mfGUILevelCompleted, 0f, Time.deltaTime * 400);
				 if(mfGUILevelCompleted >= 0f)
				 {
				 	mfGUILevelCompleted = 0;
					mbButtonAnimation = true;
					_bGUIAnimation = false;
				 }
			}
			
			if(_bPause)
			{
				 mfGUIPauseX = Mathf.MoveTowards(mfGUIPauseX, 0f, Time.deltaTime * 400);
				 mfGUIPauseY = Mathf.MoveTowards(mfGUIPauseY, 0f, Time.deltaTime * 400);
				 // Only x is tested because both pause offsets start 300 from 0 and move at the
				 // same speed, so they arrive together.
				 if(mfGUIPauseX >= 0f)
				 {
				 	mfGUIPauseX = 0;
					mfGUIPauseY = 0;
					mbButtonAnimation = true;
					_bGUIAnimation = false;
				 }	
			}
			
			if(_bGameOver)
			{
				 // This test uses less-than-or-equal because the game-over panel moves downward
				 // toward 0.
				 mfGUIGameOver = Mathf.MoveTowards(mfGUIGameOver, 0f, Time.deltaTime * 400);
				 if(mfGUIGameOver <= 0f)
				 {
					mbButtonAnimation = true;
					_bGUIAnimation = false;
				 }	
			}
		}
	}
	
	/// <summary>
	/// The pulse is frame-based, not time-based. The grow phase adds 0.5 per frame for ten frames
	/// (0 to 5), the shrink phase subtracts for ten frames, and the two alternate while a panel is
	/// open. At the 60 fps target, each half lasts about a sixth of a second.
	/// </summary>
	private void ButtonAnimation()
	{
		if(mbButtonAnimation)
		{
			if(_bPause)
			{
				mfButtonAnimation += 0.5f;
				miCount++;
				if(miCount == 10)
				{
					mbButtonAnimation = false;
					mbButtonReverse = true;
					miCount = 0;
				}
			}
			
			if(_bLevelCompleted)
			{
				miCount++;
				mfButtonAnimation += 0.5f;
				if(miCount == 10)
				{
					mbButtonAnimation = false;
					mbButtonReverse = true;
					miCount = 0;
				}
			}
			
			if(_bGameOver)
			{
				miCount++;
				mfButtonAnimation += 0.5f;
				if(miCount == 10)
				{
					mbButtonAnimation = false;
					mbButtonReverse = true;
					miCount = 0;
				}
			}
		}
		
		if(mbButtonReverse)
		{
			if(_bPause)
			{
				mfButtonAnimation -= 0.5f;
				miCount++;
				if(miCount == 10)
				{
					mbButtonAnimation = true;
					mbButtonReverse = false;
					miCount = 0;
				}
			}
			
			if(_bLevelCompleted)
			{
				miCount++;
				mfButtonAnimation -= 0.5f;
				if(miCount == 10)
				{
					mbButtonAnimation = true;
					mbButtonReverse = false;
					miCount = 0;
				}
			}
			
			if(_bGameOver)
			{
				miCount++;
				mfButtonAnimation -= 0.5f;
				if(miCount == 10)
				{
					mbButtonAnimation = true;
					mbButtonReverse = false;
					miCount = 0;
				}
			}
		}
	}

	//GetMouseButtonDown
	private void OnGetMouseButtonDown() 
	{
		// Casts a ray up to 17 units from the mouse. A Plane hit places a new tile of the
		// miTrackIndex type. Hitting a placed tile either cycles it (left slope to square, square
		// to right slope, right slope to left slope) or, in erase mode, removes it and ends erase
		// mode.
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit, 17f))
		{
			if (hit.collider.transform.name == "Plane(Clone)")
			{
				// A cast to int truncates toward zero, so the half-cell offset takes the sign of
				// the coordinate to reach the cell centre. At ratio 1, x 2.3 gives 2 + 0.5 = 2.5,
				// and x −2.3 gives −2 − 0.5 = −2.5.
				if(hit.point.x < 0)
				{
					mfDx = -mfWidthRatio / 2f;
				}
				else
				{
					mfDx = mfWidthRatio / 2f;
				}
				
				if(hit.point.y < 0)
				{
					mfDy = -mfHeightRatio / 2f;
				}
				else
				{
					mfDy = mfHeightRatio / 2f;
				}
				
				if(!_bEraseButton)
				{
					// The placement type follows miTrackIndex; with erase mode on, a Plane click
					// places nothing.
					if (miTrackIndex == 1)
					{
						AddPlatformType (ePLATFORM_TYPE.LeftPlane);
					}
					
					else if (miTrackIndex == 2)
					{
						AddPlatformType (ePLATFORM_TYPE.Square);
					}
					
					else if (miTrackIndex == 3)
					{
						AddPlatformType (ePLATFORM_TYPE.RightPlane);
					}
				}
				_iNumOfShapeUsed++;
			}
			
			else if(hit.collider.transform.name == "LeftTriangle(Clone)")
			{
				if (!_bEraseButton)
				{
					// Destroy takes effect at the end of the frame. The replacement is built at
					// this hit point using the offsets from the last Plane hit, and miTrackIndex
					// follows it, so the next Plane click places the same type.
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.Square);
					miTrackIndex = 2;					
				}
				
				else
				{
					// Erase mode lasts for one tile: a single erase ends it and clears the
					// tutorial eraser texture.
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					mInstructionManager._tEraser = null;
					_iEraseCount++;
					_iNumOfShapeUsed--;
				}
			}
			
			else if(hit.collider.transform.name == "Square(Clone)")
			{
				if (!_bEraseButton)
				{	
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.RightPlane);
					miTrackIndex = 3;
				}
				
				else
				{
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					
					_iEraseCount++;
					_iNumOfShapeUsed--;
					mInstructionManager._tEraser = null;
				}
			}
			
			else if(hit.collider.transform.name == "RightTriangle(Clone)")
			{
				if (!_bEraseButton)
				{
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.LeftPlane);
					miTrackIndex = 1;				
				}
				
				else
				{
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					mInstructionManager._tEraser = null;					
					_iEraseCount++;
					_iNumOfShapeUsed--;
				}
			}
		}
	}
	
	//PathCheckByCar
	private void PathDetectionByCar()
	{
	 	// Casts a ray straight down from the car, skipping layer 8, and eases the car's tilt
	 	// toward the slope beneath it. What the ray touches either sets the tilt or ends the run.
	 	// Slerp with t = deltaTime × k closes a share of the remaining angle each frame; k 15 at
	 	// 60 fps closes a quarter.
	 	if(_car != null)
		{
			// The ray is mfHeightRatio / 1.3 long, so at ratio 1 it reaches about 0.77 units below
			// the car's pivot.
			if(Physics.Raycast(_car.transform.position, -Vector3.up, out carHit, mfHeightRatio/1.3f, miLayerMask))
			{
				if(carHit.collider.transform.name == "InclinedPlaneLeft")
				{
					// A second ray starts just past the car's leading edge at its top and looks
					// down one car height. A right slope found there means a left slope meets a
					// right one ahead.
					if(Physics.Raycast(new Vector3(_car.transform.position.x + 0.06f * mfWidthRatio + _car.transform.localScale.x / 2f, _car.transform.position.y + _car.transform.localScale.y / 2f, _car.transform.position.z), -Vector3.up, out mRightAnglePlaneHit, _car.transform.localScale.y, miLayerMask)) 
					{
						if(mRightAnglePlaneHit.collider.transform.name == "InclinedPlaneRight")
						{
							mbRightAnglePlane = true;
						}
						
						if(mbRightAnglePlane)
						{
							// Slope angle is atan2(height ratio, width ratio) in degrees: 45 for
							// equal ratios, about 26.5 when the width ratio is twice the height
							// ratio. The car targets 180 plus this on a right slope and 180 minus
							// it on a left slope.
							_car.transform.rotation = Quaternion.Slerp(_car.transform.rotation, Quaternion.Euler(0, 0, 180f + (Mathf.Atan2(mfHeightRatio, mfWidthRatio) * RADIANTODEGREE)), Time.deltaTime * 15);
						}
					}
					
					// With no right slope ahead, the car follows the left slope. It turns at speed
					// 6 right after a right slope, otherwise at 10, and square levelling is
					// cancelled.
					if(!mbRightAnglePlane)
					{
						if(mbRightInclinedPlane)
						{
							_car.transform.rotation = Quaternion.Slerp(_car.transform.rotation, Quaternion.Euler(0, 0, 180f - (Mathf.Atan2(mfHeightRatio, mfWidthRatio) * RADIANTODEGREE)), Time.deltaTime * 6);
						} 
						
						else
						{
							_car.transform.rotation = Quaternion.Slerp(_car.transform.rotation, Quaternion.Euler(0, 0, 180f - (Mathf.Atan2(mfHeightRatio, mfWidthRatio)*RADIANTODEGREE)), Time.deltaTime * 10);
						}
						
						mbIsSquare = false;
					}
				}
				
				else if (carHit.collider.transform.name == "InclinedPlaneRight")
				{
					// On a right slope the car tilts to 180 plus the slope angle at speed 14 and
					// is marked to level out on the next square.
					_car.transform.rotation = Quaternion.Slerp(_car.transform.rotation, Quaternion.Euler(0, 0, 180f + (Mathf.Atan2(mfHeightRatio, mfWidthRatio) * RADIANTODEGREE)), Time.deltaTime * 14);
					mbIsSquare = true;
					mbRightInclinedPlane = true;
					mbRightAnglePlane = false;
				}
				
				else if(carHit.collider.transform.name == "Square(Clone)" || carHit.collider.transform.name == "ChekpostTrack")
				{
					if(mbIsSquare)
					{
						// Levelling is counted in frames, so its duration depends on frame rate:
						// 35 frames is about 0.58 s at 60 fps.
						miRotateCount++;
						_car.transform.rotation = Quaternion.Slerp(_car.transform.rotation, Quaternion.Euler(0, 0, 180), Time.deltaTime * 6);
						if(miRotateCount == 35)
						{
							mbIsSquare = false;
							miRotateCount = 0;
						}
					}
					mbRightInclinedPlane = false;
				}
				
				else if(carHit.collider.transform.name == "CheckOn(Clone)" || carHit.collider.transform.name == "Flag(Clone)")
				{
					ShowFullScreenAds();
					_bGameOver = true;
					audio.clip = _aGameOver;
					audio.Play();
					_bGUIAnimation = true;
				}	
			}
			
			else if(!mbRightAnglePlane)
			{
				ShowFullScreenAds();
				_bGameOver = true;
				audio.clip = _aGameOver;
				audio.Play();
				_bGUIAnimation = true;
			}
		}
	}
	
	/// <summary>
	/// Resets play flags, tutorial progress and the tutorial helper's state, then has LevelManager
	/// load level 0 in tutorial mode.
	/// </summary>
	public void LoadInstruction()
	{
		Camera.main.transform.position = mvCameraPosition;
		_bPause = false;
		_bGameOver = false;
		_bLevelCompleted = false;		
		_bEraseButton = false;
		_bInstructionLevel = true;
		miTrackIndex = 1;
		_iEnableRectArea = 0;
		mInstructionManager._tEraser = null;
		mInstructionManager._iWarningCount = 0;
		_levelManager.LoadLevel(0);
		_fDistanceLimit = 0f;
		_bGameCompleted = false;
	}
	
	/// <summary>
	/// Instantiates the chosen prefab on the grid cell under the shared hit. The hit is divided by
	/// the ratio, truncated, scaled back, and the half-cell offset is added. At ratio 2, hit x 5.1
	/// gives (int)2.55 = 2, then 4 + 1 = 5. The prefab's z is kept, the tile is stretched by both
	/// ratios, recorded for Undo and tagged Clone for DestroyAllClones.
	/// </summary>
	private void AddPlatformType (ePLATFORM_TYPE platformType)
	{
		switch (platformType)
		{
		case ePLATFORM_TYPE.LeftPlane:
			_lastPlacedTile = (GameObject)Instantiate(_leftTriangle, new Vector3((int)(hit.point.x / mfWidthRatio) * mfWidthRatio + mfDx, (int)(hit.point.y / mfHeightRatio) * mfHeightRatio + mfDy, _leftTriangle.transform.position.z), Quaternion.identity);
			_lastPlacedTile.transform.localScale = new Vector3(mfWidthRatio * _leftTriangle.transform.localScale.x, mfHeightRatio * _leftTriangle.transform.localScale.y, _leftTriangle.transform.localScale.z);
			// Stretching by unequal ratios changes the diagonal's angle, so the inner slope is
			// turned by 45 minus the actual slope angle. This is 0 for equal ratios and about 18.5
			// degrees when the width ratio is twice the height ratio.
			_lastPlacedTile.transform.Find("InclinedPlaneLeft").transform.Rotate(Vector3.forward * (45f - (Mathf.Atan2(mfHeightRatio, mfWidthRatio)*RADIANTODEGREE)));
			_lastPlacedTile.tag = "Clone";
			break;
			
		case ePLATFORM_TYPE.RightPlane:
			_lastPlacedTile = (GameObject)Instantiate(_rightTriangle, new Vector3((int)(hit.point.x / mfWidthRatio) * mfWidthRatio + mfDx, (int)(hit.point.y / mfHeightRatio) * mfHeightRatio + mfDy, _rightTriangle.transform.position.z), Quaternion.identity);
			_lastPlacedTile.transform.localScale = new Vector3(mfWidthRatio * _rightTriangle.transform.localScale.x, mfHeightRatio * _rightTriangle.transform.localScale.y, _rightTriangle.transform.localScale.z);
			_lastPlacedTile.transform.Find("InclinedPlaneRight").transform.Rotate(Vector3.forward * (-45f + (Mathf.Atan2(mfHeightRatio, mfWidthRatio)*RADIANTODEGREE)));
			_lastPlacedTile.tag = "Clone";
			break;
			
		case ePLATFORM_TYPE.Square:
			_lastPlacedTile = (GameObject)Instantiate(_square,new Vector3((int)(hit.point.x / mfWidthRatio) * mfWidthRatio + mfDx, (int)(hit.point.y / mfHeightRatio) * mfHeightRatio + mfDy, _square.transform.position.z), Quaternion.identity);
			_lastPlacedTile.transform.Rotate(Vector3.forward * 180f);
			_lastPlacedTile.transform.localScale = new Vector3(mfWidthRatio * _square.transform.localScale.x, mfHeightRatio * _square.transform.localScale.y, _square.transform.localScale.z);
			_lastPlacedTile.tag = "Clone";
			break;					
		}
	}
	
	/// <summary>
	/// Removes every object tagged Clone, which includes each tile that AddPlatformType made.
	/// </summary>
	public void DestroyAllClones()
	{
		GameObject[] gameObject = GameObject.FindGameObjectsWithTag("Clone");
		foreach (GameObject game in gameObject)
		{
			Destroy(game);	
		}
	}
	
	//Load Next Level
	public void LoadNextLevel()
	{
		// Clears tiles, then, below level 50, advances the level, resets state and has
		// LevelManager build it. At 50 or above only the tiles are cleared. Retry paths decrement
		// first, so a retry at level 50 goes 49 to 50 and reloads.
		DestroyAllClones();
		if(_iLevel < 50)
		{
			_iLevel++;
			DestroyAllClones();
			SetVariablesAndPositions();
			_levelManager.LoadLevel(_iLevel);
			_bLevelCompleted = false;
		}
	}
	
	//Undo
	public void OnUndoButtonClicked()
	{
		// Undo removes only the most recently placed tile. After that _lastPlacedTile is destroyed,
		// and turning on erase mode sets it to null. The count is only adjusted outside the
		// tutorial.
		if(_lastPlacedTile != null)
		{
			// Destroyed objects compare equal to null under Unity's overloaded ==, so once
			// destruction completes, another Undo finds nothing to remove.
			Destroy(_lastPlacedTile);
			if(!_bInstructionLevel)
			{
				_iNumOfShapeUsed--;
			}
		}
	}
	
	private void CalculateScore()
	{
		// Worked example with 10 columns, 2 checkpoints, 9 shapes, 1 erase and 1 of 2 wheels:
		// extra = 9 − 8 + 1 = 2, score = 18000 + 10000 − 8000 = 20000, and max = 16000 + 20000 =
		// 36000.
		_iExtraBlockUsed = _iNumOfShapeUsed - (_iNumOfColoumnsInLevel - _iNumOfCheckPoint) + _iEraseCount;
		_iScr = ((_iNumOfShapeUsed * 2000) + (_iNumOfWheelCollected * 10000)) - (_iExtraBlockUsed * 4000);
		_iMaxScore = ((_iNumOfColoumnsInLevel - _iNumOfCheckPoint) * 2000) + (_iNumOfWheelsInLevel * 10000);
		
		// Keys are per level, such as Level7HighScore. GetInt returns 0 for a missing key, so the
		// first completion with a non-negative score is stored.
		if(_iScr >= PlayerPrefs.GetInt("Level" + _iLevel + "HighScore"))
		{
			_iHighScore = _iScr;
			PlayerPrefs.SetInt("Level" + _iLevel + "HighScore", _iScr);
		}
		else
		{
			_iHighScore = PlayerPrefs.GetInt("Level" + _iLevel + "HighScore");
		}
		
		msScore = "" + _iScr;
		msHighScore = "" + _iHighScore;
		
		// Integer division runs before the float conversion, so 20000 × 100 / 36000 gives 55, not
		// 55.6. _iMaxScore must be nonzero, so a level needs more columns than checkpoints, or
		// some wheels.
		float fPercentage = (_iScr * 100 / _iMaxScore);
		
		// At 96 percent or above the player earns 3 trophies, from 90 to 95 earns 2, and from 80
		// to 89 earns 1. Below 80, negative scores included, no branch runs, so _iTrophyCount
		// keeps whatever it held before.
		if(fPercentage >= 96f)
		{
			_iTrophyCount = 3;
		}
		else if((fPercentage < 96f) && (fPercentage >= 90f))
		{
			_iTrophyCount = 2;
		}
		else if((fPercentage >= 80f) && (fPercentage < 90f))
		{
			_iTrophyCount = 1;
		}
	}
	
	/// <summary>
	/// Drives the tutorial from a supplied screen point instead of the mouse. It uses the same cell
	/// check and _fDistanceLimit steps as Update's tutorial branch, without Update's strip, pause
	/// or game-over gating.
	/// </summary>
	public void AutoInstruction(Vector3 position)
	{
		if(mrectArray[_iEnableRectArea].Contains(position))
		{
			audio.loop = false;
			audio.clip = _aClick;
			audio.Play();
			OnGetMouseButtonDownAuto(position);
			_fDistanceLimit = ((mrectArray[_iEnableRectArea].x / RECTWIDTH) * mfWidthRatio) - (1f * mfWidthRatio);
			if(_iEnableRectArea < 13)
			{
				_iEnableRectArea++;
			}
			
			if(_iEnableRectArea == 13)
			{
				_fDistanceLimit = _fDistanceLimit + (3f * mfWidthRatio);
			}
		}
	}
	
	/// <summary>
	/// Same flow as OnGetMouseButtonDown, with the ray cast from the given screen point.
	/// </summary>
	private void OnGetMouseButtonDownAuto(Vector3 position) 
	{
		ray = Camera.main.ScreenPointToRay(position);
		if (Physics.Raycast(ray, out hit, 17))
		{
			if (hit.collider.transform.name == "Plane(Clone)")
			{
				if(hit.point.x < 0)
				{
					mfDx = -mfWidthRatio / 2f;
				}
				else
				{
					mfDx = mfWidthRatio / 2f;
				}
				
				if(hit.point.y < 0)
				{
					mfDy = -mfHeightRatio / 2f;
				}
				else
				{
					mfDy = mfHeightRatio / 2f;
				}
				
				if(!_bEraseButton)
				{
					if (miTrackIndex == 1)
					{
						AddPlatformType (ePLATFORM_TYPE.LeftPlane);
					}
					
					else if (miTrackIndex == 2)
					{
						AddPlatformType (ePLATFORM_TYPE.Square);
					}
					
					else if (miTrackIndex == 3)
					{
						AddPlatformType (ePLATFORM_TYPE.RightPlane);
					}
				}
				_iNumOfShapeUsed++;
			}
			
			else if(hit.collider.transform.name == "LeftTriangle(Clone)")
			{
				if (!_bEraseButton)
				{
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.Square);
					miTrackIndex = 2;					
				}
				
				else
				{
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					mInstructionManager._tEraser = null;
					_iEraseCount++;
					_iNumOfShapeUsed--;
				}
			}
			
			else if(hit.collider.transform.name == "Square(Clone)")
			{
				if (!_bEraseButton)
				{	
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.RightPlane);
					miTrackIndex = 3;
				}
				
				else
				{
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					_iEraseCount++;
					_iNumOfShapeUsed--;
					mInstructionManager._tEraser = null;
				}
			}
			
			else if(hit.collider.transform.name == "RightTriangle(Clone)")
			{
				if (!_bEraseButton)
				{
					Destroy(hit.collider.transform.gameObject);
					AddPlatformType (ePLATFORM_TYPE.LeftPlane);
					miTrackIndex = 1;				
				}
				
				else
				{
					Destroy(hit.collider.transform.gameObject);
					_bEraseButton = false;
					mInstructionManager._tEraser = null;
					_iEraseCount++;
					_iNumOfShapeUsed--;
				}
			}
		}
	}
	
	//OnGUI For Interface
	void OnGUI()
	{
		// This branch scales x by the width ratio and y by the height ratio. The else branch sizes
		// everything by the height ratio and offsets x using _fRatioDifference.
		if(!_bIsNot4Ratio3)
		{
			if(!_bInstructionLevel && _bGUIVisible)
			{
				// Each GUI.Button is evaluated before the state checks that follow it, so buttons
				// are always drawn and only their actions are gated.
				if(GUI.Button(mRectPauseButton, "", _sPause) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted && !_bGameOver)
				{
					_bGUIAnimation = true;
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_bPause = true;
					ShowFullScreenAds();
				}
				
				// Undo acts only during active play.
				if(GUI.Button(mRectUndoButton, "", _sUndo) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					OnUndoButtonClicked();
				}
				
				// Entering erase mode clears _lastPlacedTile, so Undo cannot delete a tile that has
				// already been erased.
				if(!_bEraseButton && GUI.Button(mRectEraseButton, "", _sErase) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_bEraseButton = true;
					_lastPlacedTile = null;
				}
				
				// The highlighted erase button shares the normal button's rect and is drawn only
				// while erase mode is on; clicking it cancels erase mode.
				if(_bEraseButton && GUI.Button(mRectEraseButton, "", _sEraseHighLighted) && !_bPause && !_bGameOver)
				{
					_bEraseButton = false;
				}
				
				msLevel = "" + _iLevel;
				// Level number label in the top bar.
				GUI.Label(new Rect(600 * mfWidthRatio, 0f, 150 * mfWidthRatio, 50 * mfHeightRatio), msLevel, _sLevelLabel);
				
				if(_bLevelCompleted)
				{
					if(!_bGameCompleted)
					{
						// Panel textures are drawn first and labels after, so text sits on top.
						// Each y adds mfGUILevelCompleted, so the whole panel slides in together.
						GUI.DrawTexture(new Rect((165) * mfWidthRatio, ((mfGUILevelCompleted + 145) * mfHeightRatio) , 450 * mfWidthRatio, 300 * mfHeightRatio), _tLevelCompletedBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect((200) * mfWidthRatio, ((mfGUILevelCompleted + 130) * mfHeightRatio), 400 * mfWidthRatio, 250 * mfHeightRatio), _tLevelCompleted, ScaleMode.ScaleToFit, true, 0);
						GUI.Label(new Rect((340) * mfWidthRatio, ((mfGUILevelCompleted + 210) * mfHeightRatio), 200 * mfWidthRatio, 50 * mfHeightRatio), msHighScore, _sHighScoreLabel);
						GUI.Label(new Rect((320) * mfWidthRatio, ((mfGUILevelCompleted + 210) + 50) * mfHeightRatio, 200 * mfWidthRatio, 50 * mfHeightRatio), msScore, _sScoreLabel);
						// _iHighScore equals _iScr whenever CalculateScore has just stored a new
						// or tied best, which shows the high-score badge and medal.
						if(_iScr >= _iHighScore)
						{
							GUI.DrawTexture(new Rect((530) * mfWidthRatio, ((mfGUILevelCompleted + 210) * mfHeightRatio), 150 * mfWidthRatio, 100 * mfHeightRatio), _tHighScore, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((580) * mfWidthRatio, ((mfGUILevelCompleted + 290) * mfHeightRatio), 90 * mfWidthRatio, 150 * mfHeightRatio), _tMedal, ScaleMode.ScaleToFit, true, 0);	
						}
						// miTrophy rises over time through Wait, so trophies appear one at a time.
						if(miTrophy == 3)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((385) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
							GUI.DrawTexture(new Rect((445) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						else if(miTrophy == 2)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((385) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
						}
						else if(miTrophy == 1)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						
						// Keeps the best trophy count per level, such as Level7TrophyCount,
						// writing only when the new count is higher; this runs on every GUI pass
						// while the panel shows.
						if(_iTrophyCount > PlayerPrefs.GetInt("Level" + _iLevel + "TrophyCount"))
						{
							PlayerPrefs.SetInt("Level" + _iLevel + "TrophyCount", _iTrophyCount);
						}
						
						// Button size adds mfButtonAnimation to pulse, and y follows the panel
						// offset so buttons slide in with it.
						if(GUI.Button(new Rect(260 * mfWidthRatio, ((mfGUILevelCompleted + 370) * mfHeightRatio) , (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sMenu))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							// LevelPlayed is raised to this level when it is not already higher.
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);	
							}
							ShowBottomBannerAds();
							// Returns to the main menu: its GUI is shown and reset, this HUD is
							// hidden and all tiles are removed.
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
						}
						
						if(GUI.Button(new Rect(180 * mfWidthRatio, ((mfGUILevelCompleted + 325) * mfHeightRatio), (mfButtonAnimation + 40) * mfWidthRatio, (mfButtonAnimation + 40) * mfHeightRatio), "", _sRetry))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							DestroyAllClones();
							// Retry decrements the level so LoadNextLevel reloads the same one.
							_iLevel--;
							LoadNextLevel();
						}
						
						// Next advances the level; at level 50, LoadNextLevel only clears the
						// tiles.
						if(GUI.Button(new Rect(520 * mfWidthRatio, ((mfGUILevelCompleted + 380) *mfHeightRatio), (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sNext))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							LoadNextLevel();
						}
					}
					
					if(_bGameCompleted)
					{
						GUI.DrawTexture(new Rect((200) * mfWidthRatio, ((mfGUILevelCompleted + 145) * mfHeightRatio), 400 * mfWidthRatio, 300 * mfHeightRatio), _tGameCompletedBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect((200) * mfWidthRatio, ((mfGUILevelCompleted + 130) * mfHeightRatio), 400 * mfWidthRatio, 250 * mfHeightRatio), _tGameCompleted, ScaleMode.ScaleToFit, true, 0);
						GUI.Label(new Rect((340) * mfWidthRatio, ((mfGUILevelCompleted + 210) * mfHeightRatio), 200 * mfWidthRatio, 50 * mfHeightRatio), msHighScore, _sHighScoreLabel);
						GUI.Label(new Rect((320) * mfWidthRatio, ((mfGUILevelCompleted + 210) + 50) * mfHeightRatio, 200 * mfWidthRatio, 50 * mfHeightRatio), msScore, _sScoreLabel);
						
						// The whole-game completion screen compares against the overall HighScore
						// key instead of the per-level one.
						_iHighScore = PlayerPrefs.GetInt("HighScore");
						msHighScore = "" + _iHighScore;
						
						if(_iScr >= _iHighScore)
						{
							GUI.DrawTexture(new Rect((530) * mfWidthRatio, ((mfGUILevelCompleted + 210) * mfHeightRatio), 150 * mfWidthRatio, 100 * mfHeightRatio), _tHighScore, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((580) * mfWidthRatio, ((mfGUILevelCompleted + 290) * mfHeightRatio), 90 * mfWidthRatio, 150 * mfHeightRatio), _tMedal, ScaleMode.ScaleToFit, true, 0);	
						}
						if(miTrophy == 3)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((385) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
							GUI.DrawTexture(new Rect((445) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						else if(miTrophy == 2)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((385) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
						}
						else if(miTrophy == 1)
						{
							GUI.DrawTexture(new Rect((325) * mfWidthRatio, ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfWidthRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						if(_iTrophyCount > PlayerPrefs.GetInt("Level" + _iLevel + "TrophyCount"))
						{
							PlayerPrefs.SetInt("Level" + _iLevel + "TrophyCount", _iTrophyCount);
						}
						
						if(GUI.Button(new Rect(260 * mfWidthRatio, ((mfGUILevelCompleted + 370) * mfHeightRatio) , (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sMenu))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);	
							}
							ShowBottomBannerAds();
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
							_bGUIAnimation = false;
						}
						
						if(GUI.Button(new Rect(508 * mfWidthRatio, ((mfGUILevelCompleted + 380) * mfHeightRatio), (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sRetry))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							DestroyAllClones();
							_iLevel--;
							LoadNextLevel();
							_bGUIAnimation = false;
						}
					}
				}
				
				if(_bPause)
				{
					// Full-screen dim texture first, then the popup and its buttons at the sliding
					// offsets.
					GUI.DrawTexture(new Rect(0 * mfWidthRatio, 0 * mfHeightRatio, Screen.width, Screen.height), _tPauseBalckScreen, ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect(mfGUIPauseX * mfWidthRatio, mfGUIPauseY * mfHeightRatio, 300 * mfWidthRatio, 300 * mfHeightRatio), _tPauseMenuPopUp, ScaleMode.ScaleToFit, true, 0);	

					// The Menu button opens a quit confirmation instead of leaving at once.
					if(GUI.Button(new Rect((mfGUIPauseX + 40) * mfWidthRatio, (mfGUIPauseY + 195) * mfHeightRatio, (mfButtonAnimation + 70) * mfWidthRatio, (mfButtonAnimation + 70) * mfHeightRatio), "", _sPauseMenu))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						mbQuitGUI = true;
						_bGUIAnimation = false;
					}
					
					if(mbQuitGUI)
					{
						GUI.DrawTexture(new Rect(230 * mfWidthRatio, 180 * mfHeightRatio, 350 * mfWidthRatio, 250 * mfHeightRatio), _tQuitBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect(250 * mfWidthRatio, 210 * mfHeightRatio, 300 * mfWidthRatio, 150 * mfHeightRatio), _tQuit, ScaleMode.ScaleToFit, true, 0);
						if(GUI.Button(new Rect(300 * mfWidthRatio, 360 * mfHeightRatio, (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sYes))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							ShowBottomBannerAds();
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
							mbQuitGUI = false;
						}
						
						// No closes the whole pause popup, not just the confirmation.
						if(GUI.Button(new Rect(460 * mfWidthRatio, 360 * mfHeightRatio, (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sNo))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							_bPause = false;
							mbQuitGUI = false;
						}
					}
					
					// The trailing !mbQuitGUI lets these buttons draw under the confirmation while
					// ignoring clicks until it closes.
					if(GUI.Button(new Rect((mfGUIPauseX + 100) * mfWidthRatio, (mfGUIPauseY + 105) * mfHeightRatio, (mfButtonAnimation + 90) * mfWidthRatio, (mfButtonAnimation + 90) * mfHeightRatio), "", _sPausePlay) && !mbQuitGUI)
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_bPause = false;
						_bGUIAnimation = false;
						mfGUIPauseX = -300;
						mfGUIPauseY = -300;
					}		
							
					// The sound button toggles AudioListener.volume between exactly 1 and 0. Only
					// the button matching the current volume is drawn.
					if((AudioListener.volume == 1f) && GUI.Button(new Rect((mfGUIPauseX + 34) * mfWidthRatio, (mfGUIPauseY + 33) * mfHeightRatio, (mfButtonAnimation + 68) * mfWidthRatio, (mfButtonAnimation + 68) * mfHeightRatio), "", _sPauseSoundOn) && !mbQuitGUI)
					{
						AudioListener.volume = 0f;
					}
					
					if((AudioListener.volume == 0f) && GUI.Button(new Rect((mfGUIPauseX + 34) * mfWidthRatio, (mfGUIPauseY + 33) * mfHeightRatio, (mfButtonAnimation + 68) * mfWidthRatio, (mfButtonAnimation + 68) * mfHeightRatio), "", _sPauseSoundOff) && !mbQuitGUI)
					{
						AudioListener.volume = 1f;
					}
					
					// Restart uses the same decrement-then-LoadNextLevel step as the R key.
					if(GUI.Button(new Rect((mfGUIPauseX + 185) * mfWidthRatio, (mfGUIPauseY + 40) * mfHeightRatio, (mfButtonAnimation + 70) * mfWidthRatio, (mfButtonAnimation + 70) * mfHeightRatio), "", _sPauseRestart) && !mbQuitGUI)
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_iLevel--;
						LoadNextLevel();
						_bGUIAnimation = false;
					}
				}
				
				if(_bGameOver)
				{
					// The game-over panel slides up from below as mfGUIGameOver falls to 0.
					GUI.DrawTexture(new Rect((185) * mfWidthRatio, ((mfGUIGameOver + 185) * mfHeightRatio), 430 * mfWidthRatio, 230 * mfHeightRatio), _tOverBack, ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect((185) * mfWidthRatio, ((mfGUIGameOver + 145) * mfHeightRatio), 430 * mfWidthRatio, 130 * mfHeightRatio), _tOver, ScaleMode.ScaleToFit, true, 0);				
					// Game-over Menu and Retry mirror the level-complete buttons but do not touch
					// LevelPlayed.
					if(GUI.Button(new Rect((253) * mfWidthRatio, ((mfGUIGameOver + 325) * mfHeightRatio), (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sOverMenu))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						ShowBottomBannerAds();
						Camera.main.GetComponent<AudioSource> ().mute = false;
						mMainMenuManager._bGUIVisible = true;
						mMainMenuManager.Reset();
						_bGUIVisible = false;
						DestroyAllClones();
						_bGUIAnimation = false;
					}
					
					if(GUI.Button(new Rect((493) * mfWidthRatio, ((mfGUIGameOver + 325) * mfHeightRatio), (mfButtonAnimation + 50) * mfWidthRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sOverRetry))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_iLevel--;
						LoadNextLevel();
						_bGUIAnimation = false;
					}
				}
				
				//Cursor
				if(mbChangeCursor)
				{
					// The custom cursor texture is drawn at the flipped mouse point while Update
					// has hidden the system cursor over a button.
					Rect cursor = new Rect(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), mMainMenuManager._fCursorWidth * mfWidthRatio, mMainMenuManager._fCursorHeight * mfHeightRatio);
					GUI.Label(cursor, mMainMenuManager._tCursor);
				}
			}
		}
		else
		{
			// Alternate layout: widths and heights use the height ratio so panels keep their
			// proportions, and x positions add or subtract multiples of _fRatioDifference.
			if(!_bInstructionLevel && _bGUIVisible)
			{
				if(GUI.Button(mRectPauseButton, "", _sPause) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted && !_bGameOver)
				{
					_bGUIAnimation = true;
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_bPause = true;
					ShowFullScreenAds();
				}
				
				if(GUI.Button(mRectUndoButton, "", _sUndo) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					OnUndoButtonClicked();
				}
				
				if(!_bEraseButton && GUI.Button(mRectEraseButton, "", _sErase) && !_bPause && !_bGameOver && !_bLevelCompleted && !_bGameCompleted)
				{
					audio.loop = false;
					audio.clip = _aClick;
					audio.Play();
					_bEraseButton = true;
					_lastPlacedTile = null;
				}
				
				if(_bEraseButton && GUI.Button(mRectEraseButton, "", _sEraseHighLighted) && !_bPause && !_bGameOver)
				{
					_bEraseButton = false;
				}
				
				msLevel = "" + _iLevel;
				GUI.Label(new Rect(600 * mfWidthRatio, 0f, 150 * mfHeightRatio, 50 * mfHeightRatio), msLevel, _sLevelLabel);
				
				if(_bLevelCompleted)
				{
					if(!_bGameCompleted)
					{
						// x adds _fRatioDifference × 450 / 2, half the panel's unscaled width;
						// with _fRatioDifference 0.2 that is 45 pixels.
						GUI.DrawTexture(new Rect((165) * mfWidthRatio + (_fRatioDifference * 450/2), ((mfGUILevelCompleted + 145) * mfHeightRatio) , 450 * mfHeightRatio, 300 * mfHeightRatio), _tLevelCompletedBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect((200) * mfWidthRatio + (_fRatioDifference * 400/2), ((mfGUILevelCompleted + 130) * mfHeightRatio), 400 * mfHeightRatio, 250 * mfHeightRatio), _tLevelCompleted, ScaleMode.ScaleToFit, true, 0);
						GUI.Label(new Rect((340) * mfWidthRatio + (_fRatioDifference * 200/2), ((mfGUILevelCompleted + 210) * mfHeightRatio), 200 * mfHeightRatio, 50 * mfHeightRatio), msHighScore, _sHighScoreLabel);
						GUI.Label(new Rect((320) * mfWidthRatio + (_fRatioDifference * 200/2), ((mfGUILevelCompleted + 210) + 50) * mfHeightRatio, 200 * mfHeightRatio, 50 * mfHeightRatio), msScore, _sScoreLabel);
						if(_iScr >= _iHighScore)
						{
							GUI.DrawTexture(new Rect((530) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 210) * mfHeightRatio), 150 * mfHeightRatio, 100 * mfHeightRatio), _tHighScore, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((580) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 290) * mfHeightRatio), 90 * mfHeightRatio, 150 * mfHeightRatio), _tMedal, ScaleMode.ScaleToFit, true, 0);	
						}
						if(miTrophy == 3)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((364) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
							GUI.DrawTexture(new Rect((459) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						else if(miTrophy == 2)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((364) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
						}
						else if(miTrophy == 1)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						
						if(_iTrophyCount > PlayerPrefs.GetInt("Level" + _iLevel + "TrophyCount"))
						{
							PlayerPrefs.SetInt("Level" + _iLevel + "TrophyCount", _iTrophyCount);
						}
						
						if(GUI.Button(new Rect(260 * mfWidthRatio + (_fRatioDifference * 450/4), ((mfGUILevelCompleted + 370) * mfHeightRatio) , (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sMenu))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);	
							}
							ShowBottomBannerAds();
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
						}						
						if(GUI.Button(new Rect((180 * mfWidthRatio) + (_fRatioDifference * 450/2), ((mfGUILevelCompleted + 325) * mfHeightRatio), (mfButtonAnimation + 40) * mfHeightRatio, (mfButtonAnimation + 40) * mfHeightRatio), "", _sRetry))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							DestroyAllClones();
							_iLevel--;
							LoadNextLevel();
						}
						
						if(GUI.Button(new Rect((520 * mfWidthRatio) - (_fRatioDifference * 450/4), ((mfGUILevelCompleted + 380) *mfHeightRatio), (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sNext))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							LoadNextLevel();
						}
					}
					
					if(_bGameCompleted)
					{
						GUI.DrawTexture(new Rect((200) * mfWidthRatio + (_fRatioDifference * 400/2), ((mfGUILevelCompleted + 145) * mfHeightRatio), 400 * mfHeightRatio, 300 * mfHeightRatio), _tGameCompletedBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect((200) * mfWidthRatio + (_fRatioDifference * 400/2), ((mfGUILevelCompleted + 130) * mfHeightRatio), 400 * mfHeightRatio, 250 * mfHeightRatio), _tGameCompleted, ScaleMode.ScaleToFit, true, 0);
						GUI.Label(new Rect((340) * mfWidthRatio + (_fRatioDifference * 200/2), ((mfGUILevelCompleted + 210) * mfHeightRatio), 200 * mfHeightRatio, 50 * mfHeightRatio), msHighScore, _sHighScoreLabel);
						GUI.Label(new Rect((320) * mfWidthRatio + (_fRatioDifference * 200/2), ((mfGUILevelCompleted + 210) + 50) * mfHeightRatio, 200 * mfHeightRatio, 50 * mfHeightRatio), msScore, _sScoreLabel);
						
						_iHighScore = PlayerPrefs.GetInt("HighScore");
						msHighScore = "" + _iHighScore;
						
						if(_iScr >= _iHighScore)
						{
							GUI.DrawTexture(new Rect((530) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 210) * mfHeightRatio), 150 * mfHeightRatio, 100 * mfHeightRatio), _tHighScore, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((580) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 290) * mfHeightRatio), 90 * mfHeightRatio, 150 * mfHeightRatio), _tMedal, ScaleMode.ScaleToFit, true, 0);	
						}
						if(miTrophy == 3)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((364) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
							GUI.DrawTexture(new Rect((459) * mfWidthRatio - (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						else if(miTrophy == 2)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
							GUI.DrawTexture(new Rect((364) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);	
						}
						else if(miTrophy == 1)
						{
							GUI.DrawTexture(new Rect((319) * mfWidthRatio + (_fRatioDifference * 400/4), ((mfGUILevelCompleted + 315) * mfHeightRatio), 50 * mfHeightRatio, 60 * mfHeightRatio), _tTrophy, ScaleMode.ScaleToFit, true, 0);
						}
						if(_iTrophyCount > PlayerPrefs.GetInt("Level" + _iLevel + "TrophyCount"))
						{
							PlayerPrefs.SetInt("Level" + _iLevel + "TrophyCount", _iTrophyCount);
						}
						
						if(GUI.Button(new Rect(260 * mfWidthRatio + (_fRatioDifference * 400/2), ((mfGUILevelCompleted + 370) * mfHeightRatio) , (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sMenu))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);	
							}
							ShowBottomBannerAds();
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
							_bGUIAnimation = false;
						}
						
						if(GUI.Button(new Rect((508 * mfWidthRatio) - (_fRatioDifference * 400/2), ((mfGUILevelCompleted + 380) * mfHeightRatio), (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sRetry))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							if(PlayerPrefs.GetInt("LevelPlayed") <= _iLevel)
							{
								PlayerPrefs.SetInt("LevelPlayed", _iLevel);
							}
							DestroyAllClones();
							_iLevel--;
							LoadNextLevel();
							_bGUIAnimation = false;
						}
					}
				}
				
				if(_bPause)
				{
					GUI.DrawTexture(new Rect(0 * mfWidthRatio, 0 * mfHeightRatio, Screen.width, Screen.height), _tPauseBalckScreen, ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect(mfGUIPauseX * mfWidthRatio, mfGUIPauseY * mfHeightRatio, 300 * mfHeightRatio, 300 * mfHeightRatio), _tPauseMenuPopUp, ScaleMode.ScaleToFit, true, 0);	

					// Pause popup buttons in this layout take x from the height ratio as well, so
					// the popup keeps its shape.
					if(GUI.Button(new Rect((mfGUIPauseX + 38) * mfHeightRatio, (mfGUIPauseY + 195) * mfHeightRatio, (mfButtonAnimation + 70) * mfHeightRatio, (mfButtonAnimation + 70) * mfHeightRatio), "", _sPauseMenu))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						mbQuitGUI = true;
						_bGUIAnimation = false;
					}
					
					if(mbQuitGUI)
					{
						GUI.DrawTexture(new Rect(230 * mfWidthRatio + (_fRatioDifference * 350/2), 180 * mfHeightRatio, 350 * mfHeightRatio, 250 * mfHeightRatio), _tQuitBack, ScaleMode.ScaleToFit, true, 0);
						GUI.DrawTexture(new Rect(250 * mfWidthRatio + (_fRatioDifference * 300/2), 210 * mfHeightRatio, 300 * mfHeightRatio, 150 * mfHeightRatio), _tQuit, ScaleMode.ScaleToFit, true, 0);		
						if(GUI.Button(new Rect(300 * mfWidthRatio + (_fRatioDifference * 350/4), 360 * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sYes))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							Camera.main.GetComponent<AudioSource> ().mute = false;
							ShowBottomBannerAds();
							mMainMenuManager._bGUIVisible = true;
							mMainMenuManager.Reset();
							_bGUIVisible = false;
							DestroyAllClones();
							mbQuitGUI = false;
						}
						
						if(GUI.Button(new Rect(470 * mfWidthRatio - (_fRatioDifference * 350/4), 360 * mfHeightRatio, (mfButtonAnimation + 50)* mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sNo))
						{
							audio.loop = false;
							audio.clip = _aClick;
							audio.Play();
							_bPause = false;
							mbQuitGUI = false;
						}
					}
					
					if(GUI.Button(new Rect((mfGUIPauseX + 100) * mfHeightRatio, (mfGUIPauseY + 105) * mfHeightRatio, (mfButtonAnimation + 90) * mfHeightRatio, (mfButtonAnimation + 90) * mfHeightRatio), "", _sPausePlay) && !mbQuitGUI)
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_bPause = false;
						_bGUIAnimation = false;
						mfGUIPauseX = -300;
						mfGUIPauseY = -300;
					}		
							
					if((AudioListener.volume == 1f) && GUI.Button(new Rect((mfGUIPauseX + 34) * mfHeightRatio, (mfGUIPauseY + 33) * mfHeightRatio, (mfButtonAnimation + 68) * mfHeightRatio, (mfButtonAnimation + 68) * mfHeightRatio), "", _sPauseSoundOn) && !mbQuitGUI)
					{
						AudioListener.volume = 0f;
					}
					
					if((AudioListener.volume == 0f) && GUI.Button(new Rect((mfGUIPauseX + 34) * mfHeightRatio, (mfGUIPauseY + 33) * mfHeightRatio, (mfButtonAnimation + 68) * mfHeightRatio, (mfButtonAnimation + 68) * mfHeightRatio), "", _sPauseSoundOff) && !mbQuitGUI)
					{
						AudioListener.volume = 1f;
					}
					
					if(GUI.Button(new Rect((mfGUIPauseX + 185) * mfHeightRatio, (mfGUIPauseY + 40) * mfHeightRatio, (mfButtonAnimation + 70) * mfHeightRatio, (mfButtonAnimation + 70) * mfHeightRatio), "", _sPauseRestart) && !mbQuitGUI)
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_iLevel--;
						LoadNextLevel();
						_bGUIAnimation = false;
					}
				}
				
				if(_bGameOver)
				{
					// The game-over panel is centred horizontally at half the screen width minus
					// half its 430 × height-ratio width. A 1024-wide screen at ratio 1 gives 512 −
					// 215 = 297.
					GUI.DrawTexture(new Rect((Screen.width/2f - 430 * mfHeightRatio/2f), (Screen.height/2f + ((mfGUIGameOver - 115) * mfHeightRatio)), 430 * mfHeightRatio, 230 * mfHeightRatio), _tOverBack, ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect((Screen.width/2f - 430 * mfHeightRatio/2f), ((mfGUIGameOver + 160) * mfHeightRatio), 430 * mfHeightRatio, 130 * mfHeightRatio), _tOver, ScaleMode.ScaleToFit, true, 0);				
					if(GUI.Button(new Rect((253) * mfWidthRatio + (_fRatioDifference * 430/4), ((mfGUIGameOver + 325) * mfHeightRatio), (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sOverMenu))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						Camera.main.GetComponent<AudioSource> ().mute = false;
						ShowBottomBannerAds();
						mMainMenuManager._bGUIVisible = true;
						mMainMenuManager.Reset();
						_bGUIVisible = false;
						DestroyAllClones();
						_bGUIAnimation = false;
					}
					
					if(GUI.Button(new Rect((493) * mfWidthRatio - (_fRatioDifference * 430/4), ((mfGUIGameOver + 325) * mfHeightRatio), (mfButtonAnimation + 50) * mfHeightRatio, (mfButtonAnimation + 50) * mfHeightRatio), "", _sOverRetry))
					{
						audio.loop = false;
						audio.clip = _aClick;
						audio.Play();
						_iLevel--;
						LoadNextLevel();
						_bGUIAnimation = false;
					}
				}
				
				//Cursor
				if(mbChangeCursor)
				{
					Rect cursor = new Rect(Input.mousePosition.x, (Screen.height - Input.mousePosition.y), mMainMenuManager._fCursorWidth * mfWidthRatio, mMainMenuManager._fCursorHeight * mfHeightRatio);
					GUI.Label(cursor, mMainMenuManager._tCursor);
				}
			}
		}
	}
}
