/*
 * Shows a tutorial overlay loaded from Resources by name. When the persistent object exists,
 * whatever its Gui displays is stopped and its tutorial note hidden first; without it, as in the
 * intro, the overlay is simply shown.
 */
using UnityEngine;

public class HelpOverlayManager : MonoBehaviour
{

	public static void ShowHelp(string tutName)
	{
		GameObject _PersistentScript = null;

		
		if(_PersistentScript == null)
		{
			_PersistentScript = GameObject.FindGameObjectWithTag("PersistentTag");
		}
		
		if(_PersistentScript != null)
		{	//for most views:
			Gui _Gui = _PersistentScript.GetComponent<Gui>();
			
			if(_Gui)
			{
				if(_Gui.GetActiveMode() != Gui.activeMode.Nothing)
				{
					_Gui.StopDisplayOfAnything();
				}
				_Gui.HideTutorialNote();
			}
			NCGUI.PurgeOverlayLimbo();
			NCGUI.LoadAndShowOverlayFromResources(tutName);
			
		}
		else
		{	//for intro seqence:
			NCGUI.PurgeOverlayLimbo();
			NCGUI.LoadAndShowOverlayFromResources(tutName);
		}
	}
}
