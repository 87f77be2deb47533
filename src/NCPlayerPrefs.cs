/*
 * Keeps a game's progress in Unity PlayerPrefs under plain keys and copies it into and out of 128
 * numbered save slots. The Set methods record each key in one of three static lists (float, int,
 * string) and mirror that list into a "preflistdump" key, which CheckForInit reads back once per
 * initialised cycle. SaveGame picks a slot by name, stores the inventory and level, then
 * WriteDataUsingKeys copies every listed plain value to a slot-prefixed key made by FormKey,
 * together with the key lists. LoadGame clears the plain values through PurgeActiveData, and
 * ReadDataUsingKeys copies the slot's values back. CurrentSlotTarget is the shared state that
 * decides which slot FormKey addresses, so it must be set before either copy runs.
 */
using UnityEngine;
// ReSharper disable once CheckNamespace
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A simple class to let the game save and load a slot-based file format.
/// Uses PlayerPrefs.
/// </summary>
public class NCPlayerPrefs
{
	/// <summary>
	/// Number of save slots, so slot indices run 0 to 127; every slot scan and the clamp in
	/// SetSlotByIndex use this bound.
	/// </summary>
	private const int MaxSlots = 128;
	/// <summary>
	/// Set to the platform's path separator right before each screenshot path is built, so its
	/// initial empty value never reaches a path.
	/// </summary>
	private static string directorySeparator = string.Empty;
	public static string SaveScreenShotPath = "sav";

	/// <summary>
	/// Item count of each key list at its last dump (0 float, 1 int, 2 string). StoreCurrentKeylist
	/// skips rewriting a dump while the list's count still matches, and ReadDataUsingKeys resets
	/// all three to 0 so that the next store always writes.
	/// </summary>
	private static int count0 = 0;
	private static int count1 = 0;
	private static int count2 = 0;

	//Called when a saved game has been chosen to save to.
	public static void SaveGame( string name, string asname, Texture2D thumb )
	{
		// Restores the key lists from their dumps if needed, because WriteDataUsingKeys below
		// copies only the keys those lists hold.
		CheckForInit();

		//Find both
		//the first non-filled save slot, and
		//the save slot with the matching name. 
		int firstEmptySlot = -1;
		int firstMatchingName = -1;

		// Each slot is read through its NNAM name and its NWRI counter; a counter above zero means
		// the slot is filled.
		for( int i = 0; i < MaxSlots; i++ )
		{
			var storedName = PlayerPrefs.GetString( "NNAM" + i, "Unnamed Save " + i );
			var thisWritten = PlayerPrefs.GetInt( "NWRI" + i, 0 );
			//We've got a filled slot
			if( thisWritten > 0 )
			{
				// A written slot with the same name wins and ends the scan. Otherwise the scan
				// runs to the end, so a later match beats an earlier empty slot. Example: slots 0
				// "A" and 1 "B" written, slot 2 empty; saving "B" picks 1, and saving "C" picks 2.
				if( storedName == name )
				{
					firstMatchingName = i;
					break;
				}
				continue;
			}
			// Only the lowest empty slot is kept.
			if( firstEmptySlot >= 0 )
			{
				continue;
			}
			firstEmptySlot = i;
		}

		// When all 128 slots are written and none is named `name`, the method returns without
		// saving anything.
		if( firstEmptySlot == -1 && firstMatchingName == -1 )
		{
			return;
		}

		if( firstMatchingName > -1 )
		{
			CurrentSlotTarget = firstMatchingName;
		}
		else
		{
			CurrentSlotTarget = firstEmptySlot;
		}
		// The slot is labelled with asname, so overwriting a slot matched by name can also rename
		// it.
		PlayerPrefs.SetString( "NNAM" + CurrentSlotTarget, asname );

		// Raising NWRI marks the slot as filled for GetWrittenSaves and GetSaveIDByName.
		IncrementWritten();
		// Inventory and level go through the tracked setters, so their keys are in the lists when
		// WriteDataUsingKeys copies them into the slot.
		InventoryWrite();
		SetInt( "levelToLoad", PersistentScript.GetLoadedLevel() );


		// Has to run after CurrentSlotTarget is assigned, because FormKey prefixes every copied
		// key with it.
		WriteDataUsingKeys();
		if( thumb )
		{
			// The PNG is written to persistentDataPath/SAV<slot>, the same path GetPreviewImage
			// reads. A write failure is only logged, and the rest of the save still goes ahead.
			var png = thumb.EncodeToPNG();
			try
			{
			    directorySeparator  = System.IO.Path.DirectorySeparatorChar.ToString();
				string filePath = Application.persistentDataPath + directorySeparator + "SAV" + CurrentSlotTarget;
				System.IO.File.WriteAllBytes( filePath, png );
			}
			catch
			{
				Debug.LogError( "Screenshot save failed" );
			}
		}
		// Time scale goes back to normal, then Save flushes every PlayerPrefs write made above.
		Time.timeScale = 1f;
		PlayerPrefs.Save();
		// On mobile the loading indicator is stopped and a 2-second fade is started.
		if( PersistentScript.MobilePlatform )
		{
			NCGUI.StopLoadingIndicator();
			NCGUI.StartTransition( NCGUI.TransitionTypes.fade, 2f, false );
		}
	}

	/// <summary>
	/// Serialises the inventory as each item followed by '|'; items Key and Map give "Key|Map|". It
	/// is stored through SetString, so InventoryState joins the tracked string keys and is copied
	/// into the slot. A null item list writes nothing. PostLoadInventoryRestore reads this format.
	/// </summary>
	public static void InventoryWrite()
	{
		var collected = Inventory.StaticGetItems();
		if( collected != null )
		{
			var total = string.Empty;
			foreach( var c in collected )
			{
				total += c + '|';
			}
			SetString( "InventoryState", total );
		}
	}

