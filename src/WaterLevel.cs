/*
 * Drives a water object's height from a count of objects that have fallen into its trigger,
 * looking up a target height for each count in GlobalConstant.WaterLevel for the current mode.
 * TriggerObject increments the count and recomputes the target through WaterLevelCal. Update then
 * raises the water at the falling blast object's vertical speed until it reaches the target, or
 * lowers it after PowerUps.piranhaEvent fires. Height thresholds switch the dog animator into two
 * swimming states, and six counted objects start game over.
 */
using UnityEngine;

public class WaterLevel : MonoBehaviour
{

		public GameObject Water;
		public static float ObjectVelocity;
		public GameObject script;
		/// <summary>
		/// Static and not reset in Start, so the count is shared by all instances and carries over
		/// between scene loads.
		/// </summary>
		public  static int noOfObject; 
		public float levelIncreaseTime = 240f;
		public static float timeFactor = 1;
		bool isCollode;
		float increaseTimeFactor;
		/// <summary>
		/// Distance from startWaterPosY down to the current target, exposed through
		/// RemainingWaterDistance.
		/// </summary>
		static float remainingWaterDis;
		float targetWaterLevel;
		public Animator dog;
		public Animator dogTail;
		public GameObject dogEyeBlink;
		public Sprite dogOops;
		public float waterActualLenth=GlobalConstant.waterActualLenth;
		float startWaterPosY=2.5f;
		bool isSwimmingAnimA;
		bool isSwimmingAnimB;

		// Use this for initialization
		void Start ()
		{
				timeFactor = 1;      
				GlobalConstant.underWaterObjects = new System.Collections.Generic.List<GameObject> ();
				GlobalConstant.underWaterObjectsDis = new System.Collections.Generic.List<GameObject> ();
				PowerUps.piranhaEvent += WaterLeveDecrease;
				remainingWaterDis = startWaterPosY - (Water.transform.position.y);
				// Snaps the water straight to the target for the current count instead of moving
				// it there over time.
				Water.transform.position = new Vector3 (Water.transform.position.x, WaterLevelCal (), Water.transform.position.z);
				SoundController.PlayWaterEffect ();
				isSwimmingAnimA=false;
				isSwimmingAnimB=false;
				dog.SetInteger("noOfObject",0);
		}

		void Update ()
		{
				if(isSwimmingAnimA==false)
				{
						// Fires once, when the water first rises above -0.3, and switches the dog
						// to swimming state 5.
						if(Water.transform.position.y > -0.3f)
						{
								isSwimmingAnimA=true;
								dogEyeBlink.SetActive(false);
								SwimmingAnimA();
						}
				}
				if(isSwimmingAnimB==false && isSwimmingAnimA==true)
				{
						// At 0.9 the dog sinks to local y -0.43 over 2 seconds, and the
						// side-to-side loop starts at 1.9 seconds, just before that move ends.
						if(Water.transform.position.y > 0.9f)
						{
								isSwimmingAnimB=true;
								dogTail.gameObject.SetActive(false);
								iTween.MoveTo(dog.gameObject,iTween.Hash("y",-0.43f,"easetype",iTween.EaseType.linear,"isLocal",true,"time",2f));
								Invoke("dogSwimming",1.9f);
								SwimmingAnimB();
						}
				}
				if (noOfObject < 7) { 
						// The water rises as fast as the blast object falls, and it stops rising
						// when frozen, when no blast object exists, or once it reaches the target.
						if (Water.transform.position.y < targetWaterLevel && GlobalConstant.isWaterFreez == false) {
								if (GamePlay.blastObject) {
										ObjectVelocity = Mathf.Abs (GamePlay.blastObject.rigidbody.velocity.y);
										Water.transform.position = new Vector3 (Water.transform.position.x, Water.transform.position.y + ObjectVelocity * Time.deltaTime, Water.transform.position.z);

								}

						}
				}

				// Set by WaterLeveDecrease; lowers the water by timeFactor units per second until
				// it reaches the recomputed target, then clears the flag.
				if(GlobalConstant.isWaterLevelDecrease==true && GlobalConstant.isGameOver==false)
						{
						Water.transform.position = new Vector3 (Water.transform.position.x, Water.transform.position.y - timeFactor * Time.deltaTime , Water.transform.position.z);
						if(Water.transform.position.y <= targetWaterLevel)
						{
								GlobalConstant.isWaterLevelDecrease=false;
						}
				}
		}

