/*
 * Runs an Android login and sign-up screen that leads either into the game as a guest or into an
 * email or Facebook account checked against _WebServiceManagerBase. Awake subscribes the Facebook
 * and alert events, and Start localizes the labels, then either enters the game at once for a
 * stored profile or shows the login or sign-up panel. Update raycasts each tap through ProfileCam
 * and branches on the name of the object hit. Email taps validate the static CreateProfile fields,
 * then go through the web calls, EnterLogin and finally EnterTheGame. The Facebook path runs
 * FacebookLogInSuccessfull, GetCustomInfo and CompletionHandler in turn. Handlers pass state
 * through the static statusCode and message and through private flags that one step sets and a
 * later callback reads.
 */
namespace IxlaVel.Gaming.Engine
{
	using IxlaVel.Gaming.Engine;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Prime31;
	using System.Text.RegularExpressions;
	
	/// <summary>
	/// Declared abstract, so a derived component must host it in the scene; the inspector supplies
	/// the camera, panels, close buttons and labels declared below.
	/// </summary>
	public abstract class _ProfileSettings : MonoBehaviour
	{
 		#region Instance Variables
		
		//Camera
		public Camera  ProfileCam;
		
		//UI
        public GameObject LoginParent;
        /// <summary>
        /// LoginParent and SignUpParent are always switched as a pair in the code below, so that
        /// one panel is shown and the other hidden.
        /// </summary>
        public GameObject SignUpParent;
        /// <summary>
        /// Start scales this to (0,0,1) to hide the whole screen when a stored profile enters the
        /// game directly, and to (1,1,1) otherwise.
        /// </summary>
        public GameObject ScreenLayout;
		
		//Close Button
        public bool IsCloseButton;
        public GameObject CloseLogin;
        public GameObject CloseCreateProfile;
		
		//Login Screen
        public TextMesh MLLoginTitle;
        public TextMesh MLEMailLIHeading;
        public TextMesh MLPasswordLIHeading;
        public TextMesh MLForgetLink;
        public TextMesh MLLoginButton;
        public TextMesh MLORText;
        public TextMesh MLRegisterLaterButton;
        public TextMesh MLNoteText;
        public TextMesh MLFreeSignupLink;

		//Sign up Screen
        public TextMesh MLSignupTitle;
        public TextMesh MLFirstNameHeading;
        public TextMesh MLLastNameHeading;
        public TextMesh MLEMailSUHeading;
        public TextMesh MLPasswordSUHeading;
        public TextMesh MLRetypePasswordSUHeading;
        public TextMesh MLBackButton;
        public TextMesh MLSubmitButton;
        
		//Multilingual
		private static int statusCode;
		private static string message;
		/// <summary>
		/// Passed by ref to LoginUser in EnterLogin, which fills the account fields read back on a
		/// successful login.
		/// </summary>
		private IDictionary<string, string> data;

		//Cam
		private Ray ray;
		private RaycastHit hit;
		/// <summary>
		/// Five to fifteen characters, none of which is a space; for example "abc12" passes, while
		/// "abcd" (too short) and "abc 12" (contains a space) fail.
		/// </summary>
		public static Regex RGXPassword = new Regex(@"^[^\ ]{5,15}$");
		public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
		/// <summary>
		/// Set to "Facebook" when the Facebook button is tapped and to "EMail" after a password
		/// login; CompletionHandler only reads the graph reply while it is "Facebook".
		/// </summary>
		private string regType = string.Empty;
		/// <summary>
		/// Filled from the Facebook graph reply in CompletionHandler and then copied into
		/// _PGS.CurrentProfile.
		/// </summary>
		private string firstName;
		private string lastName;
		private string email;
		private string photoURL;
		private string photoPath;
		
		//Bool
		private bool isFacebook;
		/// <summary>
		/// Set after sign-up creates an account and cleared by a successful login in EnterLogin;
		/// EnterTheGame shows the welcome alert only while it is false.
		/// </summary>
		private bool isSignup;
		/// <summary>
		/// Arms ResendVerification so that it acts on the next alert button press; set by
		/// EnterTheGame when an unverified email account is sent back to login.
		/// </summary>
		private bool isResendVerification;
		/// <summary>
		/// True only after EnterLogin's password login succeeds; one of the conditions for the
		/// welcome alert in EnterTheGame.
		/// </summary>
		private bool isFreshLogin;
		
		public GameObject Badge;
		