	/// <summary>
	/// Loads the thumbnail that SaveGame wrote for slot id from persistentDataPath/SAV&lt;id&gt;.
	/// </summary>
	internal static Texture2D GetPreviewImage( int id )
	{
		directorySeparator  = System.IO.Path.DirectorySeparatorChar.ToString();
		string filePath = Application.persistentDataPath + directorySeparator + "SAV" + id;
		return NCGUI.LoadPNG( filePath );
	}

	/// <summary>
	/// Starts a fresh game: shows Blackout2, wipes the active keys and their lists, sets the level
	/// counters to 0, marks the start menu as seen, flushes, and then loads level 0 through
	/// ContinueGame.
	/// </summary>
	internal static void TriggerNewGame()
	{
		//unfade out blackout2(sadly, this is necessary in early levels)
		var gfx = GameObject.Find( "Blackout2" );
		if( gfx )
		{
			var sr = gfx.GetComponent<SpriteRenderer>();
			if( sr )
			{
				// Opaque white with the renderer enabled, so the sprite is fully shown.
				sr.color = new Color( 1f, 1f, 1f, 1f );
				sr.enabled = true;
			}
		}
		CheckForInit();

		// The static settings and the PersistentSettings object are dropped before the purge, in
		// the same order LoadGame uses.
		PersistentScript.ClearGameSettingsStatic();
		var go = GameObject.Find( "PersistentSettings" );
		if( go )
		{
			GameObject.Destroy( go );
		}

		PurgeActiveData();

		// levelToLoad is written raw and stays out of the key lists. currentLevel goes through
		// SetInt, so it enters the int list that later saves copy.
		PlayerPrefs.SetInt( "levelToLoad", 0 );
		SetInt( "currentLevel", 0 );
		PlayerPrefs.SetInt( "currentLevel", 0 );
		PlayerPrefs.SetInt( "startMenuSeen", 1 );

		PlayerPrefs.Save();

		ContinueGame();
	}

	/// <summary>
	/// Resets the time scale, removes GUI objects and pending overlay sequences, sets doingRestart
	/// to 1, and loads level 0.
	/// </summary>
	internal static void ContinueGame()
	{
		Time.timeScale = 1f;
		NCGUI.DeleteObjects();
		NCGUIOverlay.ClearPendingSequences();
		PlayerPrefs.SetInt( "doingRestart", 1 );
		PersistentScript.LoadTheLevel( 0 );
	}

	/// <summary>
	/// Runs Loader on the LoadingSceneScript of the object tagged BackgroundTag; if either the
	/// object or the component is missing, nothing happens.
	/// </summary>
	public static void InvokeLoader()
	{
		var go = GameObject.FindGameObjectWithTag( "BackgroundTag" );
		if( go )
		{
			var lss = go.GetComponent<LoadingSceneScript>();
			if( lss )
			{
				lss.Loader();
			}
		}
	}

	//Called when a saved game has been chosen to load.
	public static void LoadGame( string name )
	{
		CheckForInit();

		// Lowest written slot whose name matches, or -1 when no written slot has this name.
		var id = GetSaveIDByName( name );
		CurrentSlotTarget = id;

	    // The purge has to come before ReadDataUsingKeys. It deletes the current plain keys and
	    // empties the lists, so only the chosen slot's keys are rebuilt. It also leaves
	    // Initialised false and the dumps empty.
	    PurgeActiveData();
		PersistentScript.ClearGameSettingsStatic();
		var go = GameObject.Find( "PersistentSettings" );
		if( go )
		{
			GameObject.Destroy( go );
		}

		// Refills the lists from the slot's stored key lists and copies each slot value back to
		// its plain key.
		ReadDataUsingKeys();


		PlayerPrefs.Save();
		Time.timeScale = 1f;
		// These flags are written raw, outside the key lists, so the seen-key loop in
		// PurgeActiveData does not delete them.
		PlayerPrefs.SetInt( "justLoading", 1 );
		PlayerPrefs.SetInt( "startMenuSeen", 1 );
		PlayerPrefs.SetInt( "ContinueGamePossible", 1 );
		if( PersistentScript.MobilePlatform )
		{
			NCGUI.StopLoadingIndicator();
		}
		// Clears overlays, limbo and GUI objects before level 0 is loaded, as ContinueGame does.
		NCGUIOverlay.ClearPendingSequences();
		NCGUI.PurgeOverlayLimbo();
		NCGUI.DeleteObjects();
		PersistentScript.LoadTheLevel( 0 );
	}

	/// <summary>
	/// Runs the same teardown as the end of LoadGame and then loads level 0, without restoring any
	/// slot.
	/// </summary>
	public void LoadZero()
	{
		NCGUIOverlay.ClearPendingSequences();
		NCGUI.PurgeOverlayLimbo();
		NCGUI.DeleteObjects();
		PersistentScript.LoadTheLevel( 0 );
	}

	/// <summary>
	/// Rebuilds the inventory from the "a|b|" string. "Key|Map|" splits into Key, Map and an empty
	/// piece; the empty piece is skipped, so two items are added. The raw key is cleared
	/// afterwards, so a second call adds nothing.
	/// </summary>
	public static void PostLoadInventoryRestore()
	{
		var stored = PlayerPrefs.GetString( "InventoryState", string.Empty );
		if( stored.Length > 0 )
		{
			foreach( var i in stored.Split( '|' ) )
			{
				if( i.Length > 0 )
				{
					Inventory.StaticAddObjectByName( i, false );
				}
			}
		}
		PlayerPrefs.SetString( "InventoryState", string.Empty );
	}

