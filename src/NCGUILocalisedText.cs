using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a sibling Text from the translation table once on Start; Localize can be called again.
/// </summary>
public class NCGUILocalisedText : MonoBehaviour {

    public int LocaliseID;

	// Use this for initialization
	void Start () {
        Localize();
	}

    public void Localize()
    {
        // Zero means no ID was set, so the text is left as authored.
        if (LocaliseID != 0)
        {
            Text text = GetComponent<Text>();
            if (text)
            {
                //correct the localize ID. Mobile stuff has IDs less than 1000. Except, some of the new ones added after a certain date have numbers under a thousand, but always >= 600.
                //which means that sometime in the future there might be a conflict with a very low-id code. Fingers crossed that it's after I've cleared up the back log of work. :/
                if (LocaliseID < 1000)
                {
                    // The remap writes back into LocaliseID, so a second Localize call shifts it
                    // again, e.g. 600 becomes 7600 then 8600.
                    LocaliseID = LocaliseID + 7000;
                }
                else if (LocaliseID >= 6000 && LocaliseID < 7000)
                {
                    LocaliseID += 1000;
                }
                else if (LocaliseID >= 5000 && LocaliseID < 6000)
                {
                    LocaliseID += 1000;
                }

                string content = FileLoader.GetLineContent(LocaliseID);
                // Tags are only replaced when a '<' is present, saving three string passes on
                // plain lines.
                if (content.IndexOf('<') > -1)
                {
                    content = content.Replace("<br>", "\n");
                    content = content.Replace("-<zz>", "- ");
                    content = content.Replace("<zz>", "- ");
                }
                // A missing line leaves the authored text in place.
                if (!content.Equals("IAMERROR"))
                {
                    text.text = content;
                    text.SetAllDirty();
                }
            }
        }
    }
}
