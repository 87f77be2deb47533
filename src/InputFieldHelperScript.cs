/*
 * Deactivates this object's InputField when Submit is released, which ends editing.
 */
using UnityEngine;
using UnityEngine.UI;

//script needed for making inputfield tabbale

public class InputFieldHelperScript : MonoBehaviour {

	private InputField _inputField;
	
	void Start () {
		_inputField = GetComponent<InputField>();
	}	
	
	void Update () 
	{
		if (Input.GetButtonUp("Submit"))
		{
			_inputField.DeactivateInputField();
		}
	}
}
