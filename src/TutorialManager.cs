/*
 * Shows a tutorial popup at most once per name, remembered through the name plus Seen preference.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	public static void ShowTutorial(string tutName) {
		if (NCPlayerPrefs.GetInt(tutName + "Seen", 0) == 0) {
			GameObject pers = null;
			
			if (pers == null) pers = GameObject.FindGameObjectWithTag("PersistentTag");
			
			// With a Gui on the persistent object, any active display is stopped and the regular
			// cursor shown; without one the cursor is reset directly. Either way overlay limbo is
			// purged before the popup loads.
			if (pers != null) {
				Gui guiInst = pers.GetComponent<Gui>();
				if (guiInst) {
					if (guiInst.GetActiveMode() != Gui.activeMode.Nothing) guiInst.StopDisplayOfAnything();
					guiInst.HideTutorialNote();
					guiInst.ChangeToRegularCursor();
					guiInst.ShowCursor();
				} else {
					Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
					Cursor.visible = true;
					NCGUI.ClearItemPreview();
				}
				
				BackgroundEventsClass be = null;
				be = pers.GetComponent<BackgroundEventsClass>();
				if (be != null) be.SetActiveTutorial(tutName);
				
				NCGUI.PurgeOverlayLimbo();
				
				// Loaded from resources as TutorialPopup followed by the name.
				NCGUI.LoadAndShowOverlayFromResources("TutorialPopup" + tutName, null);
				NCPlayerPrefs.SetInt(tutName + "Seen", 1);
			} else {
				Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
				Cursor.visible = true;
				NCGUI.ClearItemPreview();
				NCGUI.PurgeOverlayLimbo();
				
				NCGUI.LoadAndShowOverlayFromResources("TutorialPopup" + tutName, null);
				NCPlayerPrefs.SetInt(tutName + "Seen", 1);
			}
		}
	}
}
