/*
 * Runs the falling-word loop of the game scene. Start picks spawn columns from the screen's aspect
 * ratio. GenrateObject then draws a word, loads its sprite and drops one object from the top,
 * reusing or recreating the single static blastObject. RandomPicker picks the word: a bonus number
 * when GlobalConstant.noOfObjectBlast reaches 10, otherwise a word from Read.WordsList, with used
 * words cycled back through recentWords and refillWords. Fall speed comes from Rigidbody drag,
 * which GOFallingValue steps down as objectCount grows, and GetXpoint picks the column. Timed
 * steps run through Invoke by method name, so renaming a method silently stops its scheduled call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using IxlaVel.Gaming.Engine;
using ZalraVio.Gaming.Engine.Ads;

public class GamePlay : MonoBehaviour {
    /// <summary>
    /// Words drawn since the last batch; once it reaches half of Read.noOfWords it moves into
    /// refillWords, which refills the word list when that runs dry.
    /// </summary>
    public static List<string> recentWords = new List<string>();
	public static List<string> refillWords = new List<string>();
	
	public GameObject goObjects;
	/// <summary>
	/// Spawn height in world units; every new object starts here and only its x varies.
	/// </summary>
	private float yPos = 13.8f;
	private float xPos;
	public static int dragStepIndex = 0;
	public static Sprite objectSprite;
	private GameObject go;
	public static GameObject blastObject; // blastObject 
	public SpriteRenderer blastObjectBg; // blastObject Bg 
	public Sprite[] spBlastObjectBg;
	/// <summary>
	/// Rigidbody drag for normal falls, updated by GOFallingValue; higher drag means a slower fall.
	/// </summary>
	private float objectDrag;
	/// <summary>
	/// Spawn x values still available. GetXpoint may remove entries, and GenrateObject refills the
	/// list from flgenratePos only once it is empty.
	/// </summary>
	public static List<float> genratePos;
	public GameObject[] genrationPoint;
	/// <summary>
	/// The full set of spawn columns for the current aspect ratio, fixed in Start.
	/// </summary>
	public static float[] flgenratePos;
	/// <summary>
	/// When true, the next GetXpoint call excludes the column of the last underwater object and
	/// then clears this flag.
	/// </summary>
	public static bool pirahnaPowerInUsed = false;
	
	/// <summary>
	/// Counts the draws taken from first5List; after five, words come from Read.WordsList at
	/// random.
	/// </summary>
	public static int first5Object = 0;
	public static bool isFirstTimeNumber = false;
	void Start()
	{
		isFirstTimeNumber  = false;
		MyDebug.Log(Read.EasyWordList.Count+"first5");
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// Width and height are doubles, so the ratio keeps its fraction until it is rounded to two
		// places. For 1080x1920, 0.5625 rounds to 0.56 and selects the two-column layout at -1.7
		// and 1.8.
		aspectRatio = (float)System.Math.Round(screenWidth/ screenHeight, 2);
		genratePos = new List<float>();
		
		_AdsManager.DestroyBannerAds();
		if (Mathf.Approximately(0.56f, aspectRatio))
		{
			flgenratePos = new float[2];
			flgenratePos[0]=-1.7f;
			flgenratePos[1]=1.8f;
			genPointLayout = "2GenPoint";
		}
		else if (Mathf.Approximately(0.67f, aspectRatio))
		{
			// 640x960 gives 0.6667, which rounds to 0.67 and gets wider columns at -2.3 and 2.4.
			flgenratePos = new float[2];
			flgenratePos[0]=-2.3f;
			flgenratePos[1]=2.4f;
			genPointLayout = "2GenPoint";
		}
		else if(Mathf.Approximately(0.75f, aspectRatio))
		{
			// 768x1024 gives exactly 0.75 and gets three columns.
			flgenratePos = new float[3];
			
			flgenratePos[0]=-3.15f;
			flgenratePos[1]=0.3f;
			flgenratePos[2]=3.5f;
			genPointLayout = "3GenPoint";
		}
		else
		{
			// Any other ratio falls back to the 0.56 columns.
			flgenratePos = new float[2];
			
			flgenratePos[0]=-1.7f;
			flgenratePos[1]=1.8f;
			genPointLayout = "2GenPoint";
		}
		
		genratePos.Clear();
		genratePos.AddRange(flgenratePos);
		
		// Restarting at zero makes the first GOFallingValue call reach key 0 of
		// goIncreaseGradually.
		GlobalConstant.objectCount = 0;
		Invoke("InvokeObject", 0);
		
		CheckSound();
	}
	//Checking and updating the SOund
	void CheckSound()
	{
		SoundButton.IsSelected = !_PGS.PlayerProgress.IsSFX;
	}
    //Invokekinin the object
    public void InvokeObject()
	{
		Invoke("GenrateObject", 0);
	}
	//Genaeate the object 	
	public void GenrateObject()
	{
		if(GlobalConstant.isGameOver)
		{
			CancelInvoke("GenrateObject");
		}
		else if(GlobalConstant.isPiranha)
		{
			// While a piranha is active nothing spawns. The method returns before scheduling
			// ResetRotation and ResetCollider, and the cleared flag records that this spawn was
			// skipped.
			GlobalConstant.isGanreateObjectPirahna = false;
			return;
		}
		else
		{
			GlobalConstant.isGanreateObjectPirahna = true;
			string word = RandomPicker();
			objectSprite = Resources.Load<Sprite>(word);
			
			GlobalConstant.isGameObjectCollideWWater = false;  // we need to identify whether object collied-w-water on the rocks
			// An object that has reached the water stays in that list, so a fresh copy is made
			// instead of moving it. The old one is destroyed only if it is already inactive.
			if(blastObject && GlobalConstant.underWaterObjects.Contains(blastObject))
			{
				if(!blastObject.activeSelf)
				{
					Destroy(blastObject);
				}
				blastObject = Instantiate(goObjects, goObjects.transform.position, Quaternion.identity)as GameObject;
				
			}
			else if(blastObject)
			{
				// The same object is reused. Rotation stays frozen while it moves back to the
				// spawn point until ResetRotation frees it, and its background collider stays off
				// until ResetCollider runs six seconds later.
				blastObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
				blastObject.SetActive(true);
				blastObject.transform.position = goObjects.transform.position;
				blastObject.transform.GetChild(0).GetComponent<CapsuleCollider>().enabled = false;	
				Invoke("ResetRotation", 2);	
			}
			else
			{
				blastObject = Instantiate(goObjects, goObjects.transform.position, Quaternion.identity)as GameObject;
			}
			
			// The int overload excludes the upper bound, so this yields 0 to 4 and spBlastObjectBg
			// needs at least five sprites.
			BgNumber = UnityEngine.Random.Range(0, 5);
			blastObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spBlastObjectBg[BgNumber];
			
			// RandomPicker sets isNumber for a bonus number. The third child is then tinted opaque
			// and pulsed to 1.3 scale and back every half second; otherwise it is made transparent
			// and its tween is stopped.
			if(isNumber)
			{
				isNumber = false;
				MyDebug.Log( blastObject.transform.GetChild(2).name + " :: Number" );
				blastObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1f, .972f, .58f, 1f);
				iTween.ScaleTo(blastObject.transform.GetChild(2).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "isLocal", true, "time", 0.5f));
			}
			else
			{
				blastObject.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1f, .972f, .58f, 0f);
				iTween.Stop(blastObject.transform.GetChild(2).gameObject);
			}
			
			// Must run before objectCount is incremented below, so the count it compares is the
			// number of objects spawned before this one.
			GOFallingValue();
			
			// While the time stopper runs, the power-up's drag replaces the staged drag for this
			// object.
			if(GlobalConstant.isTimeStopper)
			{
				blastObject.rigidbody.drag = PowerUps.goDrag;
			}
			else
			{
				
				blastObject.rigidbody.drag = objectDrag;
			}
			GlobalConstant.objectCount++;
			
			// The object's name and sprite both carry the drawn word, and GlowAlphabet shows that
			// same name as its hint text.
			blastObject.name = objectSprite.name;
			blastObject.GetComponent<SpriteRenderer>().sprite = objectSprite;
			
			// Removals in GetXpoint can empty the list; refilling here keeps GetXpoint from
			// indexing an empty list.
			if(genratePos.Count == 0)
			{
				genratePos.Clear();
				genratePos.AddRange(flgenratePos);
			}
			
			GetXpoint();
			
			blastObject.transform.position = new Vector3(xPos, yPos, blastObject.transform.position.z);
			// Random tilt between -30 and 30 degrees about z.
			blastObject.transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(30f,-30f));
			
	//change ke boards -............
			gameObject.GetComponent<SwapKeyboard>().SetKeyboard(word);
			
			
			
			WaterLevel.ObjectVelocity = Mathf.Abs (blastObject.rigidbody.velocity.y);
			
			// A glow guide that is still running carries over to the new object; isButton is
			// false, so no new timeout is scheduled.
			if(GlobalConstant.isGlow)
			{
				GlowAlphabet(powerRe, false);
			}
			else
			{
				DisableGolwGuid();
			}
		}
		// Also reached on the game-over path; only a piranha skip returns before these.
		Invoke("ResetRotation", 1);	
		Invoke("ResetCollider", 6);	
		
		
	}
	/// <summary>
	/// Leaves only rotation about z free and locks z position, so the object can tilt in the 2D
	/// plane while falling.
	/// </summary>
	void ResetRotation()
	{
		blastObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;	
	}
	
	/// <summary>
	/// Turns back on the background collider that the reuse path switched off.
	/// </summary>
	void ResetCollider()
	{
		blastObject.transform.GetChild(0).GetComponent<CapsuleCollider>().enabled = true;	
		
	}
	
	
	
	private void GetXpoint()
	{
		switch(genPointLayout)
		{
		case "2GenPoint":
			
			// With an odd number of underwater objects, a piranha pass removes the last object's x
			// from the candidates. Contains and Remove compare floats exactly, so this matches
			// only when that object sits exactly on a column value. Example: last object at -1.7
			// leaves [1.8], and 1.8 is picked until the list is emptied and refilled.
			if(GlobalConstant.underWaterObjectsDis.Count%2 == 1)
			{
				if(pirahnaPowerInUsed)
				{
					if(genratePos.Contains(GlobalConstant.underWaterObjectsDis[GlobalConstant.underWaterObjectsDis.Count-1].transform.position.x))
						genratePos.Remove(GlobalConstant.underWaterObjectsDis[GlobalConstant.underWaterObjectsDis.Count-1].transform.position.x);
				}
				positionIndex = UnityEngine.Random.Range(0, genratePos.Count);
				xPos = genratePos[positionIndex]; 
				pirahnaPowerInUsed = false;
			}
			else if (GlobalConstant.underWaterObjectsDis.Count%2 == 0)
			{
				positionIndex = UnityEngine.Random.Range(0 , genratePos.Count);
				xPos = genratePos[positionIndex];
				
				pirahnaPowerInUsed = false;
			}
			
			break;
		case "3GenPoint":
			// With three columns the last object's x is removed whenever the list is non-empty;
			// List.Remove does nothing if the value is absent.
			if(GlobalConstant.underWaterObjectsDis.Count > 0)
			{
				if(pirahnaPowerInUsed)
				{
					genratePos.Remove(GlobalConstant.underWaterObjectsDis[GlobalConstant.underWaterObjectsDis.Count-1].transform.position.x);
				}
			}
			positionIndex = UnityEngine.Random.Range(0, genratePos.Count);
			xPos = genratePos[positionIndex]; 
			pirahnaPowerInUsed = false;
			break;
		}
	}
	//object fall speeds increases gradully
	public void GOFallingValue()
	{
		// Steps through goIncreaseGradually in insertion order; dragStepIndex indexes the next threshold
		// still to reach. Once all entries are used, objectDrag stays at its last value.
		if(dragStepIndex < GlobalConstant.goIncreaseGradually.Count)
		{
			// Example: at objectCount 10, key 10 is reached, drag becomes 8 and dragStepIndex moves on; at
			// 11 to 14 the drag stays at entry dragStepIndex-1, which is 8.
			if(GlobalConstant.objectCount >= GlobalConstant.goIncreaseGradually.Keys.ElementAt(dragStepIndex))
			{
				objectDrag = GlobalConstant.goIncreaseGradually.Values.ElementAt(dragStepIndex);
				dragStepIndex++;
			}
			else
			{
				// Needs dragStepIndex of at least 1; the first entry has key 0, so the first call always
				// takes the branch above.
				objectDrag = GlobalConstant.goIncreaseGradually.Values.ElementAt(dragStepIndex-1);
			}
			
		}
	}
	
	//automaic falling object validating
	public void GameObjectFall()  //For passing the object to direct to water..
	{
		// Physics does not move a kinematic object, so it is stepped by hand. Each call drops it
		// by fallingSpeed and pins z to 0.
		if(blastObject && blastObject.rigidbody.isKinematic)
		{
			blastObject.transform.position = new Vector3(blastObject.transform.position.x, blastObject.transform.position.y-GlobalConstant.fallingSpeed, 0);
		}
	}
	//on appearece of glow guid
	public void GlowAlphabet(GameObject PowerRemaining, bool isButton)
	{
		// Marks the guide active so each later spawn repeats it. The word is written on the text
		// child, whose world rotation is reset to zero so it reads upright on a tilted object.
		// Only a button press schedules the GlowGuidTime timeout.
		GlobalConstant.isGlow = true;
		powerRe = PowerRemaining;
		blastObject.transform.GetChild(1).eulerAngles = new Vector3(0,0,0);
		blastObject.transform.GetChild(1).GetComponent<exSpriteFont>().text = objectSprite.name;
		

		if(isButton)
		{
			Invoke("DisableGolwGuid", GlobalConstant.GlowGuidTime);
		}
	}
	//glow guid time okay
	public void DisableGolwGuid()
	{
		// Ends the guide, whether it timed out or a new object arrived while none was running. A
		// held power-up indicator is hidden and the power-up state refreshed, then the hint text
		// on the current object is cleared, which needs blastObject to exist.
		if(powerRe)
		{
			powerRe.SetActive(false);
			gameObject.GetComponent<PowerUps>().PowerUpEffectFinish();
			gameObject.GetComponent<PowerUps>().CheckEnablePowerUps();
			
			SoundController.PowerUpDeactiveSound();
		}
		powerRe = null;
		GlobalConstant.isGlow = false;
		blastObject.transform.GetChild(1).GetComponent<exSpriteFont>().renderCamera = Camera.main;
		blastObject.transform.GetChild(1).GetComponent<exSpriteFont>().text = string.Empty;
	}
	
	//reinvoke the respective functions okay
	public void ReInvokeGenrateObject()
	{
		// Stops both the pending spawn and the repeating manual fall before the spawn cycle
		// restarts.
		CancelInvoke("GenrateObject");
		CancelInvoke("GameObjectFall");
		StartCoroutine("InvokeObject");
	}
	
	public void CancleInvokeGameObjectFall()
	{
		CancelInvoke("GameObjectFall");                                      
	}
	
	public void ReInvokeGameObjectFall()
	{
		// Cancelling first stops a second repeating schedule from doubling the fall rate. The fall
		// resumes after one second and repeats every fallingTime.
		CancelInvoke("GameObjectFall");                                      
		InvokeRepeating("GameObjectFall", 1, GlobalConstant.fallingTime);
		
	}
	
	//if increasing score after a particular time  period 
	void IntroduceNumber()
	{
		// Runs three seconds after the first bonus number and passes the FirstTimeNumber object to
		// PowerUps to show.
		Debug.Log("yesssssss1212");
		GetComponent<PowerUps>().FirstTimeNumberPop(FirstTimeNumber);
	}
	
    //piciking a ramdom number
	string RandomPicker()
	{
		// Range(2, 8) excludes 8, so keys 2 to 7, all present in bonusNumber, can be drawn. If no
		// bonus is due and the word list is empty, the method returns without choosing a word.
		int number= -1;
		string word = string.Empty;
		if(GlobalConstant.noOfObjectBlast == 10)
		{
			GlobalConstant.noOfObjectBlast = 0;
			word = GlobalConstant.bonusNumber[UnityEngine.Random.Range(2 ,8)];
			
			isNumber = true;
			
			
			// The PlayerPrefs flag persists across sessions, so the introduction pop-up is
			// scheduled only for the first bonus number ever drawn.
			if(PlayerPrefs.GetInt("FirstTimeNumber", 0) == 0)
			{
				PlayerPrefs.SetInt("FirstTimeNumber", 1);
				isFirstTimeNumber = true;
				Invoke("IntroduceNumber", 3);
			}
		}
		else 
		{
			if(Read.WordsList.Count > 0)
			{
				// The first five draws need an entry left in first5List for each. The chosen word
				// is then also removed from Read.WordsList if it is there.
				if(first5Object < 5)
				{
					first5Object++;
					number = UnityEngine.Random.Range (0,first5List.Count);
					word = first5List[number];
					first5List.Remove(word);
				}
				else
				{
					number = UnityEngine.Random.Range (0,Read.WordsList.Count);
					word = Read.WordsList[number];
				}
				
				Read.WordsList.Remove(word);
				
				recentWords.Add(word);
				
				// Integer division applies: with noOfWords 20, each batch of ten drawn words moves
				// into refillWords.
				if(recentWords.Count >= Read.noOfWords/2)
				{
					refillWords.AddRange(recentWords);
					recentWords.Clear();
				}
				
				// Words still in recentWords do not return to the list until recentWords reaches the
				// half-count.
				if(Read.WordsList.Count==0)
				{
					
					Read.WordsList.AddRange(refillWords);
					refillWords.Clear();
				}
			}
		}
		
		
		
		return word;
	}
	
	private double screenWidth;
	private double screenHeight;
	public float aspectRatio;
	
	public Button SoundButton;
	
	/// <summary>
	/// Set in Start to "2GenPoint" or "3GenPoint" and switched on in GetXpoint; any other value
	/// leaves xPos unchanged.
	/// </summary>
	string genPointLayout = string.Empty;
	/// <summary>
	/// Index of this spawn's background sprite, from 0 to 4.
	/// </summary>
	public static int BgNumber;
	
	public static List<string> first5List;
	
	
	int positionIndex;
	/// <summary>
	/// The power-up indicator shown during a glow guide, kept so DisableGolwGuid can hide it.
	/// </summary>
	GameObject powerRe;
	/// <summary>
	/// Set by RandomPicker and consumed once by GenrateObject for the same spawn.
	/// </summary>
	bool isNumber = false;
	public GameObject FirstTimeNumber;
	static Dictionary<string, int> bg;
}
