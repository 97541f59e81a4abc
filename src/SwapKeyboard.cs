/*
 * Builds a letter grid in which a target word is laid along a random path of touching tiles, then
 * lets the player drag across the tiles to spell it and reacts to the result. SetKeyboard starts
 * the layout, and FindAdjecent and NextPosition call each other to place one letter per step,
 * restarting when the path is boxed in and finally filling every other tile with a random letter.
 * While the mouse is held, Update adds each newly touched neighbouring tile to the swipe, glows it
 * and draws a line to it, or undoes the last tile when the player slides back. On release the
 * spelled text is checked against GamePlay.blastObject's name: a full match schedules CleanText,
 * which plays the blast effects, scores and clears the swipe, and anything else goes through
 * WrongWord. Flags in GlobalConstant gate input and the dog's reactions across these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region class for game object
/// <summary>
/// Record of one tile holding a letter of the target word: its key, its lowercase letter and its
/// tile object, stored in gameObjectInfo under that key.
/// </summary>
public class GameObjectInfo
{
    /// <summary>
    /// Key made by joining the row and column as text, e.g. row 1, column 2 gives "12"; gridKeys
    /// and gameObjectInfo use the same form.
    /// </summary>
    public string pos;
    public string character;
    public GameObject gameObject;
}
#endregion

public class SwapKeyboard : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Vector3 points;
    public exSpriteFont typeWord;
    Vector2 mousePos;
    /// <summary>
    /// Parent whose children are the grid tiles; each child needs WordPostion and SpriteRenderer
    /// components, and a LineRenderer for swiping.
    /// </summary>
    public GameObject keyboardButton;
    public ObjectMatrix obj;
    #region start position
    public GameObject[] startingPos;
    #endregion
    private string word = "Table";
    private int letterIndex;
    /// <summary>
    /// Tiles already holding a letter of the current word, keyed by row+column text; NextPosition
    /// uses it to avoid reusing a tile and to pick which tiles get random filler.
    /// </summary>
    Dictionary<string, GameObjectInfo> gameObjectInfo;
    GameObjectInfo objGameObjectInfo;

    /// <summary>
    /// Keys of every tile in the grid, filled once in Start; membership here is the only in-grid
    /// test for neighbours.
    /// </summary>
    List<string> gridKeys = new List<string>();
    /// <summary>
    /// indexI and indexJ are parallel lists: entry n of both gives one in-grid neighbour of the
    /// tile FindAdjecent just filled.
    /// </summary>
    List<int> indexI = new List<int>();
    List<int> indexJ = new List<int>();
    string alphaChar = "abcdefghijklmnopqrstuvwxyz";
    int crnt = -1;

    #region type and initiallize letter array
    /// <summary>
    /// Collider names of the tiles in the current swipe, in touch order; used to stop a tile
    /// joining twice and to detect sliding back.
    /// </summary>
    List<string> Letter;
    /// <summary>
    /// Tile objects of the current swipe, in the same order as Letter; each one's LineRenderer
    /// draws the segment to the next tile.
    /// </summary>
    List<GameObject> letterObject = new List<GameObject>();
    Sprite[] nrmlAlphabet;
    string[] nrmlAphbetNames;
    Sprite[] glowAlphabet;
    string[] glowAphbetNames;
    #endregion

    #region declear bubble and all element
    public GameObject Bubble;
    public GameObject bubbleParticle;
    GameObject bubble;
    #endregion

    #region all animator references
    public Animator dogAnim;
    public Animator dogTail;
    public GameObject DogEyeBlink;
    bool EyeBlink;
    #endregion

    #region all object blast variable refrences
    public GameObject ObjectBlastEffect;
    public Transform blastEffectEndPoint;
    public ParticleEmitter blastEndPointEffect;
    public GameObject sparkleObjectBlast;
    public GameObject BlastAnimObject;
    public Material[] matBlastAnimObject;
    public Texture2D[] texBlastAnimObjectBg;
    #endregion

    /// <summary>
    /// Parallel lists holding the neighbours from indexI/indexJ that the word has not used yet;
    /// NextPosition picks the next tile from these.
    /// </summary>
    List<int> unAssignValueI = new List<int>();
    List<int> unAssignValueJ = new List<int>();
    #region for dog ideal
    /// <summary>
    /// Rises by .375 per added letter and falls by .5 per undone letter, e.g. three letters give
    /// 1.125 and one slide back then gives 0.625; reset to 0 on release.
    /// </summary>
    float pitch;
    Vector3 dogOrignalPos;
    /// <summary>
    /// Counts Update frames spent on the dog's sitting frame; every fifth one turns the blink on.
    /// </summary>
    int idleFrameCount;
    #endregion
    /// <summary>
    /// Z depth given to line end points so the swipe lines sit at one fixed depth.
    /// </summary>
    float lineRendererPosZ = 6.7f;
    public float scrollSpeed = 1f;

    void Start()
    {
        // set end point to blast letter object
        BlastEffect.endPoint = new Vector3(blastEffectEndPoint.position.x - 1.63f, blastEffectEndPoint.position.y - 0.05f);
        //load alphabet from resource folder
        nrmlAlphabet = Resources.LoadAll<Sprite>("_NormalAlphabet");
        glowAlphabet = Resources.LoadAll<Sprite>("_GlowAlphabet");
        // Both name arrays take the normal set's length, so the glow set must hold at least as
        // many sprites; the names let sprites be found from letter text with Array.IndexOf.
        nrmlAphbetNames = new string[nrmlAlphabet.Length];
        glowAphbetNames = new string[nrmlAlphabet.Length];
        typeWord.text = string.Empty;
        for (int i = 0; i < nrmlAphbetNames.Length; i++)
        {
            nrmlAphbetNames[i] = nrmlAlphabet[i].name;
            glowAphbetNames[i] = glowAlphabet[i].name;
        }
        gameObjectInfo = new Dictionary<string, GameObjectInfo>();
        objGameObjectInfo = new GameObjectInfo();
        Letter = new List<string>();
        letterObject = new List<GameObject>();
        for (int i = 0; i < keyboardButton.transform.childCount; i++)
        {
            // Each tile's key is its row and column joined as text, e.g. row 0, column 3 gives
            // "03".
            gridKeys.Add(keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.row.ToString() + string.Empty + keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.column.ToString());
        }
        //dog idel animation
        SoundController.PlayDogSFX("ideal");
        // The dog's starting local position, which DogWaterRemoveAnim tweens it back to.
        dogOrignalPos = dogAnim.transform.localPosition;
    }

    #region generate keyboard
    /// <summary>
    /// Resets the letter counter and clears the used-tile map before FindAdjecent runs, so each
    /// call, including the restarts NextPosition makes with the same word, starts from scratch.
    /// Tiles written by an abandoned attempt are overwritten later, either by the new path or by
    /// the random filler.
    /// </summary>
    public void SetKeyboard(string objectWord)
    {
        word = objectWord;
        letterIndex = 0;
        int startRanNo = Random.Range(0, startingPos.Length);
        gameObjectInfo.Clear();
        FindAdjecent(startingPos[startRanNo].GetComponent<WordPostion>().pos.row, startingPos[startRanNo].GetComponent<WordPostion>().pos.column);
    }

    /// <summary>
    /// Puts letter letterIndex of the word on tile (x, y), then gathers that tile's in-grid neighbours
    /// as candidates for the next letter. Each step recurses through NextPosition, so the recursion
    /// depth grows with the word length and with every restart.
    /// </summary>
    void FindAdjecent(int x, int y)
    {
        // Lowercased to match the sprite names; every character of the word needs a sprite, since
        // IndexOf returns -1 for a missing name and indexing the array with -1 throws.
        string selectChar = word.Substring(letterIndex, 1).ToLower();
        for (int i = 0; i < keyboardButton.transform.childCount; i++)
        {
            if (keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.row == x && keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.column == y)
            {
                // A tile already used by this word is not overwritten. letterIndex still advances
                // below, but NextPosition only offers unused tiles, so this guard does not skip
                // letters along a normal path.
                if (!gameObjectInfo.ContainsKey(x + string.Empty + y))
                {
                    keyboardButton.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = nrmlAlphabet[System.Array.IndexOf(nrmlAphbetNames, selectChar)];
                    objGameObjectInfo = new GameObjectInfo();
                    objGameObjectInfo.pos = x + string.Empty + y;
                    objGameObjectInfo.character = selectChar;
                    objGameObjectInfo.gameObject = keyboardButton.transform.GetChild(i).gameObject;
                    gameObjectInfo.Add(x + string.Empty + y, objGameObjectInfo);
                    objGameObjectInfo = null;
                    break;
                }
            }
        }
        // Advances even when the guard above skipped the tile.
        letterIndex++;

        // The eight neighbours are tested in the order row-1 (columns y-1, y, y+1), same row (y-1,
        // y+1), then row+1 (y-1, y, y+1); for tile (2,3) the candidate keys are "12", "13", "14",
        // "22", "24", "32", "33", "34", each kept only if present in gridKeys.
        int i1 = x - 1;
        int i2 = x - 1;
        int i3 = x - 1;

        int j1 = y - 1;
        int j2 = y - 1;
        int j3 = y - 1;

        int j4 = y + 1;
        int j5 = y + 1;
        int j6 = y + 1;

        int m1 = y;
        int m2 = y;

        int k1 = x;
        int k2 = x;
        int k3 = x;

        int l1 = x + 1;
        int l2 = x + 1;
        int l3 = x + 1;

        // Cleared so that only the neighbours of the current tile are offered to NextPosition.
        indexI.Clear();
        indexJ.Clear();

        if (gridKeys.Contains(i3 + string.Empty + j3))
        {
            indexI.Add(i3);
            indexJ.Add(j3);
        }
        if (gridKeys.Contains(i2 + string.Empty + m1))
        {
            indexI.Add(i2);
            indexJ.Add(m1);
        }
        if (gridKeys.Contains(i1 + string.Empty + j6))
        {
            indexI.Add(i1);
            indexJ.Add(j6);
        }
        if (gridKeys.Contains(k1 + string.Empty + j1))
        {
            indexI.Add(k1);
            indexJ.Add(j1);
        }

        if (gridKeys.Contains(k3 + string.Empty + j4))
        {
            indexI.Add(k3);
            indexJ.Add(j4);
        }

        if (gridKeys.Contains(l1 + string.Empty + j2))
        {
            indexI.Add(l1);
            indexJ.Add(j2);
        }
        if (gridKeys.Contains(l2 + string.Empty + m2))
        {
            indexI.Add(l2);
            indexJ.Add(m2);
        }
        if (gridKeys.Contains(l3 + string.Empty + j5))
        {
            indexI.Add(l3);
            indexJ.Add(j5);
        }

        // Called after the last letter as well; NextPosition then fills the remaining tiles.
        NextPosition();
    }

    /// <summary>
    /// Picks where the next letter goes, or finishes the layout once letterIndex reaches the word
    /// length.
    /// </summary>
    void NextPosition()
    {
        if (letterIndex < word.Length)
        {
            unAssignValueI.Clear();
            unAssignValueJ.Clear();
            for (int i = 0; i < indexI.Count; i++)
            {
                // Neighbours already holding a letter of this word are dropped.
                if (!gameObjectInfo.ContainsKey((indexI[i]) + string.Empty + (indexJ[i])))
                {
                    unAssignValueI.Add(indexI[i]);
                    unAssignValueJ.Add(indexJ[i]);
                }
            }
            if (unAssignValueI.Count > 0)
            {
                // The integer form of Random.Range excludes its upper bound, so any index from 0
                // to Count-1 can be chosen.
                int neighbourIndex = Random.Range(0, unAssignValueI.Count);
                FindAdjecent(unAssignValueI[neighbourIndex], unAssignValueJ[neighbourIndex]);
            }
            else
            {
                // Dead end with no free neighbour left, so the whole layout starts again from a
                // new random start tile.
                SetKeyboard(word);
            }
        }
        else
        {
            // Every tile off the word's path gets a random lowercase letter from alphaChar, so the
            // word is hidden among filler; filler can repeat letters of the word.
            for (int i = 0; i < keyboardButton.transform.childCount; i++)
            {
                if (!gameObjectInfo.ContainsKey(keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.row + string.Empty + keyboardButton.transform.GetChild(i).GetComponent<WordPostion>().pos.column))
                {
                    keyboardButton.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = nrmlAlphabet[System.Array.IndexOf(nrmlAphbetNames, alphaChar.Substring(Random.Range(0, alphaChar.Length), 1))];
                }
            }
            // Forces a full collection and waits for finalizers once the layout is complete.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
    }
    #endregion

    #region is correct adjecent
    /// <summary>
    /// Returns true only when hitObject is one of the eight tiles around prevObject, compared as
    /// row+column key text; with prev (2,3), hit (3,4) matches the row+1, column+1 case, while hit
    /// (2,5) matches none and gives false.
    /// </summary>
    bool IsCorrectAdjecent(GameObject hitObject, GameObject prevObject)
    {
        int i1 = prevObject.GetComponent<WordPostion>().pos.row;
        int j1 = prevObject.GetComponent<WordPostion>().pos.column - 1;

        int i2 = prevObject.GetComponent<WordPostion>().pos.row - 1;
        int j2 = prevObject.GetComponent<WordPostion>().pos.column - 1;

        int i3 = prevObject.GetComponent<WordPostion>().pos.row - 1;
        int j3 = prevObject.GetComponent<WordPostion>().pos.column;

        int i4 = prevObject.GetComponent<WordPostion>().pos.row - 1;
        int j4 = prevObject.GetComponent<WordPostion>().pos.column + 1;

        int i5 = prevObject.GetComponent<WordPostion>().pos.row;
        int j5 = prevObject.GetComponent<WordPostion>().pos.column + 1;

        int i6 = prevObject.GetComponent<WordPostion>().pos.row + 1;
        int j6 = prevObject.GetComponent<WordPostion>().pos.column + 1;

        int i7 = prevObject.GetComponent<WordPostion>().pos.row + 1;
        int j7 = prevObject.GetComponent<WordPostion>().pos.column;

        int i8 = prevObject.GetComponent<WordPostion>().pos.row + 1;
        int j8 = prevObject.GetComponent<WordPostion>().pos.column - 1;

        if (gridKeys.Contains(i2 + string.Empty + j2) && (i2 + string.Empty + j2) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i3 + string.Empty + j3) && (i3 + string.Empty + j3) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i1 + string.Empty + j1) && (i1 + string.Empty + j1) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i4 + string.Empty + j4) && (i4 + string.Empty + j4) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i5 + string.Empty + j5) && (i5 + string.Empty + j5) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i6 + string.Empty + j6) && (i6 + string.Empty + j6) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i8 + string.Empty + j8) && (i8 + string.Empty + j8) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }
        else if (gridKeys.Contains(i7 + string.Empty + j7) && (i7 + string.Empty + j7) == hitObject.GetComponent<WordPostion>().pos.row + string.Empty + hitObject.GetComponent<WordPostion>().pos.column)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region eye blink animation
    /// <summary>
    /// Turns the blink overlay on only while the dog shows its sitting frame and no word result is
    /// in progress.
    /// </summary>
    void EyeBlinkAnimation()
    {
        EyeBlink = true;
        if (dogAnim.gameObject.GetComponent<SpriteRenderer>().sprite.name == "Dog sitting0006")
        {
            if (!GlobalConstant.isWrongWord && !GlobalConstant.isCorrectWord)
            {
                DogEyeBlink.SetActive(true);
            }
        }
    }
    #endregion

    #region update game

    /// <summary>
    /// Handles swipe input and the dog's idle effects each frame; nothing runs while paused, after
    /// game over, or while the engine's current layer is "FirstTimeNumber".
    /// </summary>
    void Update()
    {
        if (GlobalConstant.isPause || GlobalConstant.isGameOver || IxlaVel.Gaming.Engine.GameEngine.CurrentLayer == "FirstTimeNumber")
        {
            return;
        }

        // While the sitting frame shows, every fifth frame enables the blink, unless a correct or
        // wrong reaction is playing.
        if (dogAnim.gameObject.GetComponent<SpriteRenderer>().sprite.name == "Dog sitting0006")
        {
            idleFrameCount++;
            if (idleFrameCount == 5)
            {
                idleFrameCount = 0;
                if (!GlobalConstant.isWrongWord && !GlobalConstant.isCorrectWord)
                {
                    DogEyeBlink.SetActive(true);
                }
            }
        }

        // The blink overlay is hidden on the other sitting frame and during the yes/no reactions,
        // so it does not sit on top of them.
        if ((dogAnim.gameObject.GetComponent<SpriteRenderer>().sprite.name == "Dog sitting0009" || dogAnim.gameObject.GetComponent<SpriteRenderer>().sprite.name.Contains("say no") || dogAnim.gameObject.GetComponent<SpriteRenderer>().sprite.name.Contains("say yes")) && DogEyeBlink.activeSelf)
        {
           
            DogEyeBlink.SetActive(false);
        }
        if (GlobalConstant.isGameOver)
        {
            if (bubble)
            {
                Destroy(bubble);
            }
            return;
        }

        if (Input.GetMouseButton(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Only colliders on layer 8 are hit, within 1000 units.
            if (Physics.Raycast(ray, out hit, 1000, 1 << 8))
            {
                if (hit.collider != null)
                {
					// A tile joins when it is not a button and not already in this swipe; after
					// the first tile it must also border the last one, otherwise the return ends
					// this frame, the release check below included.
					if (!hit.collider.name.Contains("btn") && !Letter.Contains(hit.collider.name))
                    {
                        if (letterObject.Count > 0)
                        {
                            if (!IsCorrectAdjecent(hit.collider.gameObject, letterObject[letterObject.Count - 1]))
                            {
                                return;
                            }
                        }
                        pitch += .375f;
                        SoundController.PlaySwipingLetter(pitch);
                        Letter.Add(hit.collider.name);
                        letterObject.Add(hit.collider.gameObject);
                        // The letter comes from the normal sprite's name before the glow swap
                        // below, and that swap finds the glow sprite by the same name, so normal
                        // and glow sprites must share names.
                        typeWord.text += hit.collider.GetComponent<SpriteRenderer>().sprite.name.ToUpper();

                        //color change
                        hit.collider.GetComponent<SpriteRenderer>().sprite = glowAlphabet[System.Array.IndexOf(glowAphbetNames, hit.collider.GetComponent<SpriteRenderer>().sprite.name)]; 
                        // GC.GetTotalMemory(true) runs a full collection before returning, so this
                        // happens for each added tile.
                        System.GC.RemoveMemoryPressure(System.GC.GetTotalMemory(true));
                        if (letterObject.Count >= 2)
                        {
                            // The previous tile's line now ends at the new tile, chaining the
                            // segments tile to tile.
                            letterObject[letterObject.Count - 2].GetComponent<LineRenderer>().SetPosition(1, new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, lineRendererPosZ));
                        }
                    }
                    // Sliding back onto the second-to-last tile undoes the last one: its glowing
                    // sprite is matched by name to the normal set, and the previous tile's line is
                    // pulled back to its own position.
                    if (!hit.collider.name.Contains("btn") && Letter.Contains(hit.collider.name) && Letter.Count >= 2 && Letter[(Letter.Count - 2)] == hit.collider.name)
                    {
                        letterObject[letterObject.Count - 1].GetComponent<SpriteRenderer>().sprite = nrmlAlphabet[System.Array.IndexOf(nrmlAphbetNames, letterObject[letterObject.Count - 1].GetComponent<SpriteRenderer>().sprite.name)];
                        Letter.RemoveAt(Letter.Count - 1);
                        letterObject[letterObject.Count - 2].GetComponent<LineRenderer>().SetPosition(1, letterObject[letterObject.Count - 2].transform.position);
                        letterObject.RemoveAt(letterObject.Count - 1);
                        typeWord.text = typeWord.text.Remove(typeWord.text.Length - 1);
                        pitch -= .5f;
                        SoundController.PlaySwipingLetter(pitch);
                    }
                }
            }
        }
        // Runs once per release, and only when at least one letter was swiped.
        if (Input.GetMouseButtonUp(0) && !string.IsNullOrEmpty(typeWord.text))
        {
            pitch = 0f;
            SoundController.StopSwipingLetter();
            if (typeWord.text.Length > 0 && !GlobalConstant.isCorrectWord)
            {

                GlobalConstant.isWrongWord = true;

                // The typed text is built from uppercased sprite names, so it is compared with the
                // uppercased target; for target "Table", "TAB" is a prefix but too short, "TABLE"
                // is a full match, and "TO" is not a prefix and stays wrong.
                if (GamePlay.blastObject.name.ToUpper().StartsWith(typeWord.text))
                {
                    GlobalConstant.isWrongWord = false;

                    if (GamePlay.blastObject.name.Length == typeWord.text.Length)
                    {
                        GlobalConstant.isCorrectWord = true;

                        DogEyeBlink.SetActive(false);
                        dogAnim.SetBool("isWrongWord", false);
                        dogAnim.SetBool("isCorrectWord", true);
                        GlobalConstant.correctAnsWord = GamePlay.blastObject.name;
                        sparkleObjectBlast.transform.position = GamePlay.blastObject.transform.position;
                        SoundController.PlayOnCorrectAns();
                        // CleanText is scheduled through Invoke; isCorrectWord stays true until
                        // CleanText clears it, which keeps this release check from running
                        // meanwhile.
                        Invoke("CleanText", 0);
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                    }
                    else
                    {
                        DogEyeBlink.SetActive(false);
                        // The dog reacts with "no" only for tries of three or more letters.
                        // WrongWord sets isWrongWord back to false, so the block below does not
                        // run a second time for this prefix case.
                        if (typeWord.text.Length >= 3)
                        {
                            dogAnim.SetBool("isWrongWord", true);
                        }
                        
                        WrongWord();
                    }
                }
                if (GlobalConstant.isWrongWord)
                {
                    DogEyeBlink.SetActive(false);
                    if (typeWord.text.Length >= 3)
                    {
                        dogAnim.SetBool("isWrongWord", true);
                    }
                    WrongWord();
                }
            }
            if (bubble)
            {
                Destroy(bubble);
            }
        }
    }
    /// <summary>
    /// Scrolls each swipe line's texture along x by Time.time * scrollSpeed; at 2 seconds with
    /// speed 1 the offset is 2.
    /// </summary>
    public void FixedUpdate() {
        float offset = Time.time * scrollSpeed;
        if (letterObject.Count > 0) {
            for (int i = 0; i < letterObject.Count; i++) {
                letterObject[i].GetComponent<LineRenderer>().materials[0].SetTextureOffset("_MainTex", new Vector2(offset, 0));
            }
        }
    }
    #endregion
    #region DogAnimControlls
    /// <summary>
    /// Freezes the dog's body, blink and tail animators; DogAnimPlay re-enables the same three.
    /// </summary>
    public void DogAnimPause()
    {
        dogAnim.enabled = false;
        DogEyeBlink.GetComponent<Animator>().enabled = false;
        dogTail.enabled = false;
    }

    public void DogAnimPlay()
    {
        dogAnim.enabled = true;
        DogEyeBlink.GetComponent<Animator>().enabled = true;
        dogTail.enabled = true;
    }

    /// <summary>
    /// Tweens the dog back to its starting local position over 0.25 seconds, raises the GameOver
    /// parameter with noOfObject at 0, plays the water sound, then clears GameOver 0.1 seconds
    /// later and stops the dog sound.
    /// </summary>
    IEnumerator DogWaterRemoveAnim()
	{
		iTween.Stop (dogAnim.gameObject);
		yield return new  WaitForSeconds (0.01f);
		iTween.MoveTo (dogAnim.gameObject, iTween.Hash ("x", dogOrignalPos.x, "y",dogOrignalPos.y,"easetype", iTween.EaseType.linear, "isLocal", true, "time", 0.25f));
		
        dogAnim.SetBool("GameOver", true);
		dogAnim.SetInteger ("noOfObject", 0);
        SoundController.PlayDogSFX("removeWater");
        if (!dogAnim.GetBool("GameOver"))
        {
            dogAnim.SetBool("GameOver", true);
        dogAnim.SetInteger ("noOfObject", 0);
        }
        yield return new WaitForSeconds(.1f);
        dogAnim.SetBool("GameOver", false);
        SoundController.stopDogSound();
    }

    /// <summary>
    /// Stops any tween running on the dog, then starts the coroutine by its name.
    /// </summary>
    public void DogWaterRemoveAnimStop()
    {
        iTween.Stop(dogAnim.gameObject);
        StartCoroutine("DogWaterRemoveAnim");
    }
    #endregion
    //------------------
    public void CleanText()
    {
        // Completes a correct word: hides the object, spawns the blast effects where it stood,
        // scores, and clears the swipe for the next word.
        GamePlay.blastObject.SetActive(false);
        GameObject objectBlastEffect = Instantiate(ObjectBlastEffect, GamePlay.blastObject.transform.position, Quaternion.identity) as GameObject;

        //    set this image as a background for this materials
        matBlastAnimObject[0].mainTexture = texBlastAnimObjectBg[GamePlay.BgNumber];

        // Both blast materials get their textures before BlastAnimObject is spawned: the
        // background chosen by GamePlay.BgNumber, and the object texture loaded from Resources by
        // the object sprite's name.
        matBlastAnimObject[1].mainTexture = Resources.Load<Texture2D>(GamePlay.objectSprite.name);

        GameObject blastAnim = Instantiate(BlastAnimObject, GamePlay.blastObject.transform.position, Quaternion.identity) as GameObject;

        SoundController.StopSwipingLetter();
        // The blast animation object is removed after 1.2 seconds.
        Destroy(blastAnim, 1.2f);
			StartCoroutine(Sparkle());

        Invoke("BlastSound", 0.1f);
        StartCoroutine(objectBlastEffect.GetComponent<BlastEffect>().finshCurve(blastEndPointEffect));

        // The dog says yes only for these number words, and its idle sound follows 3 seconds
        // later.
        if (GlobalConstant.correctAnsWord.ToLower() == "six" || GlobalConstant.correctAnsWord.ToLower() == "two" || GlobalConstant.correctAnsWord.ToLower() == "three" || GlobalConstant.correctAnsWord.ToLower() == "four" || GlobalConstant.correctAnsWord.ToLower() == "five" || GlobalConstant.correctAnsWord.ToLower() == "seven")
        {
            SoundController.PlayDogSFX("yes");
            Invoke("PlaySoundDogIdeal", 3f);
        }

        typeWord.text = string.Empty;
        GlobalConstant.isCorrectWord = false;
        Invoke("AnimReset", .5f);
        // Each selected tile's line is collapsed to its own position before the swipe lists are
        // cleared.
        for (int i = 0; i < letterObject.Count; i++)
        {
            letterObject[i].GetComponent<LineRenderer>().SetPosition(1, new Vector3(letterObject[i].transform.position.x, letterObject[i].transform.position.y, lineRendererPosZ));
        }
        Destroy(bubble);
        Letter.Clear();
        letterObject.Clear();


        // Counts the blast, then awards score and coins and asks GamePlay to generate the next
        // object.
        GlobalConstant.noOfObjectBlast += 1;
        GetComponent<ScoreSystem>().Score();
        PowerUps.CorrectAnsCoins();
        GlobalConstant.isGanreateObjectPirahna = false;
        GetComponent<GamePlay>().ReInvokeGenrateObject();
        // Power-ups are checked for enabling only when none of these four is active.
        if (!GlobalConstant.isPiranha && !GlobalConstant.isTimeStopper && !GlobalConstant.isWaterFreez && !GlobalConstant.isGlow)
        {
            GetComponent<PowerUps>().CheckEnablePowerUps();
        }
        DogEyeBlink.SetActive(false);
    }

    void PlaySoundDogIdeal()
    {
        // The idle sound plays only while the animator counts fewer than five objects.
        if (dogAnim.GetInteger("noOfObject") < 5)
        {
            SoundController.PlayDogSFX("ideal");
        }
    }

    void BlastSound()
    {
        SoundController.PlayStar();
    }

    /// <summary>
    /// Keeps the sparkle emitter on from 0.1 to 1.1 seconds after the coroutine starts.
    /// </summary>
    private IEnumerator Sparkle()
    {
        yield return new WaitForSeconds(.1f);
        sparkleObjectBlast.GetComponent<ParticleEmitter>().emit = true;
        yield return new WaitForSeconds(1f);
        sparkleObjectBlast.GetComponent<ParticleEmitter>().emit = false;
    }

    public void WrongWord()
    {
        // Only tries of three or more letters get the dog's no sound, the reaction reset after 0.5
        // seconds and the idle sound after 2 seconds.
        if (typeWord.text.Length >= 3)
        {
            SoundController.PlayDogSFX("no");
            Invoke("AnimReset", .5f);
            Invoke("PlaySoundDogIdeal", 2f);
        }

        GlobalConstant.isWrongWord = false;
        typeWord.text = string.Empty;
        foreach (GameObject item in letterObject)
        {
            item.GetComponent<LineRenderer>().SetPosition(1, new Vector3(item.transform.position.x, item.transform.position.y, lineRendererPosZ));
            // The normal sprite is found by the glowing sprite's name, which relies on both sets
            // sharing names.
            item.GetComponent<SpriteRenderer>().sprite = nrmlAlphabet[System.Array.IndexOf(nrmlAphbetNames, item.GetComponent<SpriteRenderer>().sprite.name)]; 
         }
        Destroy(bubble);
        Letter.Clear();
        letterObject.Clear();
        DogEyeBlink.SetActive(false);
        SoundController.StopSwipingLetter();
    }

    /// <summary>
    /// Clears both result parameters so the dog leaves its yes/no reaction.
    /// </summary>
    void AnimReset()
    {
        dogAnim.SetBool("isCorrectWord", false);
        dogAnim.SetBool("isWrongWord", false);
    }

}