	public static void PurgeActiveData()
	{
		// Deletes every plain key named in the three lists, then empties the lists.
		foreach( var seenIntKey in seenIntKeys)
		{
			PlayerPrefs.DeleteKey( seenIntKey );
		}
		foreach( var seenStringKey in seenStringKeys )
		{
			PlayerPrefs.DeleteKey( seenStringKey );
		}
		foreach( var seenFloatKey in seenFloatKeys )
		{
			PlayerPrefs.DeleteKey( seenFloatKey );
		}
		seenFloatKeys.Clear();
		seenStringKeys.Clear();
		seenIntKeys.Clear();
		// On desktop StuckInCrate is set just before the HasKey check, so ForcePurgePrefs always
		// runs there. On mobile it runs only if the key already exists. StuckInCrate is itself in
		// possibleValues, so the force purge removes it again.
		if( !PersistentScript.MobilePlatform )
		{
			PlayerPrefs.SetInt( "StuckInCrate", 1 );
		}

		//Towards the end, to purge old format legacy saves.
		if( PlayerPrefs.HasKey( "StuckInCrate" ) )
		{
			ForcePurgePrefs();
		}

		PlayerPrefs.SetString( "InventoryState", string.Empty );

		// With the dumps emptied and Initialised false, the next CheckForInit finds dumps shorter
		// than two characters and leaves the in-memory lists as they are.
		PlayerPrefs.SetString( "preflistdump0", string.Empty );
		PlayerPrefs.SetString( "preflistdump1", string.Empty );
		PlayerPrefs.SetString( "preflistdump2", string.Empty );
		Inventory.StaticRemoveAllObjects();
		PlayerPrefs.Save();
		Initialised = false;
	}

	/// <summary>
	/// Deletes each key of the fixed possibleValues list that exists; keys outside that list are
	/// untouched.
	/// </summary>
	public static void ForcePurgePrefs()
	{
		foreach( var s in possibleValues )
		{
			if( PlayerPrefs.HasKey( s ) )
			{
				PlayerPrefs.DeleteKey( s );
			}
		}
	}

	/// <summary>
	/// Removes the key from whichever lists hold it. The setters call this before adding, so
	/// setting a key with a new type moves it into that type's list instead of leaving it in the
	/// old one.
	/// </summary>
	private static void PurgeSeenKey( string key )
	{
		if( seenIntKeys.Contains( key ) )
		{
			seenIntKeys.Remove( key );
		}
		if( seenStringKeys.Contains( key ) )
		{
			seenStringKeys.Remove( key );
		}
		if( seenFloatKeys.Contains( key ) )
		{
			seenFloatKeys.Remove( key );
		}
	}

	private static void ReadDataUsingKeys()
	{
		//reset the dump
		count0 = 0;
		// Zeroed counts make the next StoreCurrentKeylist for each list rewrite its dump, whatever
		// the list length.
		count1 = 0;
		count2 = 0;
		// Slot key lists, such as "NCP2|NCINRK" for slot 2, as stored by WriteDataUsingKeys.
		var strl = PlayerPrefs.GetString( FormKey( "NCSTRK" ), string.Empty );
		var fltl = PlayerPrefs.GetString( FormKey( "NCFLRK" ), string.Empty );
		var intl = PlayerPrefs.GetString( FormKey( "NCINRK" ), string.Empty );
		//see if this is an old save with no keylist
		if( strl.Length==0 && fltl.Length==0 && intl.Length==0 )
		{
			//this is a legacy save probably
			strl = PlayerPrefs.GetString( "NCSTRK", string.Empty );
			fltl = PlayerPrefs.GetString( "NCFLRK", string.Empty );
			intl = PlayerPrefs.GetString( "NCINRK", string.Empty );
		}

		//now we have keys, we can still do the prefs remnant stored key system
		var sections = intl.Split( '|' );
		foreach( var s in sections )
		{
			if( s.Length > 0 && !seenIntKeys.Contains( s ) )
			{
				seenIntKeys.Add( s );
			}
		}
		sections = strl.Split( '|' );
		foreach( var s in sections )
		{
			if( s.Length > 0 && !seenStringKeys.Contains( s ) )
			{
				seenStringKeys.Add( s );
			}
		}
		sections = fltl.Split( '|' );
		foreach( var s in sections )
		{
			if( s.Length > 0 && !seenFloatKeys.Contains( s ) )
			{
				seenFloatKeys.Add( s );
			}
		}

		//Integers
		foreach( var seenIntKey in seenIntKeys )
		{
			// Copies slot values to plain keys. Example: in slot 2 with int key doorOpen, the
			// value at "NCP2|doorOpen" is written to "doorOpen". A value missing from the slot
			// reads as 0, "" or 0f and is still written.
			if( seenIntKey.Length > 0 )
			{
				var temp = PlayerPrefs.GetInt( FormKey( seenIntKey ) );
				PlayerPrefs.SetInt( seenIntKey, temp );
			}
		}
		//strings
		foreach( var seenStringKey in seenStringKeys )
		{
			if( seenStringKey.Length > 0 )
			{
				var temp = PlayerPrefs.GetString( FormKey( seenStringKey ) );
				PlayerPrefs.SetString( seenStringKey, temp );
			}
		}
		//floats
		foreach( var seenFloatKey in seenFloatKeys )
		{
			if( seenFloatKey.Length > 0 )
			{
				var temp = PlayerPrefs.GetFloat( FormKey( seenFloatKey ) );
				PlayerPrefs.SetFloat( seenFloatKey, temp );
			}
		}
	}

	private static void WriteDataUsingKeys()
	{
		//Integers
		var intl = string.Empty;
		foreach( var seenIntKey in seenIntKeys )
		{
			// Builds the key list as "k1|k2|", the format ReadDataUsingKeys splits.
			intl += seenIntKey + '|';
			//formKey replaces non-formkeys.
			var temp = PlayerPrefs.GetInt( seenIntKey );
			// Overwrites this slot's earlier value for the key with the current plain value; a
			// missing plain key is copied as 0.
			PlayerPrefs.SetInt( FormKey( seenIntKey ), temp );
		}
		//strings
		var strl = string.Empty;
		foreach( var seenStringKey in seenStringKeys )
		{
			strl += seenStringKey + '|';
			//formKey replaces non-formkeys.
			var temp = PlayerPrefs.GetString( seenStringKey );
			PlayerPrefs.SetString( FormKey( seenStringKey ), temp );
		}
		//floats
		var fltl = string.Empty;
		foreach( var seenFloatKey in seenFloatKeys )
		{
			fltl += seenFloatKey + '|';
			var temp = PlayerPrefs.GetFloat( seenFloatKey );
			PlayerPrefs.SetFloat( FormKey( seenFloatKey ), temp );
		}

		//store the keylist itself
		PlayerPrefs.SetString( FormKey( "NCSTRK" ), strl );
		PlayerPrefs.SetString( FormKey( "NCFLRK" ), fltl );
		PlayerPrefs.SetString( FormKey( "NCINRK" ), intl );
	}