        /// <summary>
        /// Raised by the close buttons just before entering the game as a guest; the null check
        /// allows it to have no subscribers.
        /// </summary>
        public static event Action CloseButtonCall;
		#endregion
		
		#region MonoBehaviour CallBacks
		/// <summary>
		/// These subscriptions last for the object's lifetime and are removed in OnDestroy, unlike
		/// the ResendVerification subscription, which follows OnEnable and OnDisable.
		/// </summary>
		void Awake ()
		{
			FacebookAndroid.init(true);
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
			FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent += FacebookLogInFail;
		}
		
		/// <summary>
		/// Pulses Badge between scale 1.8 and 2.1 with 0.1 s linear tweens. Each wait is longer
		/// than its tween, so every tween ends before the next starts. One cycle is
		/// 0.5+0.2+0.2+0.2+1 = 2.1 s, after which the routine starts itself again by name, so it
		/// repeats while the object stays active.
		/// </summary>
		IEnumerator BadgeAnim()
		{
			yield return new WaitForSeconds(0.5f);
 		    iTween.ScaleTo(Badge, iTween.Hash("x", 1.8, "y", 1.8, "easetype", iTween.EaseType.linear, "time", 0.1f ));
			yield return new WaitForSeconds(0.2f);
 		    iTween.ScaleTo(Badge, iTween.Hash("x", 2.1, "y", 2.1, "easetype", iTween.EaseType.linear, "time", 0.1f ));
			yield return new WaitForSeconds(0.2f);
 		    iTween.ScaleTo(Badge, iTween.Hash("x", 1.8, "y", 1.8, "easetype", iTween.EaseType.linear, "time", 0.1f ));
			yield return new WaitForSeconds(0.2f);
 		    iTween.ScaleTo(Badge, iTween.Hash("x", 2.1, "y", 2.1, "easetype", iTween.EaseType.linear, "time", 0.1f ));
			yield return new WaitForSeconds(1f);
			StartCoroutine("BadgeAnim");
		}
		/// <summary>
		/// Runs once after Awake in three stages: localize the labels, then either enter the game
		/// at once or show the layout, then choose which panel is visible.
		/// </summary>
		void Start ()
		{
			StartCoroutine("BadgeAnim");
			// Dismisses any progress dialog still on screen when this screen starts.
			EtceteraAndroid.hideProgressDialog();
			// Each label copies Message, LanguageFont and FontMaterial from its matching _PGS
			// entry. Font and material are set together because a TextMesh draws with its
			// material's font texture. The email and password headings on both panels read the
			// same _PGS entries.
			if(_PGS.IsMultilingual)
			{
				MLLoginTitle.text = _PGS.MLGameAanxLoginTitle.Message;
				MLLoginTitle.font = _PGS.MLGameAanxLoginTitle.LanguageFont;
				MLLoginTitle.renderer.material = _PGS.MLGameAanxLoginTitle.FontMaterial;
				
				MLEMailLIHeading.text = _PGS.MLEMailHeading.Message;
				MLEMailLIHeading.font = _PGS.MLEMailHeading.LanguageFont;
				MLEMailLIHeading.renderer.material = _PGS.MLEMailHeading.FontMaterial;
				
				MLPasswordLIHeading.text = _PGS.MLPasswordHeading.Message;	
				MLPasswordLIHeading.font = _PGS.MLPasswordHeading.LanguageFont;	
				MLPasswordLIHeading.renderer.material = _PGS.MLPasswordHeading.FontMaterial;
				
				MLForgetLink.text = _PGS.MLForgetPasswordLink.Message;	
				MLForgetLink.font = _PGS.MLForgetPasswordLink.LanguageFont;	
				MLForgetLink.renderer.material = _PGS.MLForgetPasswordLink.FontMaterial;
				
				MLLoginButton.text = _PGS.MLLoginButton.Message;	
				MLLoginButton.font = _PGS.MLLoginButton.LanguageFont;	
				MLLoginButton.renderer.material = _PGS.MLLoginButton.FontMaterial;
				
				MLORText.text = _PGS.MLORText.Message;	
				MLORText.font = _PGS.MLORText.LanguageFont;	
				MLORText.renderer.material = _PGS.MLORText.FontMaterial;
				
				MLRegisterLaterButton.text = _PGS.MLRegisterLaterButton.Message;	
				MLRegisterLaterButton.font = _PGS.MLRegisterLaterButton.LanguageFont;	
				MLRegisterLaterButton.renderer.material = _PGS.MLRegisterLaterButton.FontMaterial;
				
				MLNoteText.text = _PGS.MLGarviZoPlayerText.Message;	
				MLNoteText.font = _PGS.MLGarviZoPlayerText.LanguageFont;	
				MLNoteText.renderer.material = _PGS.MLGarviZoPlayerText.FontMaterial;
				
				MLFreeSignupLink.text = _PGS.MLSignUp4FreeText.Message;	
				MLFreeSignupLink.font = _PGS.MLSignUp4FreeText.LanguageFont;	
				MLFreeSignupLink.renderer.material = _PGS.MLSignUp4FreeText.FontMaterial;
				
				MLSignupTitle.text = _PGS.MLCreateProfieTitle.Message;	
				MLSignupTitle.font = _PGS.MLCreateProfieTitle.LanguageFont;	
				MLSignupTitle.renderer.material = _PGS.MLCreateProfieTitle.FontMaterial;
				
				MLFirstNameHeading.text = _PGS.MLFirstNameHeading.Message;	
				MLFirstNameHeading.font = _PGS.MLFirstNameHeading.LanguageFont;	
				MLFirstNameHeading.renderer.material = _PGS.MLFirstNameHeading.FontMaterial;
				
				MLLastNameHeading.text = _PGS.MLLastNameHeading.Message;	
				MLLastNameHeading.font = _PGS.MLLastNameHeading.LanguageFont;	
				MLLastNameHeading.renderer.material = _PGS.MLLastNameHeading.FontMaterial;
				
				MLEMailSUHeading.text = _PGS.MLEMailHeading.Message;	
				MLEMailSUHeading.font = _PGS.MLEMailHeading.LanguageFont;	
				MLEMailSUHeading.renderer.material = _PGS.MLEMailHeading.FontMaterial;
				
				MLPasswordSUHeading.text = _PGS.MLPasswordHeading.Message;	
				MLPasswordSUHeading.font = _PGS.MLPasswordHeading.LanguageFont;	
				MLPasswordSUHeading.renderer.material = _PGS.MLPasswordHeading.FontMaterial;
				
				MLRetypePasswordSUHeading.text = _PGS.MLRetypePasswordHeading.Message;	
				MLRetypePasswordSUHeading.font = _PGS.MLRetypePasswordHeading.LanguageFont;	
				MLRetypePasswordSUHeading.renderer.material = _PGS.MLRetypePasswordHeading.FontMaterial;
				
				MLBackButton.text = _PGS.MLBackButton.Message;	
				MLBackButton.font = _PGS.MLBackButton.LanguageFont;	
				MLBackButton.renderer.material = _PGS.MLBackButton.FontMaterial;
				
				MLSubmitButton.text = _PGS.MLSubmitButton.Message;	
				MLSubmitButton.font = _PGS.MLSubmitButton.LanguageFont;	
				MLSubmitButton.renderer.material = _PGS.MLSubmitButton.FontMaterial;
				
			}
			
			// A stored profile that is loading, and is not being changed, skips the screen: the
			// layout is scaled to nothing and EnterTheGame runs with the saved name and email.
			if (_PGS.IsLoadGame && !_PGS.IsProfileChangeCall) 
			{
                ScreenLayout.transform.localScale = new Vector3(0, 0, 1);
				// Marking Facebook as loaded makes CompletionHandler ignore any graph reply that
				// arrives later.
				if (_PGS.CurrentProfile.RegType == "Facebook")
				{
					_PGS.IsFBLoaded = true;
				}
				EnterTheGame (_PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName, _PGS.CurrentProfile.EMailID);
			}
			else
			{
                ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
			}
			
			// IsLoginForScreen decides which panel opens first: false shows login, true shows
			// sign-up.
			if (!_PGS.IsLoginForScreen) 
			{
                LoginParent.SetActiveRecursively(true);
                SignUpParent.SetActiveRecursively(false);
				if (!IsCloseButton)
				{
					if(CloseLogin)
					{
						CloseLogin.SetActiveRecursively(false);
					}
				}
			}
			else
			{
                LoginParent.SetActiveRecursively(false);
                SignUpParent.SetActiveRecursively(true);
				
				if (!IsCloseButton)
				{
					if(CloseCreateProfile)
					{
						CloseCreateProfile.SetActiveRecursively(false);
					}
				}
			}
		}
		
