using UnityEngine;

/// <summary>
/// Draws the scrolling grid of 50 level buttons, split into 10 rows of 5, along with trophies and
/// lock states. It also handles dragging and Up/Down paging in steps of 400 base pixels, within
/// pages 0 to 2.
/// </summary>
public class LevelSelectionManager : MonoBehaviour
{
    private MainMenuManager mMainMenuManager;

    public Texture2D _tLevelSelectionBG;
    public Texture2D _tLock;
    public Texture2D _tUnlock;
    public Texture2D _tCommingSoon;
    public Texture2D _tTrophy;
    public GUIStyle _sMenu;
    public GUIStyle _sUp;
    public GUIStyle _sDown;
    public GUIStyle _sLock;
    public GUIStyle _sEnableUp;
    public GUIStyle _sDisableUp;
    public GUIStyle _sEnableDown;
    public GUIStyle _sDisableDown;
    private int miTrophyCount;
    private float mfWidthRatio;										//stores ratio of width
    private float mfHeightRatio;									//stores ratio of height

    //  list of button
    public int _iLevelNumber;
    public float _fMoveButtons;										//stores movement distance
    public int _iDownButtonCount;									//determines amount of levels to traverse
    public int _iUnlock;
    /// <summary>
    /// Everything below is in screen pixels already multiplied by the height ratio.
    /// </summary>
    private float mfPrevShiftButtons;								//stores current shift value
    private float mfMouseDownPositionY;								//stores mouse initial position
    private float mfMouseUpPositionY;								//stores mouse ending position
    /// <summary>
    /// _fCurrentButtonShift is the drawn offset and eases toward _fMoveButtons, which is the target
    /// offset of the current page.
    /// </summary>
    public float _fCurrentButtonShift;								//stores current shift value
    private float mfMouseDownTime;									//stores time when mouse is down
    private float mfMouseUpTime;									//stores time when mouse is up
    private float mfSlidingSpeed;                                   //stores how so button slides / rate of adding or reducing of value
    public bool _bGUIVisible;
    public bool _bFirstTime;
    private bool mbIsMouseButtonDown;
    private bool mbChangeCursor;
    Rect mrectGroup;												//rectangle of where the in-game screen is
    Rect mRectMenu;
    Rect mRectUp;													//rectangle of up button
    Rect mRectDown;													//rectangle of down button
    GameManager mGameManager;


	// Use this for initialization
    void Start()
    {
        mMainMenuManager = (MainMenuManager)gameObject.GetComponent("MainMenuManager");
        mGameManager = (GameManager)GameObject.Find("GameManager").GetComponent("GameManager");
        mfWidthRatio = (float)Screen.width / 782;                   //get the screen resolution and divide by the base resolution (782x587) to get its ratio
        mfHeightRatio = (float)Screen.height / 587;                 //convert the screen resolution's unit from pixel to ratio
        _fMoveButtons = 0;                                         //set its value to 0
        _iDownButtonCount = 0;                                     //set its value to 0
        _bGUIVisible = true;                                        //set its value to active
        _bFirstTime = true;
        _iUnlock = 1;
        // The GUI starts hidden, which overrides the earlier true; the menu manager shows this
        // screen when needed.
        _bGUIVisible = false;
        _sUp = _sDisableUp;
        _sDown = _sEnableDown;
        // The drag area matches the level grid's horizontal span: it starts at x = 190 and is half
        // the screen plus 50 base pixels wide.
        mrectGroup = new Rect(190 * mfWidthRatio, 0 * mfHeightRatio, Screen.width / 2f + (50 * mfWidthRatio), Screen.height);
        _fCurrentButtonShift = 0;

        // The lock font is scaled by the smaller ratio, so the number text is never stretched
        // beyond either screen dimension.
        if (mfWidthRatio >= mfHeightRatio)
        {
            _sLock.fontSize = (int)(_sLock.fontSize * mfHeightRatio);
        }
        else
        {
            _sLock.fontSize = (int)(_sLock.fontSize * mfWidthRatio);
        }

        _sLock.contentOffset = new Vector2(_sLock.contentOffset.x * mfWidthRatio, _sLock.contentOffset.y * mfHeightRatio);
        
        // With the 4:3 flag off, button sizes use only the height ratio so that they stay square
        // on wider screens.
        if (mGameManager._bIsNot4Ratio3)
        {
            mRectMenu = new Rect(55 * mfWidthRatio, 45 * mfHeightRatio, 75 * mfHeightRatio, 75 * mfHeightRatio);
            mRectUp = new Rect(680 * mfWidthRatio, 110 * mfHeightRatio, 60 * mfHeightRatio, 60 * mfHeightRatio);
            mRectDown = new Rect(680 * mfWidthRatio, 410 * mfHeightRatio, 60 * mfHeightRatio, 60 * mfHeightRatio);
        }
        else
        {
            mRectMenu = new Rect(55 * mfWidthRatio, 50 * mfHeightRatio, 65 * mfWidthRatio, 65 * mfHeightRatio);
            mRectUp = new Rect(680 * mfWidthRatio, 110 * mfHeightRatio, 60 * mfWidthRatio, 60 * mfHeightRatio);
            mRectDown = new Rect(680 * mfWidthRatio, 410 * mfHeightRatio, 60 * mfWidthRatio, 60 * mfHeightRatio);
        }
    }


