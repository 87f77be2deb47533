using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Like NCGUILocalisedText, but with a second ID used by LocalizeWSA.
/// </summary>
public class NCGUILocalisedTextConfigurable : MonoBehaviour {

    public int LocaliseID;

    public int LocaliseWSAID;

	// Use this for initialization
	void Start () {
        Localize();
	}

    public void Localize()
    {
        if (LocaliseID != 0)
        {
            Text text = GetComponent<Text>();
            if (text)
            {
                //correct the localize ID. Mobile stuff has IDs less than 1000. Except, some of the new ones added after a certain date have numbers under a thousand, but always >= 600.
                //which means that sometime in the future there might be a conflict with a very low-id code. Fingers crossed that it's after I've cleared up the back log of work. :/
                if (LocaliseID < 1000)
                {
                    // The remap writes back into LocaliseID, so repeated calls keep adding; e.g.
                    // 5500 becomes 6500, then 7500.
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
                if (content.IndexOf('<') > -1)
                {
                    content = content.Replace("<br>", "\n");
                    content = content.Replace("-<zz>", "- ");
                    content = content.Replace("<zz>", "- ");
                }
                if (!content.Equals("IAMERROR"))
                {
                    text.text = content;
                    text.SetAllDirty();
                }
            }
        }
    }

    /// <summary>
    /// Gated on LocaliseID being nonzero, not LocaliseWSAID, so a zero LocaliseID skips this even
    /// when a WSA ID is set.
    /// </summary>
    public void LocalizeWSA()
    {
        if (LocaliseID != 0)
        {
            Text text = GetComponent<Text>();
            if (text)
            {
                //correct the localize ID. Mobile stuff has IDs less than 1000. Except, some of the new ones added after a certain date have numbers under a thousand, but always >= 600.
                //which means that sometime in the future there might be a conflict with a very low-id code. Fingers crossed that it's after I've cleared up the back log of work. :/
                if (LocaliseWSAID < 1000)
                {
                    // The remap writes back into LocaliseWSAID, so a second call shifts it again,
                    // e.g. 600 becomes 7600 then 8600.
                    LocaliseWSAID = LocaliseWSAID + 7000;
                }
                else if (LocaliseWSAID >= 6000 && LocaliseWSAID < 7000)
                {
                    LocaliseWSAID += 1000;
                }
                else if (LocaliseWSAID >= 5000 && LocaliseWSAID < 6000)
                {
                    LocaliseWSAID += 1000;
                }

                string content = FileLoader.GetLineContent(LocaliseWSAID);
                if (content.IndexOf('<') > -1)
                {
                    content = content.Replace("<br>", "\n");
                    content = content.Replace("-<zz>", "- ");
                    content = content.Replace("<zz>", "- ");
                }
                // A missing line leaves the existing text unchanged.
                if (!content.Equals("IAMERROR"))
                {
                    text.text = content;
                    text.SetAllDirty();
                }
            }
        }
    }
}
