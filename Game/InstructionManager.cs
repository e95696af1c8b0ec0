using UnityEngine;

/// <summary>
/// Tutorial overlay over level 0. It marks GameManager's next scripted cell, warns every 2 seconds
/// that the player waits, taps the cell itself at the third warning, and has a button back to the
/// main menu. It also draws the eraser tip beside the pointer while erase mode is on.
/// </summary>
public class InstructionManager : MonoBehaviour
{
	public bool _bGUIVisible;
	public Texture2D _tEraser;
	public int _iWarningCount;
	public GUIStyle _sMenu;
	// Columns and rows (counted from the bottom) of GameManager's scripted cells, in tap order.
	private int[] miColumns = { 3, 4, 5, 5, 6, 6, 7, 9, 9, 9, 10, 11, 12 };
	private int[] miRows = { 6, 7, 8, 8, 7, 7, 6, 6, 6, 6, 6, 6, 6 };
	private int miStep;
	private float mfStepTime;
	private float mfWidthRatio;
	private float mfHeightRatio;
	private float mfCellWidth;
	private float mfCellHeight;
	private Rect mRectMenu;
	private GameManager mGameManager;
	private MainMenuManager mMainMenuManager;

	void Start()
	{
		mGameManager = (GameManager)GameObject.Find("GameManager").GetComponent("GameManager");
		mMainMenuManager = (MainMenuManager)gameObject.GetComponent("MainMenuManager");
		mfWidthRatio = Screen.width / 782f;
		mfHeightRatio = Screen.height / 587f;
		mfCellWidth = Screen.width / 14f;
		mfCellHeight = Screen.height / 10.6f;
		// The place of the HUD's pause button.
		mRectMenu = new Rect(30 * mfWidthRatio, 0f, 70 * mfWidthRatio, 60 * mfHeightRatio);
	}

	/// <summary>
	/// Starts the step timer again from the current step.
	/// </summary>
	public void AutoInitialize()
	{
		miStep = mGameManager._iEnableRectArea;
		mfStepTime = Time.time;
		_iWarningCount = 0;
	}

	void Update()
	{
		if(_bGUIVisible && mGameManager._iEnableRectArea < 13)
		{
			if(miStep != mGameManager._iEnableRectArea)
			{
				AutoInitialize();
			}
			else if(Time.time - mfStepTime >= 2f)
			{
				mfStepTime = Time.time;
				_iWarningCount++;
				if(_iWarningCount >= 3)
				{
					mGameManager.AutoInstruction(new Vector3((miColumns[miStep] + 0.5f) * mfCellWidth, Screen.height - (miRows[miStep] - 0.5f) * mfCellHeight, 0f));
				}
			}
		}
	}

	void OnGUI()
	{
		if(_bGUIVisible)
		{
			if(mGameManager._iEnableRectArea < 13)
			{
				int i = mGameManager._iEnableRectArea;
				GUI.Label(new Rect(miColumns[i] * mfCellWidth, (miRows[i] - 1) * mfCellHeight, mfCellWidth, mfCellHeight), "Tap here");
				if(_iWarningCount > 0)
				{
					GUI.Label(new Rect(250 * mfWidthRatio, 70 * mfHeightRatio, 300 * mfWidthRatio, 40 * mfHeightRatio), "Tap the highlighted block");
				}
			}

			if(mGameManager._bLevelCompleted)
			{
				GUI.Label(new Rect(250 * mfWidthRatio, 70 * mfHeightRatio, 300 * mfWidthRatio, 40 * mfHeightRatio), "Tutorial completed");
			}

			if(GUI.Button(mRectMenu, string.Empty, _sMenu))
			{
				audio.Play();
				mGameManager.ShowBottomBannerAds();
				mMainMenuManager._bGUIVisible = true;
				mMainMenuManager.Reset();
				mGameManager.DestroyAllClones();
				_bGUIVisible = false;
			}
		}

		if(mGameManager._bEraseButton && _tEraser != null)
		{
			GUI.DrawTexture(new Rect(Input.mousePosition.x + 10 * mfWidthRatio, Screen.height - Input.mousePosition.y, 30 * mfWidthRatio, 30 * mfHeightRatio), _tEraser);
		}
	}
}
