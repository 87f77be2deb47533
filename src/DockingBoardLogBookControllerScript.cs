/*
 * Drives a three-page log book. The current page is kept in the setting currentLogBookPage through
 * the FunctionCalls component on the object tagged PersistentTag, so the book reopens on that
 * page. Start reads the setting, and for page 2 or 3 it fires the trigger that flips from the
 * first page straight to that page and plays the paper sound. GotoOne, GotoTwo and GotoThree
 * record a page and play the sound. InspectOne, InspectTwo and InspectThree queue text 5006, 5007
 * or 5008. When a joystick is found, Start and the Goto methods move UI selection to that page's
 * assigned object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DockingBoardLogBookControllerScript : MonoBehaviour 
{

	/// <summary>
	/// The objects that get UI focus for each page when a joystick is present. Any of them may be
	/// left unassigned, which skips the selection.
	/// </summary>
	public GameObject selectedForFirstPage;
	public GameObject selectedForSecondPage;
	public GameObject selectedForThirdPage;

	void Start()
	{
		//go find out what the last selected thing was...
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		// Each method here uses the tagged object and its FunctionCalls without a null check, so
		// both must exist in the scene.
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		int thePage = theCalls.GetValueForSetting ("currentLogBookPage");
		// A page of 1 or lower selects the first-page object. A value above 3 passes this test but
		// matches neither branch, so no trigger fires and nothing is selected.
		if (thePage > 1) 
		{
			Animator theAnimator = gameObject.GetComponent<Animator>();
			// Without an Animator, pages 2 and 3 get no trigger, no sound and no selection change.
			if(theAnimator)
			{
				if (thePage == 2)
				{
					theAnimator.SetTrigger (Animator.StringToHash ("tPageZeroToTwo"));
					theCalls.DoSound("paper");
					if(NCConsoleInputModule.JoysticksFound() && selectedForSecondPage)
					{
						EventSystem.current.SetSelectedGameObject (selectedForSecondPage);
					}
				}
				else if (thePage == 3)
				{
					theAnimator.SetTrigger (Animator.StringToHash ("tPageZeroToThree"));
					theCalls.DoSound("paper");
					if(NCConsoleInputModule.JoysticksFound() && selectedForThirdPage)
					{
						EventSystem.current.SetSelectedGameObject (selectedForThirdPage);
					}
				}
			}
		}
		else if(NCConsoleInputModule.JoysticksFound() && selectedForFirstPage)
		{
			EventSystem.current.SetSelectedGameObject (selectedForFirstPage);
		}
	}

	public void GotoOne()
	{
		//tell the game i'm on one
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		// Only the setting, the sound and the selection change here. No animator trigger is fired
		// by GotoOne, GotoTwo or GotoThree.
		theCalls.SetValueForSetting ("currentLogBookPage", 1);
		theCalls.DoSound("paper");
		if(NCConsoleInputModule.JoysticksFound() && selectedForFirstPage)
		{
			EventSystem.current.SetSelectedGameObject (selectedForFirstPage);
		}
		
	}
	public void GotoTwo()
	{
		//tell the game i'm on two
		
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		theCalls.SetValueForSetting ("currentLogBookPage", 2);
		theCalls.DoSound("paper");
		if(NCConsoleInputModule.JoysticksFound() && selectedForSecondPage)
		{
			EventSystem.current.SetSelectedGameObject (selectedForSecondPage);
		}
	}
	public void GotoThree()
	{
		//tell the game i'm on three
		
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		theCalls.SetValueForSetting ("currentLogBookPage", 3);
		theCalls.DoSound("paper");
		if(NCConsoleInputModule.JoysticksFound() && selectedForThirdPage)
		{
			EventSystem.current.SetSelectedGameObject (selectedForThirdPage);
		}
	}
	public void InspectOne()
	{
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		// InspectOne, InspectTwo and InspectThree differ only in the text number they queue.
		theCalls.QueueDisplayStringWithNumber(5006);
	}
	public void InspectTwo()
	{
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		theCalls.QueueDisplayStringWithNumber(5007);
	}
	public void InspectThree()
	{
		GameObject thePersistentObject = GameObject.FindGameObjectWithTag ("PersistentTag");
		FunctionCalls theCalls = thePersistentObject.GetComponent<FunctionCalls>();
		
		theCalls.QueueDisplayStringWithNumber(5008);
	}
}
