/*
 * Keeps the carried items as a dictionary from item name to the prefab loaded from Resources at
 * InventoryItemPrefabs/<lowercased name>Prefab. It keeps that dictionary in step with the saved
 * item list of the PersistentScript on the same object. InitializeInventory fills the dictionary
 * lazily from the saved list, and most accessors call it when the dictionary is empty. Adding or
 * removing a name updates the saved list before the dictionary, and removal also resets the
 * cursor. The static methods forward to lastInventory, the instance most recently set by Awake,
 * Start or Reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {
    /// <summary>
    /// The static wrappers use this instance. While it is unset they do nothing, or return 0 or
    /// null.
    /// </summary>
    static Inventory lastInventory;

    private Dictionary<string, GameObject> theInventory = new Dictionary<string, GameObject>();

    private GameObject sebastian;
    private GameObject theStool;
	
    // Use this for initialization
    void Awake () {
		// Keeps the inventory alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
        lastInventory = this;
		preferences = gameObject.GetComponent<PersistentScript>();
	}

	void Start(){
		lastInventory = this;
		InitializeInventory();
	}

	public Dictionary<string, GameObject> GetTheInventory(){
		// An empty dictionary is treated as not yet loaded, so the saved list is read on first
		// access.
		if(this.theInventory.Count == 0){
			InitializeInventory();
		}	
		return this.theInventory;
	}

	/// <summary>
	/// Clears the dictionary and the initialized flag without editing the saved list here, so the
	/// next lazy access rebuilds from whatever PersistentScript then holds.
	/// </summary>
	public void Reset(){
		Gui.ResetInventory();
		this.theInventory = new Dictionary<string, GameObject>();
		lastInventory = this;
		alreadyInitialized = false;
	}

	public GameObject GetObjectInInventory(string name){
		// first check the inventory for the key
		// if not, check the instanced sebastian and stool if these are searched, and instance if not existing
		// else null
		if (!string.IsNullOrEmpty (name)) {
			// Trim only runs when a space is present, so " key " and "key" find the same entry.
			if(name.IndexOf(' ') > -1){
				name = name.Trim();
			}
			if(theInventory.ContainsKey(name)){
				return theInventory[name];
			}
			bool needSebastian = false;
			bool needStool = false;
			// The sebastian test comes first, so a name containing both words takes the sebastian
			// path.
			if(name.IndexOf("sebastian", StringComparison.OrdinalIgnoreCase) >= 0){
				needSebastian = true;
			}
			else if(name.IndexOf("stool", StringComparison.OrdinalIgnoreCase) >= 0){
				needStool = true;
			}
			if(needSebastian && sebastian){
				return sebastian;
			}
			if(needStool && theStool){
				return theStool;
			}
			// Dictionary entries are prefab assets, but these are scene instances. Each one is
			// created once, cached in its field and never added to the dictionary.
			if(needSebastian || needStool){
			GameObject prefab = Resources.Load<GameObject > ("InventoryItemPrefabs/" + name.ToLower () + "Prefab");
			if (prefab != null) {
				GameObject objInstanced = Instantiate (prefab);
					if(objInstanced != null){
					if(needSebastian){
						sebastian = objInstanced;
						}
						else if(needStool){
						theStool = objInstanced;
						}
						return objInstanced;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Set only when loading put at least one item in the dictionary, so an empty saved list is
	/// read again on every later lazy call.
	/// </summary>
	public bool alreadyInitialized = false;
	PersistentScript preferences;

	public void InitializeInventory(){
		if(!alreadyInitialized){
		if(preferences == null){
			preferences = gameObject.GetComponent<PersistentScript>();
		}

		if(preferences != null){
				List<string> itemsInInventory = preferences.GetInventoryAsList ();

				if (itemsInInventory != null) {
					if (itemsInInventory.Count > 0) {
						foreach(string itemToInvInit in itemsInInventory){
							AddGameObjectByName(itemToInvInit, false);
						}
						if(theInventory != null && theInventory.Count > 0){
							alreadyInitialized = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removing the old name also resets the cursor and the active item. The new name is added with
	/// the collect animation even when the old one was absent.
	/// </summary>
	public void ChangeNameOfObject(string oldName, string newName){
		if(this.theInventory.Count == 0 && !alreadyInitialized){
			InitializeInventory();
		}
		if (theInventory.ContainsKey (oldName)) {
			//remove old item, but take note of saving state
			RemoveGameObject(oldName);
		} else {
			Debug.Log(oldName + " is not in the Inventory");
		}
		//add the correct item
		AddGameObjectByName(newName);
		NCGUI.PrepInventoryForRebuild();
	}

    public bool ObjectOfNameIsInInventory(string name){
		if(theInventory.Count == 0){	
			InitializeInventory();
		}
		return theInventory.ContainsKey(name);
	}

	public void AddGameObjectByName(string nameOtO){
		AddGameObjectByName (nameOtO, true);
	}

	/// <summary>
	/// Takes a single name or a comma-separated list: "key, map" adds key and map, and an empty
	/// part such as in "key,,map" is skipped.
	/// </summary>
	public void AddGameObjectByName(string nameOtO, bool withAnimation){
		if (nameOtO != null) {
			if(nameOtO.Length > 0 && nameOtO.IndexOf(' ') > -1){
				nameOtO = nameOtO.Trim();
			}
			if(nameOtO.Length == 0){
				return;
			}

			if(nameOtO.IndexOf(',') == -1){
				AddSpecificObject(nameOtO, withAnimation);
			}
			else{ //more of the items, let's add them
				char[] delimiter = {','};
				string[] list = nameOtO.Split(delimiter);
				foreach(string item in list){
					if(!string.IsNullOrEmpty (item)){
						string s = item.Trim();
						AddSpecificObject(s, withAnimation);
					}
				}
			}
		}
	}

	/// <summary>
	/// Names already held are ignored. The name is written to the saved list before its prefab is
	/// loaded, so a name with no matching prefab stays saved but is left out of the dictionary.
	/// </summary>
	private void AddSpecificObject(string nameOtO, bool withAnimation = true){ 
		if(theInventory != null){
			if(!theInventory.ContainsKey(nameOtO)){
				if(preferences == null){
					preferences = gameObject.GetComponent<PersistentScript>();
				}
				if(preferences != null){
					if(!preferences.IsInInventory(nameOtO)){
						preferences.AddToInventory(nameOtO);
					}
				}
				GameObject prefab = Resources.Load<GameObject > ("InventoryItemPrefabs/" + nameOtO.ToLower () + "Prefab");
				if(prefab != null){
					theInventory.Add(nameOtO, prefab);
					// The animation uses the sprite of a SpriteRenderer on the prefab, so items
					// without one are added without animation.
					if(withAnimation){
						//this triggers an animation of the item sprite at its point of collection in Gui
						SpriteRenderer sr = prefab.GetComponent<SpriteRenderer>();
						if(sr != null){
							Sprite s = sr.sprite;
							if(s){
								NCGUI.SetItemCollect(s);
							}
						}
					}
				}
			}
		}		
	}

	private void CreateDummyObject(string nameOtO){
		//won't work, because for dialogues, the script would be yet executed by the time of animation
	}

	/// <summary>
	/// Needs an object tagged PersistentTag with a Gui component. The cursor reset runs even when
	/// the name was not held.
	/// </summary>
	public void RemoveGameObject(string name){
		if (theInventory.Count == 0 && !alreadyInitialized) {
			InitializeInventory ();
		}
		if(preferences == null){
			preferences = gameObject.GetComponent<PersistentScript>();
		}
		if(preferences != null){
			if(preferences.IsInInventory(name)){
				preferences.RemoveFromInventory(name);
			}
		}
		if(theInventory.ContainsKey(name)){
			theInventory.Remove (name);
		}
		
		//if the cursor contained the removed item:
		GameObject g = GameObject.FindGameObjectWithTag("PersistentTag");
		Gui gui = g.GetComponent<Gui>();
		gui.ChangeToRegularCursor();
		
		// The active item is cleared only when it is the one being removed.
		if(preferences.GetActiveInventory().Equals(name)){
			preferences.SetActiveInventory(string.Empty);
		}
	}
	
	/// <summary>
	/// Each key is taken out of the saved list before the dictionary is cleared. alreadyInitialized
	/// stays set, so the emptied dictionary is not reloaded.
	/// </summary>
	public void RemoveAllObjects(){
		if(preferences == null){
			preferences = gameObject.GetComponent<PersistentScript>();
		}

		if(theInventory.Count == 0 && !alreadyInitialized){
			InitializeInventory();
		}

		foreach (string nam in theInventory.Keys) {
			if(preferences.IsInInventory(nam)){
				preferences.RemoveFromInventory(nam);
			}
		}
		theInventory.Clear ();
		GameObject g = GameObject.FindGameObjectWithTag ("PersistentTag");
		Gui gui = g.GetComponent<Gui> ();
		gui.ChangeToRegularCursor ();
	}

	public bool ObjectIsInInventory(string name){
		if(theInventory.Count == 0 && !alreadyInitialized){
			InitializeInventory();
		}
		return theInventory.ContainsKey(name);
	}

	//needed to add items to the inventory from the interacives
	public static void StaticAddObjectByName(string s, bool withAnim = false){
		// withAnim defaults to false here, unlike the instance overload that takes only a name.
		if (lastInventory) {
			lastInventory.AddGameObjectByName (s, withAnim);
		}
	}

	/// <summary>
	/// Loads from the saved list when the dictionary is empty, so the count reflects saved items
	/// even before Start runs.
	/// </summary>
	public static int NoOfItemsInInventory(){
		if (lastInventory) {
			if(lastInventory.theInventory == null){
				Debug.LogError("The inventory dictionary is null");
				return 0;
			}
			else{
				if(lastInventory.theInventory.Count == 0){
					lastInventory.InitializeInventory();
				}
				return lastInventory.theInventory.Count;
			}
		}
		Debug.LogError ("Cannot get inventory reference, returning null.");
		return 0;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so changes made by callers affect the inventory.
	/// </summary>
	public static Dictionary<string, GameObject> GetInventoryStatic(){
		if (lastInventory) {
			if(lastInventory.theInventory == null){
				Debug.LogError("The inventory dictionary is null");
			}
			return lastInventory.theInventory;
		}
		Debug.LogError ("Cannot get inventory reference, returning null.");
		return null;
	}

	internal static void StaticRemoveObjectByName(string s){
		if (lastInventory) {
			lastInventory.RemoveGameObject (s);
		}
	}

	/// <summary>
	/// Goes through Reset rather than RemoveAllObjects, so this path makes no RemoveFromInventory
	/// calls.
	/// </summary>
	internal static void StaticRemoveAllObjects(){
		if (lastInventory) {
			lastInventory.Reset();
		}
	}

	/// <summary>
	/// Copies the keys in dictionary enumeration order and does not trigger lazy loading.
	/// </summary>
	internal static string[] StaticGetItems(){
		if (lastInventory) {
			string[] items = new string[lastInventory.theInventory.Keys.Count];
			int c = 0;
			foreach (string item in lastInventory.theInventory.Keys) {
				items[c] = item;
				c++;
			}
			return items;
		}
		return null;
	}


}
