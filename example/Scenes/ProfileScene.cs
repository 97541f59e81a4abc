// The profile scenes ProfileUI (portrait) and ProfileUILandscape: the login form, the sign-up form and
// ProfileSettings, whose camera ray picks the named objects below.
using UnityEngine;
using static Example.SceneKit;

namespace Example
{
	public static class ProfileScene
	{
		#region Build
		public static void Build()
		{
			// One camera is handed to ProfileSettings and to every CreateProfile field, and each
			// field casts its tap ray from it.
			Camera cam = MakeCamera("Main Camera", "MainCamera", 10);
			GameObject layout = Make("ScreenLayout");
			ProfileSettings settings = Make("ProfileSettings").AddComponent<ProfileSettings>();
			settings.ProfileCam = cam;
			settings.ScreenLayout = layout;
			settings.IsCloseButton = true;
			settings.Badge = Make("Badge", layout, -4, 8.5f);

			// Object names repeat across the two forms (01_Title, EMailField, PasswordField), so a
			// lookup by name has to start from LoginParent or SignUpParent.
			GameObject login = Make("LoginParent", layout);
			settings.LoginParent = login;
			settings.MLLoginTitle = Text("01_Title", login, 0, 8.5f, "Log In");
			settings.CloseLogin = Link("10_CloseButton", login, 4.5f, 8.5f, 1, "X");
			// Field returns the heading text; the typing box sits 0.9 below it.
			settings.MLEMailLIHeading = Field(login, "03_EMailHeading", "E-Mail", 6.5f, "EMailField", "EMailID", cam);
			settings.MLPasswordLIHeading = Field(login, "04_PasswordHeading", "Password", 4.5f, "PasswordField", "Password", cam);
			settings.MLForgetLink = Link("05_ForgetPassword", login, 0, 2.2f, 6, "Forgot password?").GetComponent<TextMesh>();
			settings.MLLoginButton = Link("06_Log In", login, 0, 0.8f, 6, "Log In").GetComponent<TextMesh>();
			settings.MLORText = Text("07_OR", login, 0, -0.5f, "OR");
			// The Facebook login and the logo links are made but not stored in settings.
			Link("10_FacebookLogin", login, 0, -1.8f, 6, "Log in with Facebook");
			settings.MLRegisterLaterButton = Link("11_RegisterLetter", login, 0, -3.3f, 6, "Register later").GetComponent<TextMesh>();
			GameObject note = Link("02_Note", login, 0, -5, 8, "Not a player yet?");
			settings.MLNoteText = note.GetComponent<TextMesh>();
			settings.MLFreeSignupLink = Text("FreeSignup", note, 0, -5.8f, "Sign up for free");
			Link("14_GarviZoLogo", login, 0, -8, 4, "Studio");

			GameObject signUp = Make("SignUpParent", layout);
			settings.SignUpParent = signUp;
			settings.MLSignupTitle = Text("01_Title", signUp, 0, 8.5f, "Create Profile");
			settings.CloseCreateProfile = Link("15_CloseButton", signUp, 4.5f, 8.5f, 1, "X");
			settings.MLFirstNameHeading = Field(signUp, "FirstNameHeading", "First name", 7, "FirstNameField", "FirstName", cam);
			settings.MLLastNameHeading = Field(signUp, "LastNameHeading", "Last name", 5.2f, "LastNameField", "LastName", cam);
			settings.MLEMailSUHeading = Field(signUp, "EMailHeading", "E-Mail", 3.4f, "EMailField", "EMailID", cam);
			settings.MLPasswordSUHeading = Field(signUp, "PasswordHeading", "Password", 1.6f, "PasswordField", "Password", cam);
			settings.MLRetypePasswordSUHeading = Field(signUp, "RetypePasswordHeading", "Retype password", -0.2f, "RetypePasswordField", "RetypePassword", cam);
			settings.MLBackButton = Link("08_Back", signUp, -2.5f, -3, 4, "Back").GetComponent<TextMesh>();
			settings.MLSubmitButton = Link("09_Submit", signUp, 2.5f, -3, 4, "Submit").GetComponent<TextMesh>();
		}

		/// <summary>
		/// A tappable object the form's ray picks by name, showing its label.
		/// </summary>
		static GameObject Link(string name, GameObject parent, float x, float y, float width, string label)
		{
			// The collider box is width wide and 1 tall, and its label is held in a TextMesh on
			// the same object.
			GameObject go = Box(name, parent, x, y, width, 1);
			go.AddComponent<TextMesh>().text = label;
			return go;
		}

		/// <summary>
		/// A form field (CreateProfile) under its heading; answers the heading.
		/// </summary>
		static TextMesh Field(GameObject parent, string headingName, string heading, float y, string name, string fieldName, Camera cam)
		{
			TextMesh text = Text(headingName, parent, 0, y, heading);
			// The box is 8 by 0.8 and sits 0.9 below its heading; a login e-mail heading at 6.5
			// puts its box at 5.6.
			GameObject go = Box(name, parent, 0, y - 0.9f, 8, 0.8f);
			// CreateProfile takes this TextMesh in Start and rewrites it every frame, masking it
			// with asterisks for password fields.
			go.AddComponent<TextMesh>();
			CreateProfile field = go.AddComponent<CreateProfile>();
			// FieldName must be one of the five names CreateProfile switches on, or the field
			// always shows empty. Both forms' e-mail and password fields share the same statics,
			// so text typed in one form appears in the other.
			field.FieldName = fieldName;
			field.ProfileCam = cam;
			return text;
		}
		#endregion
	}
}
