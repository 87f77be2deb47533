/*
 * Shows a scrollable list of names with a portrait and nameplate for whichever name is picked,
 * where each entry pairs a name with a spend amount. Start fills the list from the names array,
 * and picking a name starts an asynchronous Resources load of a texture. Update polls that load
 * and shows the texture, or a red or gold plaque chosen by spend when no texture is found. Only
 * one load runs at a time, because NameSelected ignores picks while the loader field is set.
 * Update applies a search filter only after FireSearch has flagged it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoguesGallery : MonoBehaviour {

	/// <summary>
	/// One list entry: the shown name, which after character substitution also forms the resource
	/// path, and the spend value that picks the plaque colour when no portrait texture loads.
	/// </summary>
	public struct GalleryRogue
	{
		public string name;
		public float spendage;
		
		public GalleryRogue(string names,float spend)
		{
			this.name = names;
			this.spendage = spend;
		}
	}

    public enum PirateCategory
    {
        None,
        VirtualPirate,
        PirateCaptain,
        Corsair,
        DigitalRogue,
        PrinceOfPirates,
        Commodore,
        PirateKing,
        AdmiralOTheFleet,
        DigitalDrunkard,
        DavyJones,
    }

	/// <summary>
	/// Walked from the last index down to zero when filling the list, and each entry's array index
	/// is passed to the list as its int value; entries with an empty name are skipped.
	/// </summary>
	public GalleryRogue[] names =  new GalleryRogue[]
	{
		new GalleryRogue("Backer 001", 48f),
		new GalleryRogue("Backer 002", 48f),
		new GalleryRogue("Backer 003", 50f),
		new GalleryRogue("Backer 004", 48f),
		new GalleryRogue("Backer 005", 50f),
		new GalleryRogue("Backer 006", 50f),
		new GalleryRogue("Backer 007", 48f),
		new GalleryRogue("Backer 008", 48f),
		new GalleryRogue("Backer 009", 48f),
		new GalleryRogue("Backer 010", 50f),
		new GalleryRogue("Backer 011", 50f),
		new GalleryRogue("Backer 012", 50f),
		new GalleryRogue("Backer 013", 50f),
		new GalleryRogue("Backer 014", 48f),
		new GalleryRogue("Backer 015", 48f),
		new GalleryRogue("Backer 016", 50f),
		new GalleryRogue("Backer 017", 48f),
		new GalleryRogue("Backer 018", 48f),
		new GalleryRogue("Backer 019", 50f),
		new GalleryRogue("Backer 020", 50f),
		new GalleryRogue("Backer 021", 48f),
		new GalleryRogue("Backer 022", 48f),
		new GalleryRogue("Backer 023", 50f),
		new GalleryRogue("Backer 024", 50f),
		new GalleryRogue("Backer 025", 48f),
		new GalleryRogue("Backer 026", 50f),
		new GalleryRogue("Backer 027", 48f),
		new GalleryRogue("Backer 028", 50f),
		new GalleryRogue("Backer 029", 48f),
		new GalleryRogue("Backer 030", 50f),
		new GalleryRogue("Backer 031", 48f),
		new GalleryRogue("Backer 032", 48f),
		new GalleryRogue("Backer 033", 48f),
		new GalleryRogue("Backer 034", 50f),
		new GalleryRogue("Backer 035", 50f),
		new GalleryRogue("Backer 036", 48f),
		new GalleryRogue("Backer 037", 50f),
		new GalleryRogue("Backer 038", 50f),
		new GalleryRogue("Backer 039", 50f),
		new GalleryRogue("Backer 040", 50f),
		new GalleryRogue("Backer 041", 48f),
		new GalleryRogue("Backer 042", 50f),
		new GalleryRogue("Backer 043", 48f),
		new GalleryRogue("Backer 044", 48f),
		new GalleryRogue("Backer 045", 50f),
		new GalleryRogue("Backer 046", 50f),
		new GalleryRogue("Backer 047", 48f),
		new GalleryRogue("Backer 048", 50f),
		new GalleryRogue("Backer 049", 48f),
		new GalleryRogue("Backer 050", 48f),
		new GalleryRogue("Backer 051", 50f),
		new GalleryRogue("Backer 052", 48f),
		new GalleryRogue("Backer 053", 48f),
		new GalleryRogue("Backer 054", 50f),
		new GalleryRogue("Backer 055", 50f),
		new GalleryRogue("Backer 056", 50f),
		new GalleryRogue("Backer 057", 48f),
		new GalleryRogue("Backer 058", 48f),
		new GalleryRogue("Backer 059", 50f),
		new GalleryRogue("Backer 060", 50f),
		new GalleryRogue("Backer 061", 50f),
		new GalleryRogue("Backer 062", 50f),
		new GalleryRogue("Backer 063", 48f),
		new GalleryRogue("Backer 064", 50f),
		new GalleryRogue("Backer 065", 48f),
		new GalleryRogue("Backer 066", 48f),
		new GalleryRogue("Backer 067", 50f),
		new GalleryRogue("Backer 068", 48f),
		new GalleryRogue("Backer 069", 48f),
		new GalleryRogue("Backer 070", 48f),
		new GalleryRogue("Backer 071", 48f),
		new GalleryRogue("Backer 072", 48f),
		new GalleryRogue("Backer 073", 48f),
		new GalleryRogue("Backer 074", 50f),
		new GalleryRogue("Backer 075", 48f),
		new GalleryRogue("Backer 076", 50f),
		new GalleryRogue("Backer 077", 48f),
		new GalleryRogue("Backer 078", 48f),
		new GalleryRogue("Backer 079", 48f),
		new GalleryRogue("Backer 080", 48f),
		new GalleryRogue("Backer 081", 50f),
		new GalleryRogue("Backer 082", 48f),
		new GalleryRogue("Backer 083", 50f),
		new GalleryRogue("Backer 084", 48f),
		new GalleryRogue("Backer 085", 50f),
		new GalleryRogue("Backer 086", 48f),
		new GalleryRogue("Backer 087", 50f),
		new GalleryRogue("Backer 088", 48f),
		new GalleryRogue("Backer 089", 48f),
		new GalleryRogue("Backer 090", 48f),
		new GalleryRogue("Backer 091", 48f),
		new GalleryRogue("Backer 092", 50f),
		new GalleryRogue("Backer 093", 48f),
		new GalleryRogue("Backer 094", 50f),
		new GalleryRogue("Backer 095", 48f),
		new GalleryRogue("Backer 096", 48f),
		new GalleryRogue("Backer 097", 48f),
		new GalleryRogue("Backer 098", 50f),
		new GalleryRogue("Backer 099", 50f),
		new GalleryRogue("Backer 100", 48f),
		new GalleryRogue("Backer 101", 50f),
		new GalleryRogue("Backer 102", 48f),
		new GalleryRogue("Backer 103", 48f),
		new GalleryRogue("Backer 104", 48f),
		new GalleryRogue("Backer 105", 48f),
		new GalleryRogue("Backer 106", 48f)
	};

	public UnityEngine.UI.Image Portrait;
    public UnityEngine.UI.Text Nameplate;
    public GameObject ClearOnPortrait;
    /// <summary>
    /// Taken from the portrait's colour in Start and put back while a load is pending, so the empty
    /// portrait keeps its original tint until a sprite arrives.
    /// </summary>
    Color BackgroundColor;

	public NCGUIGenericUIList NameList;
    public GameObject Loader;

    public InputField nameSearch;

    /// <summary>
    /// Starts true, but Start clears it by calling BeginFirstRepop, so Update's fill block runs
    /// only if BeginRepop sets the flag again.
    /// </summary>
    bool RepopInProgress = true;
    int RepopTracker = 0;
	
	public Texture2D redPlaque;
	public Texture2D goldPlaque;

    public GameObject Hider;

    float currentSpendage;

	/// <summary>
	/// Animator parameter hashes, filled in Start only when an Animator is present; every use
	/// checks anim first.
	/// </summary>
	int iTriggerSwitch = 0;
	int iBoolBoth = 0;
	int iTriggerNameflip = 0;

    /// <summary>
    /// Written by NameSelected and read both by AnimcallNameflip for the nameplate text and by the
    /// plaque fallback to look up the entry's spend.
    /// </summary>
    string PendingName = string.Empty;

	Animator anim;
	/// <summary>
	/// Non-null only while a portrait load is pending; it blocks new selections until Update sees
	/// it finish and sets it to null.
	/// </summary>
	ResourceRequest loader;

	// Use this for initialization
	void Start ()
    {
		// The parameter names are hashed once here so later SetTrigger and SetBool calls avoid
		// string lookups.
		anim = GetComponent<Animator>();
		if(anim)
		{
			iTriggerSwitch = Animator.StringToHash("tChange");
			iBoolBoth = Animator.StringToHash("bBoth");
			iTriggerNameflip = Animator.StringToHash("tFlip");
		}

        if (Nameplate)
        {
            Nameplate.text = string.Empty;
            Nameplate.enabled = false;
        }

        if (Portrait)
        {
            // The colour is saved before the portrait is hidden, so NameSelected can restore it on
            // every new pick.
            BackgroundColor = Portrait.color;
            Portrait.enabled = false;
        }
        BeginFirstRepop();
	}

    void OnDestroy()
    {
        // Frees the last loaded portrait asset so it is not left in memory after this object is
        // destroyed.
        UnloadLast();
    }

    /// <summary>
    /// Resets the list, registers NameSelected as its selection callback and shows the loader; it
    /// does not add names itself, which is left to BeginFirstRepop or Update.
    /// </summary>
    void BeginRepop()
    {
        RepopInProgress = true;
        RepopTracker = 0;

        if (NameList)
        {
            NameList.Clear();
            NameList.AddCallback(new NCGUIGenericUIList.SelectionCallback(NameSelected));
        }

        if (Loader)
        {
            Loader.SetActive(true);
        }
    }

    void BeginFirstRepop()
    {
        BeginRepop();
        if (names != null && RepopInProgress)
        {
            // The loop walks backwards from the highest index to 0, so for three names it adds
            // entries 2, 1 and 0 in that order.
            RepopTracker = names.Length - 1;

            while (RepopTracker >= 0)
            {
                string Name = names[RepopTracker].name;
                if (Name.Length > 0)
                {
                    if (NameList)
						NameList.Add(Name, RepopTracker);
                }
                RepopTracker -= 1;
            }
            // Clearing the flag here means Update skips its identical fill block and moves
            // straight to the Hider and search handling on its first frame.
            RepopInProgress = false;
            if (Loader)
            {
                Loader.SetActive(false);
            }

            NameList.resetScroll();
        }

        if (Portrait)
            Portrait.enabled = true;

        if (Nameplate)
            Nameplate.enabled = true;
    }

    void NameSelected(string s, int ca)
    {
        // While a load is pending, any other pick is dropped, and the current portrait and
        // nameplate stay as they are.
        if (loader != null)
            return;
        // The callback's int is kept as the spend for now; if the load finds no asset, Update
        // replaces it with the spend of the entry whose name matches.
        currentSpendage = ca;
        PendingName = s;

        if (anim)
            anim.SetTrigger(iTriggerNameflip);

        // The name is turned into a resource path: apostrophes and curly quotes become
        // underscores, á and é lose their accents, and ö, ä and ü become oe, ae and ue, so "a'é"
        // loads "RoguesGallery/a_e".
        string nextS = PendingName;
        if (nextS.IndexOf("'") > -1)
        {
            nextS = nextS.Replace("'", "_");
        }
        if (nextS.IndexOf("‘") > -1)
        {
            nextS = nextS.Replace("‘", "_");
        }
        if (nextS.IndexOf("’") > -1)
        {
            nextS = nextS.Replace("’", "_");
        }
        if (nextS.IndexOf("á") > -1)
        {
            nextS = nextS.Replace("á", "a");
        }
        if (nextS.IndexOf("é") > -1)
        {
            nextS = nextS.Replace("é", "e");
        }
        if (nextS.IndexOf("ö") > -1)
        {
            nextS = nextS.Replace("ö", "oe");
        }
        if (nextS.IndexOf("ä") > -1)
        {
            nextS = nextS.Replace("ä", "ae");
        }
        if (nextS.IndexOf("ü") > -1)
        {
            nextS = nextS.Replace("ü", "ue");
        }

        Debug.Log(nextS);
        if (Portrait)
        {
            // Clearing the override and restoring the saved colour blanks the portrait, and
            // ClearOnPortrait is shown while the new asset loads.
            Portrait.overrideSprite = null;
            Portrait.color = BackgroundColor;

            if (ClearOnPortrait)
                ClearOnPortrait.SetActive(true);
        }

        // The previous asset is released before the next load starts, so at most one loaded
        // portrait is held at a time.
        UnloadLast();
        loader = Resources.LoadAsync("RoguesGallery/" + nextS);
    }

    void UnloadLast()
    {
        if (LastLoadedAsset != null)
        {
            Resources.UnloadAsset(LastLoadedAsset);
            LastLoadedAsset = null;
        }
    }

	public void FireSearch()
	{
		// Only sets a flag; Update applies the filter on a later frame, and only once the list has
		// been filled.
		bFireSearch = true;
	}

	string lastNameSearch = string.Empty;
	bool bFireSearch = false;
	/// <summary>
	/// Holds the texture behind the current portrait so that UnloadLast can release it on the next
	/// pick or on destroy.
	/// </summary>
	UnityEngine.Object LastLoadedAsset;

	// Update is called once per frame
	void Update ()
    {

        if (names != null && RepopInProgress)
        {
            RepopTracker = names.Length - 1;

            while (RepopTracker >= 0)
            {
                string Name = names[RepopTracker].name;
                if (Name.Length > 0)
                {
                    if (NameList)
                        NameList.Add(Name, RepopTracker);
                }
                RepopTracker -= 1;
            }
            RepopInProgress = false;
            if (Loader)
            {
                Loader.SetActive(false);
            }

            NameList.resetScroll();
        }

        // check on our loaders
        
        if (loader != null)
        {
            if (loader.isDone)
            {
                if (loader.asset)
                {
                    // Any asset found under the RoguesGallery path must be a Texture2D, because
                    // this cast throws for any other asset type.
                    Texture2D t = (Texture2D)loader.asset;
                    if (Portrait)
                    {
                        // The sprite covers the whole texture with a centred pivot; a white colour
                        // leaves it untinted.
                        Sprite spr = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
                        Portrait.overrideSprite = spr;
                        Portrait.color = Color.white;
						
                        if (ClearOnPortrait)
                            ClearOnPortrait.SetActive(false);
                    }

					// bBoth is set to true for a real portrait and to false for the plaque
					// fallback, so the animator can tell the two cases apart when tChange fires.
					LastLoadedAsset = loader.asset;
					if(anim)
					{
						anim.SetBool(iBoolBoth, true);
						anim.SetTrigger(iTriggerSwitch);
					}
                }
                else
                {
					Texture2D newBack = redPlaque;
					// The spend is looked up by exact name match; if no entry matches, the value
					// taken from the selection callback stays in place.
					foreach(GalleryRogue g in names)
					{
						if(g.name.Equals(PendingName))
						{
							currentSpendage = g.spendage;
							break;
						}
					}
					// Spends above 49 get the gold plaque, so an entry with 50 shows gold and one
					// with 48 shows red.
					if(currentSpendage > 49)
					{
						newBack = goldPlaque;
					}
					
                    if (Portrait && newBack)
                    {
                        Sprite spr = Sprite.Create(newBack, new Rect(0, 0, newBack.width, newBack.height), new Vector2(0.5f, 0.5f));
                        Portrait.overrideSprite = spr;
                        Portrait.color = Color.white;

                        if (ClearOnPortrait)
                            ClearOnPortrait.SetActive(false);
                    }

					if(anim)
					{
						anim.SetBool(iBoolBoth, false);
						anim.SetTrigger(iTriggerSwitch);
					}
                }

                // Clearing the loader here reopens NameSelected to new picks, whether a texture
                // loaded or the plaque was shown.
                loader = null;
            }
        }

        if (!RepopInProgress)
        {
            // The Hider is switched off on every frame once the list is filled.
            if (Hider)
                Hider.SetActive(false);


			if(bFireSearch)
			{
				// The filter is reapplied only when the text differs from the last one applied,
				// and the flag is cleared either way, so repeated FireSearch calls with the same
				// text do nothing.
				if(nameSearch && nameSearch.text != lastNameSearch)
				{
					if (NameList)
						NameList.SetFilterByHover(nameSearch.text);
					lastNameSearch = nameSearch.text;
				}
				bFireSearch = false;
			}
        }
	}

    public void AnimcallNameflip()
    {
        // Copies PendingName as NameSelected stored it, with no character substitution; until this
        // is called, the nameplate keeps showing the previous name.
        if (Nameplate)
        {
            Nameplate.text = PendingName;
        }
    }
}