	/// <summary>
	/// Returns the names of written slots, highest slot first. With slots 0 and 3 written the
	/// result is [name of 3, name of 0]. A written slot without a name shows as "Unnamed Save
	/// &lt;i&gt;".
	/// </summary>
	public static string[] GetWrittenSaves()
	{
		var savedGames = new List<string>();
		for( int i = MaxSlots; i > 0; i-- )
		{
			var storedName = PlayerPrefs.GetString( "NNAM" + ( i - 1 ), "Unnamed Save " + ( i - 1 ) );
			var written = PlayerPrefs.GetInt( "NWRI" + ( i - 1 ), 0 );
			if( written > 0 )
			{
				savedGames.Add( storedName );
			}
		}
		return savedGames.ToArray();
	}

	/// <summary>
	/// Writes only the name. The slot's written counter is unchanged and the index is not
	/// range-checked.
	/// </summary>
	public static void SetSaveSlotName( int slot, string name )
	{
		var saveName = "NNAM" + slot;
		PlayerPrefs.SetString( saveName, name );
	}

	//Prefs marks a slot as filled if its count is >0
	private static void IncrementWritten()
	{
		// Does nothing while no slot is chosen (-1). Each save to a slot adds one, so three saves
		// leave 3.
		if( CurrentSlotTarget < 0 )
		{
			return;
		}
		var saveName = "NWRI" + CurrentSlotTarget;
		var curVal = PlayerPrefs.GetInt( saveName, 0 );
		PlayerPrefs.SetInt( saveName, curVal + 1 );
	}

	/// <summary>
	/// Setting the counter to 0 makes the scans treat the slot as empty; its NCP-prefixed data keys
	/// stay in PlayerPrefs.
	/// </summary>
	private static void ResetWritten()
	{
		if( CurrentSlotTarget < 0 )
		{
			return;
		}
		var saveName = "NWRI" + CurrentSlotTarget;
		PlayerPrefs.SetInt( saveName, 0 );
	}

	/// <summary>
	/// Clamps into 0..127, so -5 becomes 0 and 200 becomes 127.
	/// </summary>
	public static void SetSlotByIndex( int i )
	{
		if( i < 0 )
		{
			i = 0;
		}
		if( i >= MaxSlots )
		{
			i = ( MaxSlots - 1 );
		}
		CurrentSlotTarget = i;
	}

	//Forms a version of the given key that belongs to the current slot only.
	//The per-slot key lists are stored under the formed keys NCSTRK, NCFLRK and NCINRK.
	private static string FormKey( string key )
	{
		//so this will look like NCP2|keyname
		return "NCP" + CurrentSlotTarget + '|' + key;
	}

	/// <summary>
	/// The getters read the plain active key, not the slot copy, and return dv when it is absent.
	/// </summary>
	public static float GetFloat( string key, float dv = 0 )
	{
		CheckForInit();
		return PlayerPrefs.GetFloat( key, dv );
	}

	public static int GetInt( string key, int dv = 0 )
	{
		CheckForInit();
		return PlayerPrefs.GetInt( key, dv );
	}

	public static string GetString( string key, string dv = "" )
	{
		CheckForInit();
		return PlayerPrefs.GetString( key, dv );
	}

	/// <summary>
	/// Unlike the getters, this checks the slot-prefixed key, so it reports what the current slot
	/// holds from its last save.
	/// </summary>
	public static bool HasKey( string key )
	{
		CheckForInit();
		return PlayerPrefs.HasKey( FormKey( key ) );
	}

	public static void DeleteKey( string key )
	{
		CheckForInit();
		PurgeSeenKey( key );
		// Each list is redumped only if its count differs from its last dumped count, which in
		// practice is the list that held the key.
		StoreCurrentKeylist( seenFloatKeys, 0 );
		StoreCurrentKeylist( seenIntKeys, 1 );
		StoreCurrentKeylist( seenStringKeys, 2 );
		PlayerPrefs.DeleteKey( key );
	}

	/// <summary>
	/// The key is moved into the float list and the list is dumped before the value is written. A
	/// PlayerPrefsException is logged and not rethrown.
	/// </summary>
	public static void SetFloat( string key, float v )
	{
		try
		{
			CheckForInit();
			PurgeSeenKey( key );
			seenFloatKeys.Add( key );
			StoreCurrentKeylist( seenFloatKeys, 0 );
			PlayerPrefs.SetFloat( key, v );
		}
		catch( PlayerPrefsException ppe )
		{
			Debug.LogError( "Caught player prefs exception " + ppe );
		}
	}

	/// <summary>
	/// Same order as SetFloat, using the int list and dump code 1.
	/// </summary>
	public static void SetInt( string key, int v )
	{
		try
		{
			CheckForInit();
			PurgeSeenKey( key );
			seenIntKeys.Add( key );
			StoreCurrentKeylist( seenIntKeys, 1 );
			PlayerPrefs.SetInt( key, v );
		}
		catch( PlayerPrefsException ppe )
		{
			Debug.LogError( "Caught player prefs exception " + ppe );
		}
	}

