using UnityEngine;
using System.Collections;

/// <summary>
/// Builds a level by scanning the bundled layout text and instantiating one prefab per layout
/// element, with every position and scale mapped from a 782x587 base grid onto the current screen.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public GameObject _car;
    public GameObject _checkOn;
    public GameObject _flag;
    public GameObject _nailBed;
    public GameObject _square;
    public GameObject _wheel;
    public GameObject _plane;
    public GameManager _gameManager;

    private GameObject mCarObject;
    /// <summary>
    /// Tag, attribute and value lists persist between calls, so anything left over from one parse
    /// carries into the next LevelManager parse.
    /// </summary>
    ArrayList tagList = new ArrayList();						//stores tags to generate node tree
    ArrayList attributesList = new ArrayList();					//stores attributes to generate nodes
    ArrayList valueList = new ArrayList();						//stores values of the respective attributes
    private int miShapeType, miCollisionType, miShape, miX, miY, miLevel;
    /// <summary>
    /// Any level number listed here hides the banner when that level loads; all other levels show
    /// the bottom banner.
    /// </summary>
    [Range(1,50)] public int[] arrAdsHideLevels;
    private float mfWidthRatio;										//stores ratio of width
    private float mfHeightRatio;									//stores ratio of height
    private float mfDx;												//half a cell offset in x direction
    private float mfDy;												//half a cell offset in y direction
    string _data;													//contains actual data content
    public TextAsset xmlDefinition;									//contains the XML data in asset form
    private GameObject mTempObject;									//temporary game object that stores the game object to duplicate
    private string readText;										//stores the text from the "LevelDataBase" xml file


    // Use this for initialization
    void Start()
    {
        // On a 1564x1174 screen both ratios are 2, so grid cell (3,4) lands at x = 3*2+1 = 7 and y
        // = 4*2+1 = 9 once the half-cell offset is added.
        mfWidthRatio = (float)Screen.width / 782;					//get the screen resolution and divide by the base resolution (782x587) to get its ratio
        mfHeightRatio = (float)Screen.height / 587;					//convert the screen resolution's unit from pixel to ratio
        mfDx = mfWidthRatio / 2;									//half a cell in x direction
        mfDy = mfHeightRatio / 2;									//half a cell in y direction
        readText = xmlDefinition.text;								//store the xml file into this string as text
        // The value -1 means no level header has been read yet, so no element can match a
        // requested level until a levelNum attribute sets this.
        miLevel = -1;                                               // Initialise miLevel
    }


    /// <summary>
    /// This is the function to load the levels from the XML database
    /// </summary>
    /// <param name="level"></param>
    public void LoadLevel(int level)
    {
        // Only the first matching entry counts, and the loop stops there, so duplicate entries in
        // the list have no extra effect.
        bool bHideAd = false;

        foreach (int iHideLevel in arrAdsHideLevels)
        {
            if (level == iHideLevel)
            {
                bHideAd = true;
                _gameManager.HideBannerAds();
                break;
            }
        }

        if (!bHideAd)
        {
            _gameManager.ShowBottomBannerAds();
        }

        // The ad state is set before parsing, so it changes even if the level data holds no
        // elements for this number.
        ParsingAttributes(level);									//Performs parsing by chosen level
    }


    /// <summary>
    /// This function produces the level based on the load level function
    /// </summary>
    /// <param name="shapeType"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private void GenerateShape(int shapeType, int x, int y)			//produces shapes based on dimensions and shape taken in
    {
        // Every shape except the ground has its row flipped with 8 - y, so layout row 0 ends up at
        // the top of the screen; for example, row 2 becomes row 6.
        switch (shapeType)
        {
            case 0:													//produce car object when shape type set to 0, with initial position based on x and y coordinates
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_car, new Vector3(
                   x * mfWidthRatio + mfDx, y * mfHeightRatio + mfDy, _car.transform.position.z), Quaternion.identity);
                // The car is sized from fixed factors rather than from the prefab scale, and it
                // gets a narrower width when the 4:3 flag is off.
                if (_gameManager._bIsNot4Ratio3)
                {
                    mTempObject.transform.localScale = new Vector3(0.45f * mfWidthRatio, 0.38f * mfHeightRatio, 0.02f);
                }
                else
                {
                    mTempObject.transform.localScale = new Vector3(0.62f * mfWidthRatio, 0.38f * mfHeightRatio, 0.02f);
                }
                // Each flipped sprite is turned 180 degrees so that it faces the right way after
                // the row inversion.
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.AddComponent<Car>();                    //add script "Car" to game object to control movement

                _gameManager._car = mTempObject.transform;
                mCarObject = mTempObject;

                // Speed grows with the level number; at level 70 on a ratio of 1 it reaches 1 +
                // 70/70 = 2. miLevel holds the level parsed from the header at this point.
                mTempObject.GetComponent<Car>()._fSpeed = 1 * mfWidthRatio + (mfWidthRatio * miLevel / 70);

                // The "Clone" tag marks every generated object so that it can be cleared when the
                // level is left.
                mTempObject.tag = "Clone";
                break;
            case 1:
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_square, new Vector3(
                    x * mfWidthRatio + mfDx, y * mfHeightRatio + mfDy, _square.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _square.transform.localScale.x, mfHeightRatio * _square.transform.localScale.y, _square.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.tag = "Clone";
                mTempObject.transform.name = "Square";
                break;
            case 2:
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_nailBed, new Vector3(
                    x * mfWidthRatio + mfDx, y * mfHeightRatio + mfDy, _nailBed.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _nailBed.transform.localScale.x, mfHeightRatio * _nailBed.transform.localScale.y, _nailBed.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.tag = "Clone";
                break;
            case 3:
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_checkOn, new Vector3(
                    x * mfWidthRatio + mfDx, y * mfHeightRatio + mfHeightRatio, _checkOn.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _checkOn.transform.localScale.x, mfHeightRatio * _checkOn.transform.localScale.y, _checkOn.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.tag = "Clone";
                // Checkpoint and wheel counters only ever go up here, so they must be reset
                // elsewhere before another level is built.
                _gameManager._iNumOfCheckPoint++;
                break;
            case 4:
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_wheel, new Vector3(
                    x * mfWidthRatio + mfDx, y * mfHeightRatio + mfDy, _wheel.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _wheel.transform.localScale.x, mfHeightRatio * _wheel.transform.localScale.y, _wheel.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.right * 90);
                mTempObject.tag = "Clone";
                _gameManager._iNumOfWheelsInLevel++;
                break;
            case 5:
                y = 8 - y;                                          //change the y axis to be consistent with other shapes
                mTempObject = (GameObject)Instantiate(_flag, new Vector3(
                    x * mfWidthRatio + mfDx, y * mfHeightRatio + mfDy, _flag.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _flag.transform.localScale.x, mfHeightRatio * _flag.transform.localScale.y, _flag.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.tag = "Clone";
                // The finish column sets the block budget; a flag at column 10 gives 4 blocks.
                _gameManager._iNumOfBlockToBeUsed = x - 6;


                // A square is always placed in the cell directly below the flag, so the flag has
                // something to stand on.
                mTempObject = (GameObject)Instantiate(_square, new Vector3(
                    x * mfWidthRatio + mfDx, (y - 1) * mfHeightRatio + mfDy, _square.transform.position.z), Quaternion.identity);
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _square.transform.localScale.x, mfHeightRatio * _square.transform.localScale.y, _square.transform.localScale.z);
                mTempObject.transform.Rotate(Vector3.forward * 180);
                mTempObject.tag = "Clone";
                mTempObject.transform.name = "Square";


                break;
            case 6:
                // The ground plane is not row-flipped or half-cell centred, and it is lowered by
                // 0.3 of a cell.
                mTempObject = (GameObject)Instantiate(_plane, new Vector3(
                    x * mfWidthRatio, (y - 0.3f) * mfHeightRatio, _plane.transform.position.z), Quaternion.identity);
                // The ground is scaled on x and z, not on x and y, because the plane is rotated
                // onto its side afterwards.
                mTempObject.transform.localScale = new Vector3(mfWidthRatio * _plane.transform.localScale.x, _plane.transform.localScale.y, mfHeightRatio * _plane.transform.localScale.z);
                mTempObject.transform.Rotate(-Vector3.right * 90);
                mTempObject.transform.Rotate(Vector3.up * 180);
                mTempObject.tag = "Clone";

                // This relies on the car element appearing before the ground element in the data,
                // because mCarObject is read here.
                if (!_gameManager._bInstructionLevel)
                {
                    mCarObject.GetComponent<Car>()._fCameraLimit = mTempObject.transform.position.x;
                }
                
                // Each ground piece extends the level by 14 columns.
                _gameManager._iNumOfColoumnsInLevel = _gameManager._iNumOfColoumnsInLevel + 14;
                break;
        }
    }

    /// <summary>
    /// This function parse the xml data into the chosen level's mode
    /// </summary>
    /// <param name="iLevel"></param>
    public void ParsingAttributes(int iLevel)					//performs parsing for chosen level
    {
        string sTagName = null;									//store the tag name
        string sAttributeName = null;							//stores the attribute name
        string sValue = null;									//store the value of the attribute


        // Trim returns a new string that is discarded here, so leading and trailing whitespace
        // stays in readText.
        readText.Trim();
        // Runs of spaces are collapsed, and spaces around '<' and '=' are removed, so that
        // splitting on single spaces, '=', '>' and newlines yields clean tokens.
        while (readText.Contains("  "))							//while "space" is still left in the text
        {
            readText = readText.Replace("  ", " ");				//replace "2 spaces" with "1 space"
        }
        readText = readText.Replace("< ", "<");
        // Inserting a space before "/" splits a self-closing element's last value from its closing
        // marker, so the marker becomes its own token that ends the element.
        readText = readText.Replace("\"/", "\" /");
        readText = readText.Replace("< ", "<");
        readText = readText.Replace(" = ", "=");
        readText = readText.Replace("= ", "=");
        readText = readText.Replace(" =", "=");
        readText = readText.Replace("\t", string.Empty);


        // For example, <shape x="3" y="4"/> splits into "<shape", "x", "\"3\"", "y", "\"4\"" and
        // "/".
        string[] stringArray = readText.Split(new char[] { ' ', '=', '>', '\n' });	//parse the text into smaller components based on the "\n", ">", "=", and " " positions


        foreach (string s in stringArray)						//for-loop for string values from stringArray
        {
            if (s != string.Empty && s != null)					//if string "s" is not empty
            {
                // An opening tag starts a fresh value list, so the element's values are indexed
                // from 0.
                if (s.IndexOf("<") != -1 && s.IndexOf("/") == -1)		//if string "s" has "<" sign but does not have "/"
                {
                    sTagName = s.Replace("<", string.Empty);			//replace "<" sign with empty space
                    tagList.Add(sTagName);								//saves that value into the tag list
                    valueList.Clear();
                }
                if (s.IndexOf("<") != -1 && s.IndexOf("/") != -1)		//if string "s" have "<" and "/" sign
                {
                    sTagName = s.Replace("</", string.Empty);			//replace "</" sign with empty space
                    // A closing tag pops the innermost open tag, so a closing tag with no matching
                    // open one throws here.
                    tagList.RemoveAt(tagList.Count - 1);
                }
                else if (s.IndexOf("<") == -1 && s.IndexOf("\"") == -1 && s.IndexOf("/") == -1)
                {														//else if string "s" does not have "<" "\"" or "/" 
                    sAttributeName = s;									//let "s" string value be attribute name
                    attributesList.Add(sAttributeName);					//saves that value into the attribute list
                }
                else if (s.IndexOf("/") != -1)							//if string "s" have "/" sign
                {
                    tagList.Remove(tagList.Count - 1);
                    sValue = s.Replace("/", string.Empty);				//store the value of "s" string into "sValue"
                    sValue = sValue.Replace("\"", string.Empty);		//replace "\"" sign with empty space
                    valueList.Add(sValue);								//saves that value into the value list
                    // Elements are only built while inside the requested level's block; every
                    // other level is still scanned but skipped.
                    if (iLevel == miLevel)								//if chosen level equal to the desired level
                    {
                        int.TryParse(valueList[0].ToString(), out miX);
                        int.TryParse(valueList[1].ToString(), out miY);
                        int.TryParse(valueList[2].ToString(), out miShapeType);
                        int.TryParse(valueList[3].ToString(), out miCollisionType);

                        // A shape type and collision type pair selects which prefab case to build.
                        // For any unlisted pair, miShape keeps its previous value, so the previous
                        // prefab kind is built again.
                        if (miShapeType == 2 && miCollisionType == 3)						//if shape type is equal to 2 and collision type is equal to 3
                        {
                            miShape = 1;													//shape is equal to 1
                        }
                        else if (miShapeType == 2 && miCollisionType == 4)					//if shape type is equal to 2 and collision type is equal to 4
                        {
                            miShape = 3;													//shape is equal to 3
                        }
                        else if (miShapeType == 2 && miCollisionType == 6)					//if shape type is equal to 2 and collision type is equal to 6
                        {
                            miShape = 2;													//shape is equal to 2
                        }
                        else if (miShapeType == 4 && miCollisionType == 7)					//if shape type is equal to 4 and collision type is equal to 7
                        {
                            miShape = 4;													//shape is equal to 4
                        }
                        else if (miShapeType == 2 && miCollisionType == 5)					//if shape type is equal to 2 and collision type is equal to 5
                        {
                            miShape = 5;													//shape is equal to 5
                        }
                        else if (miShapeType == 2 && miCollisionType == 7)					//if shape type is equal to 2 and collision type is equal to 7
                        {
                            miShape = 0;													//shape is equal to 0
                        }
                        else if (miShapeType == 2 && miCollisionType == 8)					//if shape type is equal to 2 and collision type is equal to 8
                        {
                            miShape = 6;													//shape is equal to 6
                        }

                        // x and y are passed in swapped order, so the data's y becomes the column
                        // and its x becomes the row.
                        GenerateShape(miShape, miY, miX);              //generate a shape based on the determined type
                    }
                    valueList.Clear();										//clear the values in list
                    attributesList.Clear();									//clear the attributes in list
                    // This pop closes the self-closing element's tag.
                    tagList.RemoveAt(tagList.Count - 1);					//removes the last value in list
                }
                else if (s.IndexOf("\"") != -1)								//if "\"" is found in place of value in attribute
                {
                    sValue = s.Replace("\"", string.Empty);					//store the value of "s" string into "sValue"
                    valueList.Add(sValue);									//saves that value into the value list
                    // The level number is read from the first value of the current element; this
                    // works because the value list was cleared at the element's opening tag.
                    if (sAttributeName == "levelNum")						//if attribute name is equal to "levelNum"
                    {
                        int.TryParse(valueList[0].ToString(), out miLevel);	//saves the first value in "valueList" into variable "miLevel"
                    }
                }
            }
        }
        // Resetting here stops a later parse from matching elements before it reads a level
        // header.
        miLevel = -1;                                                   //reset miLevel to -1
    }
}
