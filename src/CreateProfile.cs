using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// A text field of the profile form. A tap opens the on-screen keyboard, and what is typed goes
/// into the static named by FieldName (FirstName, LastName, EMailID, Password or RetypePassword),
/// shown in this object's TextMesh with the blinking cursor.
/// </summary>
public class CreateProfile : MonoBehaviour
{
	#region Instance Variables
	public static string FirstName = string.Empty;
	public static string LastName = string.Empty;
	public static string EMailID = string.Empty;
	public static string Password = string.Empty;
	public static string RetypePassword = string.Empty;
	public static bool IsMoveScreen;
	public static TouchScreenKeyboard OSKeyboard;

	// The field the keyboard types into.
	static CreateProfile editField;

	public Camera ProfileCam;
	public string FieldName = string.Empty;

	TextMesh textField;
	Ray ray;
	RaycastHit hit;
	bool isPressed;
	bool isCursor;
	float cursorTime;
	#endregion

	#region MonoBehaviour CallBacks
	void Start()
	{
		textField = GetComponent<TextMesh>();
	}

	void Update()
	{
		if (!_PGS.IsUIAccess)
			return;

		if (Input.GetMouseButtonDown(0))
			isPressed = IsHit();

		if (Input.GetMouseButtonUp(0))
		{
			if (isPressed && IsHit())
			{
				editField = this;
				OSKeyboard = TouchScreenKeyboard.Open(GetValue());
			}
			isPressed = false;
		}

		bool isEditing = editField == this && OSKeyboard != null;
		if (isEditing)
		{
			// Done takes the last text; a keyboard closed by the form (active false) keeps the
			// field as the form left it.
			if (OSKeyboard.active || OSKeyboard.done)
				SetValue(OSKeyboard.text);

			if (!OSKeyboard.active)
			{
				editField = null;
				isEditing = false;
			}
		}

		cursorTime += Time.deltaTime;
		if (cursorTime >= _PGS.CURSOR_SPEED)
		{
			cursorTime = 0;
			isCursor = !isCursor;
		}

		string text = GetValue();
		if (FieldName == "Password" || FieldName == "RetypePassword")
			text = new string('*', text.Length);
		textField.text = (isEditing && isCursor) ? text + _PGS.Cursor : text;
	}
	#endregion

	#region Class Methods
	bool IsHit()
	{
		ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
		return Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject;
	}

	string GetValue()
	{
		switch (FieldName)
		{
			case "FirstName": return FirstName;
			case "LastName": return LastName;
			case "EMailID": return EMailID;
			case "Password": return Password;
			case "RetypePassword": return RetypePassword;
		}
		return string.Empty;
	}

	void SetValue(string value)
	{
		switch (FieldName)
		{
			case "FirstName": FirstName = value; break;
			case "LastName": LastName = value; break;
			case "EMailID": EMailID = value; break;
			case "Password": Password = value; break;
			case "RetypePassword": RetypePassword = value; break;
		}
	}
	#endregion
}