	/// <summary>
	/// Same order as SetFloat, using the string list and dump code 2; SaveGame relies on this
	/// through InventoryWrite.
	/// </summary>
	public static void SetString( string key, string v )
	{
		try
		{
			CheckForInit();
			PurgeSeenKey( key );
			seenStringKeys.Add( key );
			StoreCurrentKeylist( seenStringKeys, 2 );
			PlayerPrefs.SetString( key, v );
		}
		catch( PlayerPrefsException ppe )
		{
			Debug.LogError( "Caught player prefs exception " + ppe );
		}
	}

	/// <summary>
	/// d selects the dump: 0 float, 1 int, 2 string. For any other d the count check is skipped and
	/// the dump is always written.
	/// </summary>
	private static void StoreCurrentKeylist( List<string> l, int d )
	{
		var count = l.Count;
		switch( d )
		{
			case 0:
			{
				if( count0 == count )
				{
					return;
				}
				count0 = count;
			}
				break;
			case 1:
			{
				if( count1 == count )
				{
					return;
				}
				count1 = count;
			}
				break;
			case 2:
			{
				if( count2 == count )
				{
					return;
				}
				count2 = count;
			}
				break;
		}
		// Joins the non-empty keys as "x|y|"; for example, an int list [doorOpen, racing] gives
		// preflistdump1 = "doorOpen|racing|".
		var sb = new StringBuilder();
		for( int i = 0; i < count; i++ )
		{
			if( !string.IsNullOrEmpty( l[ i ] ) )
			{
				sb.Append( l[ i ] ).Append( '|' );
			}
		}
		PlayerPrefs.SetString( "preflistdump" + d, sb.ToString() );
	}

	/// <summary>
	/// Reads dump d back into the matching list; d uses the same codes as StoreCurrentKeylist.
	/// </summary>
	private static void RestoreCurrentKeyList( int d )
	{
		List<string> kl = null;

		switch( d )
		{
			case 0:
			{
				kl = seenFloatKeys;
			}
				break;
			case 1:
			{
				kl = seenIntKeys;
			}
				break;
			case 2:
			{
				kl = seenStringKeys;
			}
				break;
		}
		// Recreates the list if its field is null, so the Clear and Add calls below have a target.
		if( kl == null )
		{
			switch( d )
			{
				case 0:
				{
					seenFloatKeys = new List<string>();
					kl = seenFloatKeys;
				}
					break;
				case 1:
				{
					seenIntKeys = new List<string>();
					kl = seenIntKeys;
				}
					break;
				case 2:
				{
					seenStringKeys = new List<string>();
					kl = seenStringKeys;
				}
					break;
			}
		}

		var st = PlayerPrefs.GetString( "preflistdump" + d, string.Empty );
		// A dump shorter than two characters leaves the list untouched. This keeps the lists that
		// ReadDataUsingKeys filled after LoadGame, whose purge emptied the dumps.
		if( st.Length < 2 )
		{
			return;
		}
		var sp = st.Split( '|' );
		// A non-empty dump replaces the list's contents entirely.
		kl.Clear();
		for( int i = 0, tot = sp.Length; i < tot; i = i + 1 )
		{
			var s = sp[ i ];
			if( !string.IsNullOrEmpty( s ) )
			{
				kl.Add( s );
			}
		}
	}

	/// <summary>
	/// False until CheckForInit runs; PurgeActiveData sets it back so the lists are reloaded on
	/// next use.
	/// </summary>
	private static bool Initialised = false;
	/// <summary>
	/// Slot used by FormKey, IncrementWritten and ResetWritten; it stays -1 until SaveGame,
	/// LoadGame or SetSlotByIndex sets it.
	/// </summary>
	private static int CurrentSlotTarget = -1;
	/// <summary>
	/// Keys written through the setters, one list per value type. They are what WriteDataUsingKeys
	/// copies and what PurgeActiveData deletes.
	/// </summary>
	static List<string> seenIntKeys = new List<string>();
	static List<string> seenStringKeys = new List<string>();
	static List<string> seenFloatKeys = new List<string>();

	/// <summary>
	/// Reloads all three lists from their dumps once per initialised cycle; every public getter and
	/// setter calls it first.
	/// </summary>
	private static void CheckForInit()
	{
		if( Initialised )
		{
			return;
		}
		RestoreCurrentKeyList( 0 );
		RestoreCurrentKeyList( 1 );
		RestoreCurrentKeyList( 2 );
		Initialised = true;
	}

