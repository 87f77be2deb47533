/*
 * Examining the locket shows the Closeup Locket New overlay once the knowsLocket flag is set, and
 * otherwise queues display string 2624. OpenLocket and DismissLocket pass the request on to the
 * VolcanoCraterBG component of the object returned by FunctionCalls.FindBackgroundObject. They
 * call that component's OpenLocket or CloseLocket. Each method fills ObjectInteractive.theCalls
 * from the PersistentTag object only when it is null. It skips the lookup when no such object is
 * found.
 */
using UnityEngine;

public class LocketInventoryScript : GeneralInventoryScript 
{		
	public override void Examine()		
	{
		// Until knowsLocket is set, the inventory stays visible and the player gets only the
		// queued text.
		if (GetFlag("knowsLocket"))
		{
			if (ObjectInteractive.theCalls == null)
			{
				GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
				if(theOneK)
				{
					ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
				}
			}
			if (ObjectInteractive.theCalls != null)
			{
				ObjectInteractive.theCalls.HideInventory();
			}			
			
			NCGUI.LoadAndShowOverlayFromResources("Closeup Locket New");
		}
		else 
		{
			QueueDisplayStringWithNumber(2624);
		}
	}

	public void OpenLocket()
	{
		if (ObjectInteractive.theCalls ==null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			if(theOneK)
			{
				ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
			}	
		}
		if (ObjectInteractive.theCalls != null)
		{
			// If no background object is returned, neither call reaches VolcanoCraterBG and the
			// locket state is left alone.
			GameObject theBackground = ObjectInteractive.theCalls.FindBackgroundObject();
			if (theBackground)
			{
				VolcanoCraterBG theBGScript = theBackground.GetComponent<VolcanoCraterBG>();
				theBGScript.OpenLocket();
			}
		}
	}

	public void DismissLocket()
	{
		if (ObjectInteractive.theCalls ==null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			if(theOneK)
			{
				ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
			}	
		}
		if (ObjectInteractive.theCalls != null)
		{
			GameObject theBackground = ObjectInteractive.theCalls.FindBackgroundObject();
			if (theBackground)
			{
				VolcanoCraterBG theBGScript = theBackground.GetComponent<VolcanoCraterBG>();
				if (theBGScript)
				{
					theBGScript.CloseLocket();
				}
			}
		}
	}
}