		float WaterLevelCal ()
		{

				// Clamping keeps the table lookup below from using a negative column.
				if (noOfObject < 0) {
						noOfObject = 0;
				}
				if(dog)
						{
						// Below five objects the dog leaves the swimming states 5 and 6 that
						// SwimmingAnimA and SwimmingAnimB set.
						if(noOfObject < 5)
						{
								if(dog.GetInteger("noOfObject")==5 || dog.GetInteger("noOfObject")==6)
								{
										dog.SetInteger("noOfObject",0);
								}
						}
						
				}
				// The table value is a percentage of waterActualLenth: with a length of 4 and a
				// value of 25, the target is 2.5 - (4 - 1) = -0.5, while a value of 100 puts the
				// target at startWaterPosY.
				targetWaterLevel = startWaterPosY - (waterActualLenth - waterActualLenth * GlobalConstant.WaterLevel [GlobalConstant.mode, noOfObject]/100);
				SoundController.ResetIncreaseWaterPitch (); 
				remainingWaterDis = startWaterPosY - targetWaterLevel;              
				return targetWaterLevel;
		}

		void OnTriggerEnter (Collider col)
		{
				TriggerObject (col);
		}

		void TriggerObject (Collider col)
		{
				// The bound is the table's column count, so an increment here leaves noOfObject a
				// valid column index.
				if (noOfObject < GlobalConstant.WaterLevel.GetLength (1) && col.tag == "GameObject") {        
						if (!GlobalConstant.underWaterObjectsDis.Contains (col.gameObject)) {
								// While frozen or after game over the object is neither counted
								// nor listed, but the feedback below still runs, and a frozen hit
								// stays out of underWaterObjectsDis.
								if (GlobalConstant.isGameOver == false && GlobalConstant.isWaterFreez == false) {
										noOfObject++;
										GlobalConstant.underWaterObjectsDis.Add (col.gameObject);
										GlobalConstant.underWaterObjects.Add (col.gameObject);
										GlobalConstant.isGanreateObjectPirahna = false;
										script.GetComponent<GamePlay> ().ReInvokeGenrateObject ();
										GamePlay.genratePos.Remove (col.transform.position.x);
										WaterLevelCal ();
										dog.SetBool ("isWaterFall", true);
										Invoke("dogNoAnimExit",0.1f);    
								}

								SoundController.PlayDogSFX ("no");
								Invoke("PlaySoundDogIdeal",2f);
								script.GetComponent<SwapKeyboard> ().WrongWord ();

								// An object that lands on frozen water is locked in place instead
								// of sinking.
								if (GlobalConstant.isWaterFreez == true) {
										GlobalConstant.isGameObjectCollideWWater = true; 
										col.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
										SoundController.PlayFallOnIce ();

								}
								// Hides child 2's sprite by setting its alpha to zero and stops
								// any tween on it.
								col.transform.GetChild (2).GetComponent<SpriteRenderer> ().color = new Color (1f, 0.972f, 0.58f, 0f);
								iTween.Stop (col.transform.GetChild (2).gameObject);
                           
								col.rigidbody.isKinematic = false;
                           
								if (GlobalConstant.isPiranha == true) {
										if (!PowerUps.reInstantiateObject.ContainsValue (col.collider.gameObject)) {
												script.GetComponent<PowerUps> ().InstantiateReObject (col.collider.gameObject, true);
										}
								}

						}
				}
								

				// Checked on every trigger entry, not only counted ones; the isGameOver flag keeps
				// the GameOver coroutine from starting twice.
				if (noOfObject >= 6 && GlobalConstant.isGameOver == false) {
						GlobalConstant.isGameOver = true;              
						StartCoroutine (script.GetComponent<PowerUps> ().GameOver ());
             

				}

				if (col.tag == "Bubble") {
						Destroy (col.gameObject, 2f);
				}
		}

		void PlaySoundDogIdeal()
		{
				// Skips the idle sound while the dog is in swimming state 5 or 6.
				if (dog.GetInteger ("noOfObject") < 5) 
				{
						SoundController.PlayDogSFX ("ideal");
				}
		}
		void dogNoAnimExit(){
		dog.SetBool ("isWaterFall", false);
		}

		void dogSwimming()
		{
				iTween.MoveTo (dog.gameObject, iTween.Hash ("x", 1F, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "isLocal", true, "time", 2f));
		}

		void SwimmingAnimA()
		{
			SoundController.PlayDogSFX ("swimmingA");
			dog.SetInteger("noOfObject",5);
		}
		void SwimmingAnimB()
		{
				SoundController.PlayDogSFX ("swimmingB");
				dog.SetInteger("noOfObject",6);
		}
		 public static float RemainingWaterDistance()
			{
				return remainingWaterDis;
			}

			/// <summary>
			/// Handler for PowerUps.piranhaEvent that recomputes the target from the current count
			/// and sets the flag that lets Update lower the water.
			/// </summary>
			void WaterLeveDecrease ()
				{                      
					WaterLevelCal ();
						GlobalConstant.isWaterLevelDecrease=true;
				}
}
