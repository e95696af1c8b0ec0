using UnityEngine;

/// <summary>
/// Drives the car along +x over the track that the player builds, moves the camera after it, and
/// collects the wheels, checkpoints and the flag that it reaches.
/// </summary>
public class Car : MonoBehaviour
{
	public float _fSpeed;
	public float _fCameraLimit;
	public bool _bCount;
	private float mfWidthRatio;
	private float mfHeightRatio;
	private int miLayerMask = ~(1 << 8);
	private RaycastHit mHit;
	private Transform mCheckPoint;
	private GameManager mGameManager;

	void Start()
	{
		mGameManager = (GameManager)GameObject.Find("GameManager").GetComponent("GameManager");
		mfWidthRatio = Screen.width / 782f;
		mfHeightRatio = Screen.height / 587f;
	}

	void Update()
	{
		if(mGameManager._bPause || mGameManager._bGameOver || mGameManager._bLevelCompleted || _bCount)
		{
			return;
		}

		// In the tutorial the car waits before the next scripted cell.
		if(mGameManager._bInstructionLevel && transform.position.x >= mGameManager._fDistanceLimit)
		{
			return;
		}

		// The car rests half its height above whatever lies under its centre within a cell; with
		// nothing there it keeps its height, and GameManager ends the game.
		Vector3 position = transform.position;
		position.x += _fSpeed * Time.deltaTime;
		if(Physics.Raycast(position, -Vector3.up, out mHit, mfHeightRatio, miLayerMask))
		{
			position.y = mHit.point.y + transform.localScale.y / 2f;
			if(mHit.collider.transform.name == "ChekpostTrack" && mHit.collider.transform != mCheckPoint)
			{
				mCheckPoint = mHit.collider.transform;
				PlaySound(mGameManager._aChekPoint);
			}
		}
		transform.position = position;

		Transform camera = Camera.main.transform;
		if(position.x > camera.position.x && position.x <= _fCameraLimit)
		{
			camera.position = new Vector3(position.x, camera.position.y, camera.position.z);
		}

		foreach(GameObject clone in GameObject.FindGameObjectsWithTag("Clone"))
		{
			if(Vector3.Distance(clone.transform.position, position) < mfWidthRatio / 2f)
			{
				if(clone.name == "Wheel(Clone)")
				{
					Destroy(clone);
					mGameManager._iNumOfWheelCollected++;
					PlaySound(mGameManager._aWheel);
				}
				else if(clone.name == "Flag(Clone)")
				{
					_bCount = true;
					mGameManager._bLevelCompleted = true;
					mGameManager._bGUIAnimation = true;
					mGameManager._bTrophy = true;
					if(mGameManager._iLevel == 50)
					{
						mGameManager._bGameCompleted = true;
					}
					PlaySound(mGameManager._aGameComplete);
				}
			}
		}
	}

	private void PlaySound(AudioClip clip)
	{
		mGameManager.audio.loop = false;
		mGameManager.audio.clip = clip;
		mGameManager.audio.Play();
	}
}