		/// <summary>
		/// Ignores all input unless _PGS.IsUIAccess is set. A mouse-button-down casts a ray up to
		/// 1000 units and branches on the hit GameObject's name, so renaming a button object in the
		/// scene silently disconnects it.
		/// </summary>
		void Update ()
		{
			if (!_PGS.IsUIAccess)
                return;
			
			if (Input.GetMouseButtonDown (0))
			{
				ray = ProfileCam.ScreenPointToRay (Input.mousePosition);	
				if (Physics.Raycast (ray, out hit, 1000)) 
				{
					switch (hit.collider.gameObject.name) {
						// Most branches start the same way: click sound,
						// CreateProfile.IsMoveScreen cleared, and the on-screen keyboard hidden if
						// one exists. Back then returns from sign-up to login.
						case "08_Back":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
							if(CreateProfile.OSKeyboard != null)
								CreateProfile.OSKeyboard.active = false;
                            SignUpParent.SetActiveRecursively(false);
                            LoginParent.SetActiveRecursively(true);
							if (!IsCloseButton)
							{
								if(CloseLogin)
								{
									CloseLogin.SetActiveRecursively(false);
								}
							}
							break;
						// Switches from the login panel to the sign-up panel.
						case "02_Note":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            LoginParent.SetActiveRecursively(false);
                            SignUpParent.SetActiveRecursively(true);
							if (!IsCloseButton)
							{
								if(CloseCreateProfile)
								{
									CloseCreateProfile.SetActiveRecursively(false);
								}
							}
							break;
						// Both close objects notify CloseButtonCall subscribers first and then
						// enter the game as a guest.
						case "10_CloseButton":
                        case "15_CloseButton":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
							if( CreateProfile.OSKeyboard != null )
								CreateProfile.OSKeyboard.active = false;
                            if (CloseButtonCall != null)
                                CloseButtonCall.Invoke();
							EnterTheGame("Guest","Guest");
							break;
						// Sign-up steps run in order: internet check, clean-up of the input, field
						// checks, then the server calls. Every failed check shows its localized
						// alert and breaks out of the switch, so only the first problem is
						// reported.
						case "09_Submit":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
				CreateProfile.IsMoveScreen = false;
				if( CreateProfile.OSKeyboard != null )
								CreateProfile.OSKeyboard.active = false;
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							// Only the email has all spaces removed; the other fields keep theirs.
							CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);
							
							// Removes every character whose code is above 255. The i-- rechecks
							// the index that the next character slides into; for example "aé€b"
							// keeps é (233), drops € (8364) and becomes "aéb".
							for(int i = 0; i < CreateProfile.EMailID.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
								{
									CreateProfile.EMailID = CreateProfile.EMailID.Remove(i, 1);
									i--;
								}
							}
							
							for(int i = 0; i < CreateProfile.Password.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
								{
									CreateProfile.Password = CreateProfile.Password.Remove(i, 1);
									i--;
								}
							}
							
							for(int i = 0; i < CreateProfile.RetypePassword.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
								{
									CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i, 1);
									i--;
								}
							}
							
							// The required-field checks trim first, so a name made only of spaces
							// counts as empty.
							if (string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
							{
								message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							if (string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
							{
								message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
							{
								message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
							{
								message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							// Names longer than 15 characters after trimming are refused;
							// "Alexandria-Maria" has 16 and fails.
							if (CreateProfile.FirstName.Trim().Length > 15)
							{
								message = MultilingualManager.GetRegionalText("213", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							if (CreateProfile.LastName.Trim().Length > 15)
							{
								message = MultilingualManager.GetRegionalText("214", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							// RGXPassword refuses any space, so a password that passes is
							// unchanged by the Trim calls used later.
							if (!RGXPassword.IsMatch(CreateProfile.Password))
							{
								message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							// The two passwords are compared after both have had their characters
							// above 255 removed.
							if(CreateProfile.Password != CreateProfile.RetypePassword)
							{
								message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							// The existence check decides the next step: on 204 the profile is
							// created with reg type "EMail". If creation returns 101, EnterLogin
							// signs in with the same credentials; any other result, and a check
							// result other than 204, only shows the localized text for that code.
							statusCode = _WebServiceManagerBase.IsUserExists (CreateProfile.EMailID.Trim());
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							EtceteraAndroid.hideProgressDialog();
							if (statusCode == 204)
							{
								int status = _WebServiceManagerBase.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");
								message = MultilingualManager.GetRegionalText(status.ToString(), _PGS.Language).Message;
								if(status == 101)
								{
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									isSignup = true;
									EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
								}
								else
								{
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
							}
							else if(statusCode == 207)
							{
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							else
							{
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							EtceteraAndroid.hideProgressDialog();
							break;
						// Login filters characters above 255 from all five form fields but
						// validates only the email and password. Spaces are not removed from the
						// email here, so an address containing a space fails RGXEMail and shows
						// 215.
						case "06_Log In":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
							if(CreateProfile.OSKeyboard != null)
								CreateProfile.OSKeyboard.active = false;
							
							for(int i = 0; i < CreateProfile.EMailID.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
								{
									CreateProfile.EMailID = CreateProfile.EMailID.Remove(i, 1);
									i--;
								}
							}
							
							for(int i = 0; i < CreateProfile.Password.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
								{
									CreateProfile.Password = CreateProfile.Password.Remove(i, 1);
									i--;
								}
							}
							
							for(int i = 0; i < CreateProfile.RetypePassword.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
								{
									CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i, 1);
									i--;
								}
							}

							for(int i = 0; i < CreateProfile.FirstName.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]) > 255)
								{
									CreateProfile.FirstName = CreateProfile.FirstName.Remove(i, 1);
									i--;
								}
							}
							
							for(int i = 0; i < CreateProfile.LastName.Length; i++) {
								if(System.Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]) > 255)
								{
									CreateProfile.LastName = CreateProfile.LastName.Remove(i, 1);
									i--;
								}
							}
							
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
							{
								message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
							{
								message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							
							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							if (!RGXPassword.IsMatch(CreateProfile.Password))
							{
								message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
							break;
						
						// Marks this Facebook attempt, then saves, shows a progress dialog, closes
						// any existing session and asks for login with the email read permission.
						// The outcome arrives through FacebookLogInSuccessfull or
						// FacebookLogInFail.
						case "10_FacebookLogin":
								Debug.Log("Facebook Login click");
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
									CreateProfile.OSKeyboard.active = false;
							
								if (!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									break;
								}
							
								isFacebook = true;
								regType = "Facebook";
								_PGS.CurrentProfile.IsPhotoDownloaded = false;
								string[] readPermissions = new string[] { "email"};

								_PGS.SaveLoginInformation();
				                EtceteraAndroid.showProgressDialog(string.Empty, "Loading...");

								FacebookAndroid.logout();
				                FacebookAndroid.loginWithReadPermissions(readPermissions);
								
							
							break;
						// Enters the game as a guest without any server call.
						case "11_RegisterLetter":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
							if(CreateProfile.OSKeyboard != null)
								CreateProfile.OSKeyboard.active = false;
				            EnterTheGame("Guest", "Guest");
							break;
						// Two object names lead here. The email is checked with RGXEMail but
						// without removing spaces. A 207 result from the existence check triggers
						// ForgetPassword and shows that call's text, a 204 shows the existence
						// check's text, and any other code shows nothing.
						case "ForgetPassword":
						case "05_ForgetPassword":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								break;
							}
							data = new Dictionary<string, string>();
							statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							if (statusCode == 207)
							{
							    statusCode = _WebServiceManagerBase.ForgetPassword(CreateProfile.EMailID.Trim());
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								
								EtceteraAndroid.hideProgressDialog();
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								
							}
							else if (statusCode == 204)
							{
								EtceteraAndroid.hideProgressDialog();
				    			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								
							}
							break;
						// Opens a fixed web address in the device browser.
						case "14_GarviZoLogo":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							Application.OpenURL("http://www.studio.example");
							break;
					}
					
				}
			}
		}

		/// <summary>
		/// Has an empty body and is subscribed in Awake and removed in OnDestroy; alert buttons are
		/// acted on in ResendVerification.
		/// </summary>
		void AlertButtonClicked( string button )
		{
		}
		#endregion
		
		#region Class Methods
		/// <summary>
		/// Acts only when isFacebook was set by this screen's Facebook tap. It asks for the profile
		/// fields, including a large picture, and clears the flag so a repeated session event sends
		/// no second request.
		/// </summary>
		void FacebookLogInSuccessfull()
		{
			if (isFacebook)
			{
				GetCustomInfo( HTTPVerb.GET,"id,name,email,first_name,last_name,gender,picture.type(large),languages,work,age_range,birthday");
				isFacebook = false;
			}
		}
		
		/// <summary>
		/// Hides the progress dialog, shows the localized text for 306 and logs the plugin error.
		/// </summary>
		void FacebookLogInFail( P31Error error )
		{
			EtceteraAndroid.hideProgressDialog();
			message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
			Utils.logObject( error );
		}
		
		/// <summary>
		/// GetCustomInfo clears IsFBLoaded before each request, so a true value here means the
		/// profile was already handled and only the dialog is dismissed. On success the reply is
		/// rebuilt into reGenDictionary and read by key; a missing key makes the Dictionary indexer
		/// throw KeyNotFoundException.
		/// </summary>
		void CompletionHandler( string error, object result )
		{
			if(_PGS.IsFBLoaded)
			{
				EtceteraAndroid.hideProgressDialog();
				return;
			}
			if( error != null )
			{
 				message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				MyDebug.LogError( "FB Graph Eroor:"+error );
			}
			else if (!_PGS.IsFBLoaded && regType == "Facebook")
			{
				Dictionary<string, object> dictionary = result as Dictionary<string, object>;
				Dictionary<string, object> reGenDictionary = new Dictionary<string, object>();
				GameEngine.ReGenHashTableData(dictionary, ref reGenDictionary, string.Empty);
	 			firstName = reGenDictionary["first_name"].ToString();
				MyDebug.Log(firstName);
	 			lastName = reGenDictionary["last_name"].ToString();
				email = reGenDictionary["email"].ToString();
				var picture = reGenDictionary["picture"] as Dictionary<string, object>;
				var pictureData = picture["data"] as Dictionary<string, object>;
 				photoURL = pictureData["url"].ToString();

				// The profile is filled and saved before any server call, so it is stored locally
				// even if the server step fails.
				_PGS.CurrentProfile.EMailID = email;
				_PGS.CurrentProfile.FirstName = firstName;
				_PGS.CurrentProfile.LastName = lastName;
				_PGS.CurrentProfile.IsVerified = "Yes";
				_PGS.CurrentProfile.OS = "Android";
				_PGS.CurrentProfile.RegType = "Facebook";
				_PGS.CurrentProfile.UniqueIDs = new List<string>();
				_PGS.CurrentProfile.Status = "LOGIN";
				_PGS.CurrentProfile.PhotoUrl = photoURL;
				_PGS.SaveLoginInformation();
				
				// On 204 a Facebook profile with an empty password is created. Result 101 stamps
				// CreateTime in UTC as day-short month-year and 24-hour time. Both 101 and 207
				// mark Facebook as loaded, show the 106 text and enter the game; any other code
				// shows its own text.
				statusCode = _WebServiceManagerBase.IsUserExists(email);
 				switch (statusCode) {
					case 204:
						statusCode = _WebServiceManagerBase.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
 						message = statusCode.ToString();
  						if(statusCode == 101)
						{
							_PGS.CurrentProfile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
							_PGS.SaveLoginInformation();
						} 
						if (statusCode == 101 || statusCode == 207) {
							_PGS.IsFBLoaded = true;
							message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
							EtceteraAndroid.hideProgressDialog();
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							EnterTheGame(firstName + " " + lastName,email);
							
						}
						else
						{
							message = statusCode.ToString();
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							EtceteraAndroid.hideProgressDialog();
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						}
						break;
					case 207:
						message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
						EtceteraAndroid.hideProgressDialog();
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						EnterTheGame(firstName + " " + lastName,email);
						break;
					default:
						EtceteraAndroid.hideProgressDialog();
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message, "OK!");
						break;
				}
			}
		}

		/// <summary>
		/// Sends the trimmed form email to IsUserExists, and on 207 calls LoginUser with the given
		/// credentials. Login result 100 copies the returned fields into the profile, sets
		/// isFreshLogin, clears isSignup and enters the game; 201 only alerts. Existence result 204
		/// alerts; other codes give no visible response.
		/// </summary>
		void EnterLogin(string email, string password)
		{
			data = new Dictionary<string, string>();

			statusCode = _WebServiceManagerBase.IsUserExists (CreateProfile.EMailID.Trim());
 			message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
			
			switch (statusCode) 
			{
				case 207:
					int status = _WebServiceManagerBase.LoginUser(email, password, ref data);
 					message = MultilingualManager.GetRegionalText(status.ToString(), _PGS.Language).Message;
					if(status == 100)
					{
						// These keys must be present in the LoginUser reply; a missing one makes
						// the indexer throw before the profile is saved.
						_PGS.CurrentProfile.UserID = data["UserID"];
						_PGS.CurrentProfile.EMailID = data["EmailID"];
						_PGS.CurrentProfile.FirstName = data["Firstname"];
						_PGS.CurrentProfile.LastName = data["Lastname"];
						_PGS.CurrentProfile.CreateTime = data["datetime"];
						_PGS.CurrentProfile.IsVerified = data["Verified"];
						_PGS.CurrentProfile.OS = "Android";
						_PGS.CurrentProfile.RegType = "EMail";
						_PGS.CurrentProfile.Status = "LOGIN";
						_PGS.CurrentProfile.UniqueIDs = new List<string>();
						regType = "EMail";
						isFreshLogin = true;
						_PGS.SaveLoginInformation();
						isSignup = false;
			            EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
					}
					else if(status == 201)
					{
						isFreshLogin = false;
						EtceteraAndroid.hideProgressDialog();
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					}
					break;
					
				case 204:
					EtceteraAndroid.hideProgressDialog();
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					break;
			}
		}
		
		/// <summary>
		/// Replacing @ with + only affects the logged id and the "Guest" test; the server calls use
		/// the profile's EMailID. A non-guest entry registers the device when online, then, for
		/// email accounts, checks verification and may return to the login panel instead of loading
		/// the game.
		/// </summary>
		public void EnterTheGame(string displayName, string id)
		{
			id = id.Replace("@", "+");
			
			MyDebug.Log("Enter the game called with ID: " + id);
			
			if (id != "Guest")
			{
			if(GameEngine.IsInternetConnection())
			{
				MyDebug.Log("Check Internet Connect " + id);
				statusCode= _WebServiceManagerBase.RegisterDevice(_PGS.CurrentProfile.EMailID, _PGS.BundleIdentifier, _PGS.DeviceToken, _PGS.MACAddress, _PGS.IPAddress, _PGS.Country, _PGS.Language);
 				MyDebug.Log("Check Internet Connect " + statusCode);
			}
				
			if(_PGS.CurrentProfile.RegType == "EMail")
            {
				int statusIsUser;
				IDictionary<string, string> data = new Dictionary<string, string>();
				// Chooses a status code for the switch below: an unverified account asks
				// IsUserVerified when online; offline it uses 1, and an already verified account
				// uses 120.
				if ((_PGS.CurrentProfile.IsVerified).ToLower() == "no")
				{
					if(GameEngine.IsInternetConnection())
					{
						statusIsUser = _WebServiceManagerBase.IsUserVerified(_PGS.CurrentProfile.EMailID, ref data);
					}
					else
					{
						statusIsUser = 1;
					}
				}
				else
				{
					statusIsUser = 120;
				}
				switch (statusIsUser) {
						case 120:
 							_PGS.CurrentProfile.IsVerified = "Yes";
							_PGS.SaveLoginInformation();
							break;
						// When TimeExceed is "yes", the alert offers OK and Cancel, the profile is
						// logged out and resending is armed; pressing the button then runs
						// ResendVerification. Any other TimeExceed value lets the player continue.
						case 220:
							if ((data["TimeExceed"]).ToLower() == "yes")
							{
								message = MultilingualManager.GetRegionalText("220", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!", "Cancel");
								_PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActiveRecursively(false);
                                LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if(CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								isResendVerification = true;
			       				EtceteraAndroid.hideProgressDialog();
								_PGS.SaveLoginInformation();
								return;
							}
							break;
						// An unverified account with no connection is logged out and sent back to
						// the login panel with no alert, and resending is armed for the next alert
						// press.
						case 1:
								_PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActiveRecursively(false);
                                LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if(CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								isResendVerification = true;
					
			       				EtceteraAndroid.hideProgressDialog();
								_PGS.SaveLoginInformation();
								return;
					
						default:
							break;
					
				}
            }
			
			}
			else
			{
				// A guest gets placeholder names, reg type "Guest" and status "logout".
				_PGS.CurrentProfile.EMailID = "Guest";
				_PGS.CurrentProfile.FirstName = "Guest";
				_PGS.CurrentProfile.LastName = string.Empty;

				_PGS.CurrentProfile.RegType = "Guest";
				_PGS.CurrentProfile.Status = "logout";
			}
			// The welcome text (100) appears only for an email account that is not logged out,
			// came through a fresh password login and was not marked as a sign-up.
			if(_PGS.CurrentProfile.RegType == "EMail" && _PGS.CurrentProfile.Status.ToLower() != "logout" && isFreshLogin && !isSignup)
			{
				string msg = MultilingualManager.GetRegionalText("100", _PGS.Language).Message;
				EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, msg, "OK!");
			}

			MyDebug.Log("Updating Pofile Info"); 
			// Clears the shared form fields and saves before resetting IsProfileChangeCall and
			// calling LoadMainGame, which is always the last step.
			CreateProfile.FirstName = string.Empty;
			CreateProfile.LastName = string.Empty;
			CreateProfile.EMailID = string.Empty;
			CreateProfile.Password = string.Empty;
			CreateProfile.RetypePassword = string.Empty;
			_PGS.SaveLoginInformation();
			MyDebug.Log("Save Login Info"); 

			_PGS.IsProfileChangeCall = false;
			MyDebug.Log("Loading User Info"); 
			_PGS.LoadMainGame();
		}
		
		/// <summary>
		/// Builds a Graph path such as "me?fields=id,name,email". IsFBLoaded is cleared before the
		/// request so that CompletionHandler processes the reply.
		/// </summary>
		void GetCustomInfo (HTTPVerb type, string requireData)
		{
			string path = "me?fields=" + requireData;
			_PGS.IsFBLoaded = false;
			Facebook.instance.graphRequest( path, type, CompletionHandler );
		}

		/// <summary>
		/// ResendVerification hears alert buttons only while this component is enabled.
		/// </summary>
		void OnEnable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
		}
		
		void OnDisable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
		}
		
		void OnDestroy()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
			FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent -= FacebookLogInFail;
		}
		
		/// <summary>
		/// Does nothing unless isResendVerification is armed. On OK or OK! (either case as listed),
		/// with a non-empty profile email, it asks for a resend. 109 and 309 show their text, log
		/// out and show the login panel; other codes clear the form. Any button, Cancel included,
		/// then reaches the final reset, which clears the form, saves, resets the profile flags and
		/// disarms.
		/// </summary>
		void ResendVerification(string text)
		{
			if (isResendVerification)
			{
				if(text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
				{
						if(!(string.IsNullOrEmpty(_PGS.CurrentProfile.EMailID)))
			            {
							int statusResendVer = _WebServiceManagerBase.ResendVerification(_PGS.CurrentProfile.EMailID);
							switch (statusResendVer) {
				            	case 109:
				    				message = MultilingualManager.GetRegionalText("109", _PGS.Language).Message;
				        			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				             		_PGS.CurrentProfile.Status = "logout";
                                    SignUpParent.SetActiveRecursively(false);
                                    LoginParent.SetActiveRecursively(true);
									if (!IsCloseButton)
									{
										if(CloseLogin)
										{
											CloseLogin.SetActiveRecursively(false);
										}
									}
									EtceteraAndroid.hideProgressDialog();
									_PGS.SaveLoginInformation();
									isResendVerification = false;
				           			 break;
				        		case 309:
				        			message = MultilingualManager.GetRegionalText("309", _PGS.Language).Message;
				        			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				            		_PGS.CurrentProfile.Status = "logout";
                                    SignUpParent.SetActiveRecursively(false);
                                    LoginParent.SetActiveRecursively(true);
									if (!IsCloseButton)
									{
										if(CloseLogin)
										{
											CloseLogin.SetActiveRecursively(false);
										}
									}
						    			EtceteraAndroid.hideProgressDialog();
									_PGS.SaveLoginInformation();
									isResendVerification = false;
				        			break;
		        				default:
									CreateProfile.FirstName = string.Empty;
									CreateProfile.LastName = string.Empty;
									CreateProfile.EMailID = string.Empty;
									CreateProfile.Password = string.Empty;
									CreateProfile.RetypePassword = string.Empty;
        							_PGS.SaveLoginInformation();
									_PGS.IsProfileChangeCall = false; 
									_PGS.IsProfileOn = false;
									isResendVerification = false;
						            EtceteraAndroid.hideProgressDialog();
				            		break;
				    		}
			            }
				}
				CreateProfile.FirstName = string.Empty;
				CreateProfile.LastName = string.Empty;
				CreateProfile.EMailID = string.Empty;
				CreateProfile.Password = string.Empty;
				CreateProfile.RetypePassword = string.Empty;
    			_PGS.SaveLoginInformation();
				_PGS.IsProfileChangeCall = false; 
				_PGS.IsProfileOn = false;
				isResendVerification = false;
 				EtceteraAndroid.hideProgressDialog();
			}
		}
		#endregion
			
	}
}