	/// <summary>
	/// Erases every PlayerPrefs key, including all slots, names and written counters, and flushes
	/// to disk.
	/// </summary>
	internal static void DebugMakeTestSaves()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns the lowest written slot whose stored name equals name, or -1. A written slot with no
	/// stored name matches "Unnamed Save &lt;i&gt;".
	/// </summary>
	internal static int GetSaveIDByName( string name )
	{
		for( int i = 0; i < MaxSlots; i++ )
		{
			var storedName = PlayerPrefs.GetString( "NNAM" + i, "Unnamed Save " + i );
			var written = PlayerPrefs.GetInt( "NWRI" + i, 0 );
			if( written > 0 && storedName == name )
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Fixed key set deleted by ForcePurgePrefs, whether or not the keys appear in the tracked
	/// lists.
	/// </summary>
	static string[] possibleValues =  {
		 "1beenBefore",
"startSceneSeen",
"ClickMopSeen",
"interactedWithBucket",
"ClickBloodbeardSeen",
"talkedToBloodbeard",
"dBloodbeard_intro",
"RubicundSeen",
"Port Rubicund TagInvisible",
"envelopeVisible",
"InvTutSeen",
"Dullwich TagInvisible",
"takenDullwichTag",
"showClueTagAfterwards",
"Letter OpenerInvisible",
"Parcel TapeInvisible",
"CombineSeen",
"CrateAddressed",
"gettingInCrate",
"StuckInCrate",
"CrateOpen",
"29beenBefore",
"RubicundQuaySeenBefore",
"2beenBefore",
"ckeckedDoorRQ",
"talkedCommodore",
"dCommodore_greet",
"needKingsShilling",
"dCommodore_root",
"PlankInvisible",
"heardExcuses",
"dTar_root",
"dTar_excuses",
"beenToRaces",
"4beenBefore",
"racing",
"HabernaraWonARace",
"dLucky_root",
"dDrink_yesno",
"dLucky_drink",
"knowsPassword",
"beenToStalls",
"dCurtain_root",
"beenHereBefore",
"5beenBefore",
"dCavendish_root",
"dFou_root",
"dHabernara_root",
"metWoeBeGone",
"endSoli",
"shillingWoeBeGone",
"dWoebegone_root",
"dWoebegone_haggling",
"cheatingAtRace",
"RibbonInvisible",
"spokenToAnnieBefore",
"rightClicked",
"3beenBefore",
"beenInCabin",
"clearedMess",
"knowsBaronDest",
"currentLogBookPage",
"dockingBoardSeen",
"35beenBefore",
"knowsRightShip",
"leftClicked",
"rightClickReminded",
"RightClickReminderSeen",
"gettingStool",
"BoardDownVisible",
"movedStool",
"BoardUpVisible",
"BoardOpenVisible",
"doorOpen",
"HorseshoeInvisible",
"plankOnRoof",
"harbourPass",
"rqRagInvisible",
"hasRibbon",
"talkedNethers",
"dNethers_quay_greet",
"needsUniform",
"gannetHere",
"dNethers_quay_root",
"cavendishHot",
"fouDoped",
"habernaraShoed",
"allDoped",
"WoeBeGoneWonARace",
"admiralWonRace",
"hasCollectedShilling",
"tarWig",
"dGannet_root",
"talkedAboutNest",
"collectedGannet",
"gannetInInventory",
"GannetInvisible",
"plankOnMast",
"gannetInNest",
"lookingForNest",
"shownKingsShilling",
"hasLargeShirt",
"hasCorrectShirt",
"hasHat",
"hasEverything",
"36beenBefore",
"VogelBeachBeenBefore",
"6beenBefore",
"ConchInvisible",
"sebFree",
"sebFollowing",
"dSebastian_start",
"SebastianHelpSeen",
"sebastianHelpedWithPath",
"VBPathEnabled",
"7beenBefore",
"SebastianTalkSeen",
"dSebastian_root",
"VogelPeakDoorOpen",
"8beenBefore",
"8: Workshop",
"metRackham",
"toldAboutLever",
"dRackham_root",
"LeverInvisible",
"collectedLever",
"lookingForLever",
"fixedShuttle",
"shuttleMovesAlongNow",
"shuttleHere",
"9beenBefore",
"notFirstTimeGH",
"9: Groat Harbour",
"metZandt",
"dZandt_harbour",
"talkedPrivateers",
"dWhiskey_root",
"promenadeSeenBefore",
"11beenBefore",
"santOpen",
"wantWhisky",
"santDoorOpened",
"10beenBefore",
"beenSanitania",
"SanDeskOpen",
"deskPlundered",
"flickerbyShowHS",
"introducedFlickerby",
"dLear_root",
"dLear_story_1",
"dLear_story_2",
"dLear_story_3",
"dLear_story_4",
"dLear_story_5",
"learResearch",
"sebastianTalkedTo_SebContainer",
"notFirstVisitQuarterMaster",
"12beenBefore",
"dMelly_root",
"talkSword",
"beenVZOffice",
"13beenBefore",
"insultedZandt",
"dZandt_root",
"37beenBefore",
"DirtIsInvisible",
"learInvestigateGroat",
"readNoticeboard1",
"learKnowsDest",
"readNoticeboard2",
"beenShantyTown",
"17beenBefore",
"20beenBefore",
"talkingToLucky",
"dNancy_root",
"dNancy_poet",
"dProfessor_root",
"dPeriwig_root",
"18beenBefore",
"beenPub",
"dRehab_root",
"saidGoodbyeToFriday",
"dFriday_root",
"floorCoasterCollected",
"clickedOnLucasBefore",
"lucasInvisible",
"dNethers_pub_root",
"didPubOpenTrapdoor",
"19beenBefore",
"Label 2Invisible",
"Label 5Invisible",
"Label 6Invisible",
"Label 3Invisible",
"Label 1Invisible",
"Label 4Invisible",
"labelSolved",
"pubCellarOpen",
"nellyToldGreat",
"mainCoasterCollected",
"Conch 2Invisible",
"gotShellPhones",
"beenCourtHouse",
"14beenBefore",
"dSpry_root",
"beenGroatChambers",
"16beenBefore",
"dEnid_root",
"dEnid_name",
"dEnid_2_name",
"saidNelly",
"knowAppointment",
"enidDistracted",
"allowedSeeGroat",
"seenGroat",
"dGroat_root",
"gameZandt",
"wantsInBook",
"wantsFolkSong",
"dGroat_proof",
"learAskEnid",
"learKnowsCruise",
"learInvestigateLowman",
"knowsLowman",
"hasPermissionSticker",
"hasSticker",
"lookingForMuse",
"investigatePeriwig",
"knowsScrabble",
"lookingForWords",
"wantPlaySpry",
"wantsMagazine",
"lowmanSeen",
"lowmanDrunk",
"lowmanSoberedUp",
"learKnowsPromise",
"dLowman_root",
"learFlickerby",
"beenInChina",
"22beenBefore",
"beenInJunkShop",
"23beenBefore",
"beenInJunkShopBefore",
"noOfSebastianConversations",
"sebastianTalkedTo_Chang",
"changSleeping",
"dChang_root",
"gotWhisky",
"reelCollected",
"usedFlickerby",
"learKnowsShip",
"notFirstTimeRest",
"enteredRestaurantFirstTime",
"metFat",
"seenGong",
"confusionShowedCandles",
"fatsMoodDeterminedBefore",
"FatCalm",
"dFat_angry_root",
"dFat_calm_root",
"knowsCandleName",
"nellyHasChart",
"knowsNethersSmuggler",
"dConfusion_root",
"NellyHasWrongCandle",
"rescueCandles",
"knowsWords",
"dRehab_story",
"MagazineInvisible",
"collectedDelivery",
"magazineDoctored",
"nancySeenMag",
"dPeriwig_word_1",
"dPeriwig_word_2",
"dPeriwig_word_3",
"dPeriwig_word_4",
"perfectWordKnowledge",
"wordsKnown",
"dPeriwig_word_5",
"knowsCopse",
"dPeriwig_word_6",
"ropeLadder",
"foundTreehouse",
"21beenBefore",
"BookInvisible",
"hasBook",
"InTreehouse",
"bookWritten",
"Lairification1",
"coinsHas",
"coinsACollected",
"coinsBCollected",
"coinsFloor",
"coinsCollected",
"knowsCandlePrice",
"setGameMelly",
"gotCandles",
"usedMap",
"dCandles",
"NellyHasCandle",
"currentCandleMelty",
"fatmoodcalm",
"fatmoodgenerous",
"GongHidden",
"gotGong",
"GongInvisible",
"dFat_generous_root",
"nellyInsideJunkRestaurant",
"conchInFrontOfCourthouse",
"spryShell",
"gameMelly",
"amputationVisible",
"amp7disabled",
"noOfMellyPlays",
"AmpPlayedBefore",
"38beenBefore",
"gameMellyWon",
"gameAgainstMellyWon",
"usedTelescope",
"lensScope",
"dreadnoughtScope",
"underAttack",
"RapierInvisible",
"gotSword",
"Lairification2",
"candlesHere",
"firstTimeDoorDone",
"zandtShouted",
"learnedDoor",
"amp5disabled",
"gameZandtPlayed",
"seenSwitchBefore",
"doorVisible",
"doorTimer",
"seenSwitchInDepth",
"gameWinnable",
"vanZandtDistracted",
"lightingCandle",
"justChangedAmpSwitch",
"examiningAmputation",
"tweezerAttached",
"previousAmpGamePlus",
"gameAgainstVanZandtWon",
"gameZandtWon",
"vzampsmashed",
"CollectedVZAmputation",
"AmputationInvisible",
"nancyHeardMusic",
"nancyGroupie",
"groatDeeds",
"admonishedBook",
"groatTactics",
"sprySingingFolk",
"groatLoved",
"gotPapersMarque",
"isPrivateer",
"justBecamePrivateer",
"hlFiveSeen",
"learDestCorrect",
"learCruiseCorrect",
"learPromiseCorrect",
"learStory",
"learShipCorrect",
"knowsAllAboutLear",
"learCrazy",
"propsWork",
"givenGong",
"givenSword",
"rackhamBusy",
"gotDetector",
"justMadeDetector",
"LevelToLoadAfterwards",
"VBshuttleHere",
"gotPassage",
"trialOn",
"gotMap",
"15beenBefore",
"dCourtroom_loop",
"dCourtroom_1",
"dCourtroom_2",
"dCourtroom_3",
"courtVerbose",
"courtQuestions",
"enoughQuestions",
"beenInPier",
"inSecondAct",
"24beenBefore",
"beenHOMBefore",
"25beenBefore",
"26beenBefore",
"beenChamberOfHorrors",
"noOfAchievements",
"monoFear",
"justSolvedHorror",
"playingCrane",
"beenTunnelOfLove",
"27beenBefore",
"spokenElChica",
"dChica_root",
"monoLove",
"justSolvedLove",
"beenWalkOfShame",
"28beenBefore",
"dHombre_root",
"dHombre_yesno",
"complainedOfCheating",
"changedTune",
"monoAwakeInWOS",
"tippedAlready",
"monoShame",
"lost3Card",
"shufflingFinished",
"justSolvedShame",
"cutscene",
"beenGloomholmBeach",
"30beenBefore",
"GBeachBeenBefore",
"knowsProphecy",
"dPtarmigan_root",
"repentedEnough",
"spokenToRodstaff",
"askedAboutSinner",
"dRodstaff_root",
"beenGloomholmVillage",
"armOut",
"31beenBefore",
"lunchUnpacked",
"spokenToHelga",
"dHelga_root",
"spokenToBandO",
"dBandO_root",
"gotInsurance",
"dBandO_insurance",
"ScupperNotVerbose",
"dBandO_hooks",
"spokenToEric",
"knowMead",
"knowsStill",
"talkingToEric",
"dEric_root",
"jugEmpty",
"justDrilledHole",
"knowForestPath",
"spokenToAnders",
"greetedAnders",
"dAnders_root",
"seenHelm",
"knowsSoul",
"awareOmen",
"seenTheGulls",
"31: Village",
"spokenToHook",
"investigatingGull",
"dHook_root",
"32beenBefore",
"beenInClearing",
"beenToStill",
"waterInFlask",
"gotSpirit",
"candleLit",
"snowbirdAttacked",
"seenNeedle",
"snowbirdSoothed",
"snowbirdHealed",
"ericGone",
"andersSeenEating",
"knowsAndersPastry",
"talkingToAnders",
"cluegame",
"GripNotVerbose",
"hasScupper",
"hookOnArm",
"hasGrip",
"cluecolor",
"heardHelgaChallenge",
"dHelga_yesno",
"gotPastry",
"helgaWrestling",
"readOmen",
"andersDistracted",
"gotHelm",
"dGullB_root",
"dGullB_questions",
"gullProtest",
"dGullA_root",
"dGullA_questions",
"dHook_question",
"BiscuitsEaten",
"boxExamined",
"linesHeardBefore",
"talkedRodstaffGull",
"reciteScroll",
"swapScroll",
"rodstaffWonOver",
"cluefood",
"lookingUp",
"GullBSolved",
"GullASolved",
"gotWill",
"GullBExposed",
"beenInVolcanoBefore",
"33beenBefore",
"displayingMovie",
"levelToLoad",
"standOff",
"chestOpen",
"droppedFirstStalag",
"droppedSecondStalag",
"vent0filled",
"droppedThirdStalag",
"vent2filled",
"vent3NearlyFilled",
"droppedFourthStalag",
"noOfPeeks",
"nellyPeeking",
"rayGunning",
"BaronessDistracted",
"allVillainsBlinded",
"ZandtDistracted",
"BaronDistracted",
"vent3filled",
"minigameRunning",
"winMinigame",
"BridgeDemolished",
"knowsLocket",
"canCloseLocketNow",
"34beenBefore",
"hadFlashback",
"preDuckVol",
"previousRoom",
"currentLevel",

"enabledFordBloodbeard_intro",
"disabledFordBloodbeard_intro",
"enabledFordCommodore_greet",
"disabledFordCommodore_greet",
"enabledFordCommodore_root",
"disabledFordCommodore_root",
"enabledFordTar_root",
"enabledFordTar_excuses",
"disabledFordTar_root",
"enabledFordLucky_drink",
"enabledFordDrink_yesno",
"enabledFordLucky_root",
"disabledFordLucky_root",
"enabledFordCurtain_root",
"enabledFordCavendish_root",
"disabledFordCavendish_root",
"enabledFordFou_root",
"disabledFordFou_root",
"enabledFordHabernara_root",
"disabledFordHabernara_root",
"currentDialogueName",
"disabledFordWoebegone_root",
"disabledForAlwaysdWoebegone_root",
"enabledFordWoebegone_root",
"enabledFordWoebegone_haggling",
"enabledFordNethers_quay_greet",
"disabledFordNethers_quay_greet",
"enabledFordNethers_quay_root",
"disabledFordNethers_quay_root",
"enabledFordGannet_root",
"disabledFordGannet_root",
"enabledFordSebastian_start",
"disabledFordSebastian_start",
"enabledFordSebastian_root",
"disabledFor8: Workshop",
"enabledFordRackham_root",
"disabledFordRackham_root",
"enabledFordZandt_harbour",
"disabledFordZandt_harbour",
"disabledFor9: Groat Harbour",
"enabledFordWhiskey_root",
"disabledFordWhiskey_root",
"enabledFordLear_story_1",
"disabledFordLear_story_1",
"enabledFordLear_story_2",
"disabledFordLear_story_2",
"enabledFordLear_story_3",
"disabledFordLear_story_3",
"enabledFordLear_story_4",
"disabledFordLear_story_4",
"enabledFordLear_story_5",
"enabledFordNancy_drink",
"currentDrink",
"enabledFordNancy_poet",
"disabledFordNancy_poet",
"enabledFordFriday_root",
"disabledFordFriday_root",
"GreenCaskLabel",
"BlackCaskLabel",
"BrownCaskLabel",
"RedCaskLabel",
"YellowCaskLabel",
"BlueCaskLabel",
"enabledFordEnid_name",
"enabledFordGroat_root",
"enabledFordGroat_proof",
"disabledFordGroat_proof",
"disabledFordGroat_root",
"enabledFordEnid_root",
"disabledFordEnid_root",
"disabledFordSpry_root",
"enabledFordSpry_root",
"disabledFordProfessor_root",
"enabledFordProfessor_root",
"enabledFordPeriwig_root",
"disabledFordPeriwig_root",
"enabledFordNancy_root",
"disabledFordNancy_root",
"enabledFordLowman_root",
"disabledFordLowman_root",
"enabledFordChang_root",
"disabledFordChang_root",
"enabledFordFat_angry_root",
"enabledFordFat_calm_root",
"enabledFordConfusion_root",
"disabledFordConfusion_root",
"enabledFordNethers_pub_root",
"disabledFordNethers_pub_root",
"enabledFordRehab_root",
"disabledFordRehab_root",
"disabledFordRehab_story",
"enabledFordRehab_story",
"enabledFordPeriwig_word_1",
"enabledFordPeriwig_word_2",
"enabledFordPeriwig_word_3",
"enabledFordPeriwig_word_4",
"enabledFordPeriwig_word_5",
"enabledFordPeriwig_word_6",
"enabledFordCandles",
"currentCandle",
"inventoryCandle",
"fatMood",
"enabledFordFat_generous_root",
"disabledFordFat_generous_root",
"disabledFordMelly_root",
"enabledFordMelly_root",
"scope",
"enabledFordZandt_root",
"disabledFordZandt_root",
"AmpPlayer",
"playedVersesBySpry",
"enabledFordLear_root",
"disabledFordLear_root",
"enabledFordCourtroom_loop",
"disabledFordCourtroom_loop",
"enabledFordCourtroom_1",
"disabledFordCourtroom_1",
"enabledFordCourtroom_2",
"disabledFordCourtroom_2",
"enabledFordCourtroom_3",
"disabledFordCourtroom_3",
"enabledFordChica_root",
"disabledFordChica_root",
"enabledFordHombre_root",
"enabledFordHombre_yesno",
"enabledFordPtarmigan_root",
"disabledFordPtarmigan_root",
"enabledFordRodstaff_root",
"disabledFordRodstaff_root",
"enabledFordBandO_root",
"disabledFordBandO_root",
"enabledFordBandO_insurance",
"disabledFordBandO_insurance",
"enabledFordBandO_hooks",
"enabledFordEric_root",
"disabledFordEric_root",
"enabledFordAnders_root",
"disabledFordAnders_root",
"disabledFor31: Village",
"enabledFordHook_root",
"disabledFordHook_root",
"hookChosen",
"enabledFordHelga_root",
"disabledFordHelga_root",
"enabledFordHelga_yesno",
"activeMonumentItem",
"ActiveInventory",
"InInventory",
"InventoryState",
"enabledFordGullB_root",
"enabledFordGullA_root",
"enabledFordHook_question"


	};
}
