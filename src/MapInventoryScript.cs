/*
 * The map item: examining or using it hides the inventory, sets gotMap and sawMap, and shows the
 * MapOverlay resource. The public Map...HotSpot methods are per-location handlers. Each Examine
 * handler queues one or more display strings through FunctionCalls. Each Interact handler sets
 * usedMap, clears the overlay and loads one fixed level, unless that level or level 29 is already
 * loaded. They share the static ObjectInteractive.theCalls, and most of them fill it from the
 * PersistentTag object when it is null. Only six locations have an Interact handler; the
 * bird-named hotspots only show text.
 */
using UnityEngine;

public class MapInventoryScript : GeneralInventoryScript 
{
	// To be on the safe side for now, do it at start as well
	public void Start()
	{
		// Start runs the lookup only while theCalls is still null. It also keeps the found object
		// in ObjectInteractive.persist, which no other method here sets. theCalls stays null if no
		// PersistentTag object exists.
		if (ObjectInteractive.theCalls == null)
		{
			ObjectInteractive.persist = GameObject.FindGameObjectWithTag("PersistentTag");
			if (ObjectInteractive.persist !=null)
			{
				ObjectInteractive.theCalls = ObjectInteractive.persist.GetComponent<FunctionCalls>();
			}
		}
	}
	
	/// <summary>
	/// Examine and Interact do the same work, except that Interact first resets the active
	/// inventory item. Both set the flags only when FunctionCalls is found, but show MapOverlay in
	/// either case.
	/// </summary>
	public override void Examine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
			// Both gotMap and sawMap are set on every opening, so viewing the map marks it as
			// obtained whatever the flags held before.
			ObjectInteractive.theCalls.SetFlag("gotMap", true);
			ObjectInteractive.theCalls.SetFlag("sawMap", true);
		}
		NCGUI.LoadAndShowOverlayFromResources("MapOverlay");
	}
	
	public override void Interact()
	{
		ResetActiveItemInInventory();
		
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		if (ObjectInteractive.theCalls != null)
		{
			ObjectInteractive.theCalls.HideInventory();
			ObjectInteractive.theCalls.SetFlag("gotMap", true); 
			ObjectInteractive.theCalls.SetFlag("sawMap", true);
		}		
		NCGUI.LoadAndShowOverlayFromResources("MapOverlay");	
	}
	
	
	
	/// <summary>
	/// ALL THE STUFF FOR THE MAP STARTS HERE ON
	/// </summary>
	
	public void MapChamberHotSpotExamine()
	{
		// Unlike the other hotspot handlers, this one does no lookup of its own. It needs
		// ObjectInteractive.theCalls to have been set already, for example by Start, Examine or
		// Interact.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4905);
	}
	
	public void MapChamberHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		
		// The current level is read first so the hotspot can refuse to travel where the player
		// already is. For example, with level 16 loaded the Chamber hotspot does nothing. From
		// level 7 it sets usedMap, clears the overlay and loads 16.
		int level = PersistentScript.GetLoadedLevel();
		
		// Level 29 blocks every destination on this map: all six Interact handlers test for it, so
		// none of them travels while 29 is loaded.
		if((ObjectInteractive.theCalls != null) && (level != 16) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			// usedMap is set only when travel actually goes ahead, never on a refused click.
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			// The overlay is cleared before the load is requested. Each of the other travel
			// handlers keeps this same order with its own level number.
			ObjectInteractive.theCalls.DoLevelLoad(16);
		}
	}
	
	public void MapChinatownHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		// Text goes through the FunctionCalls queue rather than the inherited
		// QueueDisplayStringWithNumber, as in every hotspot handler here.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4907);
	}
	
	public void MapChinatownHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		
		int level = PersistentScript.GetLoadedLevel();
		
		// Chinatown follows the Chamber rule with destination 22: with 22 or 29 loaded, nothing is
		// set, cleared or loaded.
		if((ObjectInteractive.theCalls != null) && (level != 22) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			ObjectInteractive.theCalls.DoLevelLoad(22);
		}
	}
	
	public void MapPromenadeHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		// Queues the single string 4904 for the Promenade hotspot.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4904);
	}
	
	public void MapPromenadeHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		
		int level = PersistentScript.GetLoadedLevel();
		
		// Promenade follows the same rule with destination 11. Clicking it while level 11 is
		// loaded leaves usedMap and the overlay untouched.
		if((ObjectInteractive.theCalls != null) && (level != 11) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			
			// Fix for the eldorado
			if(PersistentScript.GetLoadedLevel() != 29)
			{
				ObjectInteractive.theCalls.DoLevelLoad(11);
			}
		}
	}
	
	public void MapShantyHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		// Queues the single string 4906 for the Shanty hotspot.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4906);
	}
	
	public void MapShantyHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		
		int level = PersistentScript.GetLoadedLevel();
		
		// Shanty follows the same rule with destination 17. From any level other than 17 or 29, it
		// sets usedMap, clears the overlay and loads 17.
		if((ObjectInteractive.theCalls != null)  && (level != 17) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			
			// Fix for the eldorado
			if(PersistentScript.GetLoadedLevel() != 29)
			{
				ObjectInteractive.theCalls.DoLevelLoad(17);
			}
		}
	}
	
	public void MapVogelHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		// Queues the single string 4902 for the Vogel hotspot.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4902);
	}
	
	public void MapVogelHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		
		int level = PersistentScript.GetLoadedLevel();
		
		// Vogel follows the same rule with destination 7.
		if((ObjectInteractive.theCalls != null)  && (level != 7) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			
			// Fix for the eldorado
			if(PersistentScript.GetLoadedLevel() != 29)
			{
				ObjectInteractive.theCalls.DoLevelLoad(7);
			}
		}
	}
	
	public void MapHarbourHotSpotExamine()
	{
		
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		// Queues the single string 4903 for the Harbour hotspot.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4903);
	}
	
	public void MapHarbourHotSpotInteract()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}	
		
		int level = PersistentScript.GetLoadedLevel();
		
		// Harbour follows the same rule with destination 9. With 9 or 29 loaded, the click does
		// nothing at all.
		if((ObjectInteractive.theCalls != null)  && (level != 9) && (level != 29))
		{   // To make sure that nobody uses the map again, if he is already there
			ObjectInteractive.theCalls.SetFlag("usedMap", true);
			NCGUI.ClearOverlay(false);
			
			// Fix for the eldorado
			if(PersistentScript.GetLoadedLevel() != 29)
			{
				ObjectInteractive.theCalls.DoLevelLoad(9);
			}
		}
	}
	
	
	/// <summary>
	/// The bird-named hotspots have Examine handlers only, so they never change flags or levels.
	/// Each queues its strings in ascending order; Coot, for example, queues 4890 through 4894,
	/// five strings in all.
	/// </summary>
	public void MapFlamingoHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4887);
	}
	
	public void MapPtarmiganHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4888);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4889);	
	}
	
	public void MapCootHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4890);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4891);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4892);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4893);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4894);	
	}
	
	public void MapAlbatrosHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4895);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4896);	
	}
	
	public void MapPuffinHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4898);	 
	}
	
	public void MapSpoonbeakHotSpotExamine()
	{
		if (ObjectInteractive.theCalls == null)
		{
			GameObject theOneK = GameObject.FindGameObjectWithTag("PersistentTag");
			ObjectInteractive.theCalls = theOneK.GetComponent<FunctionCalls>();
		}
		// Spoonbeak queues three strings, 4899, 4900 and 4901, in that order.
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4899);	
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4900);
		ObjectInteractive.theCalls.QueueDisplayStringWithNumber(4901);	 
	}
}