	// Update is called once per frame
    void Update()
    {
        if (_bGUIVisible)										//if the GUI is active
        {
            if (Input.GetKeyDown(KeyCode.Escape))				//if player press the Escape key
            {
				audio.Play ();
                Camera.main.audio.mute = false;
                mGameManager.DestroyAllClones();
                mMainMenuManager._bGUIVisible = true;
                mGameManager.ShowBottomBannerAds();
                mMainMenuManager.Reset();
                _bGUIVisible = false;                               //go back to main menu
            }
        }
        SlideButtons();
    }
    
    /// <summary>
    /// This function controls the movement when the mouse perform up, down or slide while being held
    /// </summary>
    void SlideButtons()
    {
        // Input.mousePosition has its origin at the bottom-left, while GUI rects use the top-left.
        // The group rect starts at y = 0 and spans the full height, so vertical flipping makes no
        // difference here.
        if (mrectGroup.Contains(Input.mousePosition))                   //if position of mouse is inside in-scene
        {
            if (Input.GetMouseButtonUp(0))                              //if left mouse button is is up
            {
                {
                    mfMouseUpTime = Time.time;                      //store the current time when mouse is "UP"
                    // This is the press duration, not a speed: a shorter press means a faster
                    // flick.
                    mfSlidingSpeed = mfMouseUpTime - mfMouseDownTime;//substract initial time from ending time to determine the speed of the sliding
                    mbIsMouseButtonDown = false;
                    mfMouseUpPositionY = Input.mousePosition.y;     //store the mouse position

                    //if mouse is supposed to move but speed is too fast to register
                    if (mfMouseUpPositionY - mfMouseDownPositionY >= 150 * mfHeightRatio || (mfSlidingSpeed <= 0.1f * mfHeightRatio && mfMouseUpPositionY - mfMouseDownPositionY >= 5 * mfHeightRatio))
                    {                                              //if distance is greater or sliding speed is faster
                        if (_iDownButtonCount < 2)
                        {
                            _iDownButtonCount++;                    //add value to loops
                            // Dragging upward moves the content up by a page. Page 2 is the lowest
                            // page, so the offset runs from 0 to -800 base pixels.
                            _fMoveButtons += -400 * mfHeightRatio;  //minus off the value by 400 to move buttons

                            _sUp = _sEnableUp;
                            _sDown = _sEnableDown;
                        }

                        if (_iDownButtonCount == 2)                //if down button count has reached its max value
                        {
                            _sDown = _sDisableDown;
                        }
                    }

                    //if mouse is supposed to move but speed is too fast to register
                    if (mfMouseUpPositionY - mfMouseDownPositionY <= -150 * mfHeightRatio || (mfSlidingSpeed <= 0.1f * mfHeightRatio && mfMouseUpPositionY - mfMouseDownPositionY <= -5 * mfHeightRatio))
                    {                                               //if distance is greater or sliding speed is faster
                        if (_iDownButtonCount > 0)
                        {
                            _iDownButtonCount--;                    //reduxe value by 1
                            _fMoveButtons += 400 * mfHeightRatio;   //add 400 value to shift buttons

                            _sUp = _sEnableUp;
                            _sDown = _sEnableDown;
                        }

                        if (_iDownButtonCount == 0)                 //if down button count has reached minimum amount required
                        {
                            _sUp = _sDisableUp;
                        }
                    }
                    mbIsMouseButtonDown = false;
                    // Setting a large value here makes the ease-back step use the slowest rate
                    // after the release.
                    mfSlidingSpeed = 2 * mfHeightRatio;
                }
            }

            if (Input.GetMouseButtonDown(0))                        //if left mouse button is down
            {
                mfMouseDownTime = Time.time;                        //store the current time when the mouse is "DOWN"
                mbIsMouseButtonDown = true;
                mfMouseDownPositionY = Input.mousePosition.y;       //store the mosue position
            }

            if (Input.GetMouseButton(0))                            //if left mouse button is down and is held
            {
                // On the first and last pages the drag follows the finger at half rate, so the
                // edges feel resistant.
                if (_iDownButtonCount == 0 || _iDownButtonCount == 2)
                {
                    _fCurrentButtonShift = _fMoveButtons + ((mfMouseDownPositionY - Input.mousePosition.y) / 2);
                }
                else
                {
                    _fCurrentButtonShift = _fMoveButtons + (mfMouseDownPositionY - Input.mousePosition.y);//current shift value will be equal to the predetermined value
                }
            }                                                       //initial position - current position + (amount to shift buttons)
        }
        else                                                        //if position of mouse is outside in-scene
        {
            mbIsMouseButtonDown = false;
            mfSlidingSpeed = 2 * mfHeightRatio;
        }

        if (!mbIsMouseButtonDown)
        {
            // Capping at 1 scaled unit means the step is never slower than (5 + 7/1) base pixels
            // per frame. A short flick of 0.1 seconds gives a step of 5 + 70 = 75.
            if (mfSlidingSpeed >= 1 * mfHeightRatio)
            {
                mfSlidingSpeed = 1 * mfHeightRatio;
            }

            // The offset steps towards the page from either side, and the last step stops at it.
            _fCurrentButtonShift = Mathf.MoveTowards(_fCurrentButtonShift, _fMoveButtons, (5 + (7 / mfSlidingSpeed)) * mfHeightRatio);
        }
    }

