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
                int lineID = LocaliseID;
                if (lineID < 1000)
                {
                    // The remap works on a local copy, so a second Localize call gives the same
                    // line, e.g. 600 becomes 7600 each time.
                    lineID = lineID + 7000;
                }
                else if (lineID >= 6000 && lineID < 7000)
                {
                    lineID += 1000;
                }
                else if (lineID >= 5000 && lineID < 6000)
                {
                    lineID += 1000;
                }

                string content = FileLoader.GetLineContent(lineID);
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