    void OnGUI()                                                    //creates GUI
    {
        if (_bGUIVisible)											//if GUI is active
        {
            // Every GUI element is drawn each frame while the screen is visible; the buttons only
            // act on the frame they are clicked.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _tLevelSelectionBG);

            if (GUI.Button(mRectMenu, string.Empty, _sMenu))
            {                                                       //if "Menu" button is clicked
                audio.Play();
                Camera.main.audio.mute = false;
                mGameManager.DestroyAllClones();
                mGameManager.ShowBottomBannerAds();
                mMainMenuManager._bGUIVisible = true;
                mMainMenuManager.Reset();
                _bGUIVisible = false;								//go back to main menu
            }

            if (GUI.Button(mRectUp, string.Empty, _sUp))            //if "Up" button is clicked
            {
                if (_iDownButtonCount > 0)
                {
                    audio.Play();
                    _iDownButtonCount--;                            //reduce value by 1
                    _fMoveButtons += 400 * mfHeightRatio;           //add 400 value to shift buttons

                    _sUp = _sEnableUp;
                    _sDown = _sEnableDown;
                }

                if (_iDownButtonCount == 0)                         //if down button count has reached minimum amount required
                {
                    _sUp = _sDisableUp;
                }
            }

            if (GUI.Button(mRectDown, string.Empty, _sDown))        //if "Down" button is clicked
            {
                if (_iDownButtonCount < 2)
                {
                    audio.Play();
                    _iDownButtonCount++;                      //add value
                    _fMoveButtons += -400 * mfHeightRatio;    //minus off the value by 400 to move buttons

                    _sDown = _sEnableDown;
                    _sUp = _sEnableUp;
                }

                if (_iDownButtonCount == 2)                   //if down button count has reached its max value
                {
                    _sDown = _sDisableDown;
                }
            }

            // Button coordinates below are relative to this group, and anything scrolled outside
            // it is clipped.
            GUI.BeginGroup(new Rect(190 * mfWidthRatio, 100 * mfHeightRatio, Screen.width / 2f + (50 * mfWidthRatio), Screen.height / 2f + 80 * mfHeightRatio));
                    _iLevelNumber = 0;
                    bool bLevelChosen = false;
                    for (int iArea = 0; iArea < 10; iArea++)
                    {
                        for (int iLevel = 0; iLevel < 5; iLevel++)
                        {
                            _iLevelNumber++;
                            // Only levels up to one past the highest level played are unlocked;
                            // with LevelPlayed at 0, only level 1 is open.
                            if (_iLevelNumber > PlayerPrefs.GetInt("LevelPlayed") + 1)
                            {
                                _sLock.normal.background = _tLock;
                            }
                            else
                            {
                                _sLock.normal.background = _tUnlock;
                            }

                            // The rect is scaled by the width ratio across and the height ratio
                            // down, then offset by the current scroll shift.
                            if (GUI.Button(new Rect(iLevel * 90 * mfWidthRatio, iArea * 100 * mfHeightRatio + 10 * mfHeightRatio + _fCurrentButtonShift, 65 * mfWidthRatio, 65 * mfHeightRatio), _iLevelNumber + string.Empty, _sLock))
                            {
                                if (_iLevelNumber <= PlayerPrefs.GetInt("LevelPlayed") + 1)
                                {
                                    GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio, iArea * 100 * mfHeightRatio + 5 * mfHeightRatio + _fCurrentButtonShift, 25 * mfWidthRatio, 25 * mfHeightRatio), _tTrophy);
                                    audio.Play();
                                    // The level index is zero-based; the game manager loads the
                                    // level that follows this index.
                                    mGameManager._iLevel = _iLevelNumber - 1;
                                    mGameManager.LoadNextLevel();
                                    mGameManager._bGUIVisible = true;
                                    mGameManager._bInstructionLevel = false;
                                    _bGUIVisible = false;
                                    mGameManager._bGUIVisible = true;
                                    mMainMenuManager._bGUIVisible = false;
                                    bLevelChosen = true;
                                    // Breaking out of both loops stops any further buttons from
                                    // being drawn or clicked in the same frame as the level
                                    // change.
                                    break;

                                }
                            }

                            // The trophy count is stored per level under a key built from the
                            // level number, so "Level7TrophyCount" holds the count for level 7.
                            miTrophyCount = PlayerPrefs.GetInt("Level" + _iLevelNumber + "TrophyCount");
                            if (miTrophyCount == 3)
                            {
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 5 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                    19 * mfWidthRatio, 20 * mfHeightRatio), _tTrophy);
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 23 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                    19 * mfWidthRatio, 20 * mfHeightRatio), _tTrophy);
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 42 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                    19 * mfWidthRatio, 20 * mfHeightRatio), _tTrophy);
                            }
                            // Three trophies draw larger icons. Two or one trophies draw smaller
                            // icons in the first slots, and any other count draws nothing.
                            if (miTrophyCount == 2)
                            {
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 5 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                   15 * mfWidthRatio, 16 * mfHeightRatio), _tTrophy);
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 23 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                    15 * mfWidthRatio, 16 * mfHeightRatio), _tTrophy);
                            }
                            else if (miTrophyCount == 1)
                            {
                                GUI.DrawTexture(new Rect(iLevel * 90 * mfWidthRatio + 5 * mfWidthRatio,
                                    iArea * 100 * mfHeightRatio + 15 * mfHeightRatio + _fCurrentButtonShift + (35 * mfHeightRatio),
                                    15 * mfWidthRatio, 16 * mfHeightRatio), _tTrophy);
                            }

                            // The coming-soon image sits just below the 10th row, at 1000 + 40
                            // base pixels, and scrolls with the grid. It is redrawn on every inner
                            // iteration.
                            GUI.DrawTexture(new Rect((50 + 10) * mfWidthRatio, 1000 * mfHeightRatio + 40 * mfHeightRatio + _fCurrentButtonShift, _tCommingSoon.width * mfWidthRatio, _tCommingSoon.height * mfHeightRatio), _tCommingSoon);
                        }

                        if (bLevelChosen)
                        {
                            break;
                        }
                    }
            GUI.EndGroup();

            if (mbChangeCursor)
            {
                // The custom cursor converts the mouse y from bottom-left to GUI top-left
                // coordinates.
                Rect rectCursor = new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, mMainMenuManager._fCursorWidth * mfWidthRatio, mMainMenuManager._fCursorHeight * mfHeightRatio);
                GUI.Label(rectCursor, mMainMenuManager._tCursor);
            }

        }
    }
}
