/*
 * Drives the locket light ray of the minigame. Using the Locket here while "minigameRunning" is
 * set queues ActivateLightRay. That method turns on the "ShaftOfGold" line renderer and the glint
 * light and sets "rayGunning". Each frame, Update then points the line's second point at
 * BeamTarget, sets its alpha from the distance and moves the light with it. DeactivateRay or
 * DeactivateRayNoAnim turn all of this off.
 */
using UnityEngine;

public class VCLightScript : ObjectInteractive {
	bool raying = false;
    public Texture2D crosshairs;
	LineRenderer slr;
	
	GameObject theLight;
	GameObject beamTarget;
	Vector3 startPos;
	Color32 lineCol;
	
	float currentAlpha;
    
	public void Start() {
		theLight = theCalls.GameObjectFind("GlintlightBg");
		beamTarget = theCalls.GameObjectFind("BeamTarget");
	}
	
	public override void Examine(RaycastHit hit, PositionAndNameEventArgs posAName) {
		QueueDisplayStringWithNumber(4945);
    }
	
	
	public override void Interact(RaycastHit hit, PositionAndNameEventArgs posAName) {
		//id 5009
		QueueDisplayStringWithNumber(5009);
	}
	
	public override void InteractInventory(RaycastHit hit, PositionAndNameEventArgs posAName, string activeInventory){
		
		// Any other item, or the Locket before the minigame starts, does nothing here.
		if(activeInventory.Equals("Locket") && GetFlag("minigameRunning")){
				//only place locket can be used
			theCalls.QueueAnimationForProtagonist("SecondModifiedInteract");
			QueueInvokeInThisObject("ActivateLightRay");
			theCalls.ResetActiveItemInInventory();
		}
	}
	
	public void ActivateLightRay(){
		NCGUI.SetPullTabsActiveState(false);
		GameObject go = theCalls.GameObjectFind("ShaftOfGold");
		
		if(go){
			slr = go.GetComponent<LineRenderer>();
			if(slr){
				// raying and "rayGunning" are set only when both the "ShaftOfGold" object and its
				// LineRenderer exist; the light below is turned on either way.
				raying = true;
				slr.enabled = true;
				lineCol = slr.material.color;
				SetFlag("rayGunning", true);
				startPos = new Vector3(9.6f, -1.75f, 21.5f);
			}
		}
		// Looked up again here when Start found nothing.
		if(theLight==null)
			theLight = theCalls.GameObjectFind("GlintlightBg");
		if(theLight){
			theLight.GetComponent<Light>().enabled = true;
		}
	}
	
	public void DeactivateRay(){
		NCGUI.SetPullTabsActiveState(true);
		
		if(raying){
			
			DoAnimationForObject("TMAlt3", "Nelly");
			if(slr){
				slr.enabled = false;
				raying = false;
				SetFlag("rayGunning", false);
			}
		}
		if(theLight==null)
			theLight = theCalls.GameObjectFind("GlintlightBg");
		if(theLight){
			theLight.GetComponent<Light>().enabled = false;
		}
		theGui.ChangeToRegularCursor();
	}
	
	/// <summary>
	/// Same as DeactivateRay but without Nelly's TMAlt3 animation. The ray is turned off only when
	/// both raying and the renderer hold.
	/// </summary>
	public void DeactivateRayNoAnim(){
		NCGUI.SetPullTabsActiveState(true);
		
		if(raying && slr){
			slr.enabled = false;
			raying = false;
			SetFlag("rayGunning", false);
			
		}
		if(theLight==null)
			theLight = theCalls.GameObjectFind("GlintlightBg");
		if(theLight){
			theLight.GetComponent<Light>().enabled = false;
		}
		theGui.ChangeToRegularCursor();
	}
 	
	#region Events
	
    public void Update() {
		
		if(raying && slr && beamTarget){
			if(BackgroundEventsClass.MousePointerCurrentlyActive){
				theGui.ChangeCursorTexture(crosshairs, new Vector2(0.5f, 0.5f));
			}
			Vector3 end = beamTarget.transform.position;
			slr.SetPosition(1, end);
			float currentDistance = Vector3.Distance(startPos, end);
			// Alpha rises in a straight line from 40 at distance 0 to 255 at distance 4. At
			// distance 2 it is 215/4*2+40 = 147.5, stored as byte 147.
			if(currentDistance<4.0f){
				currentAlpha = 215f/4.0f*currentDistance+40.0f;
				lineCol.a = (byte)currentAlpha;
				slr.material.color = lineCol;
			}else{
				// Past distance 4, alpha is set to 255 once; later frames skip the write while
				// currentAlpha stays at 255.
				if(currentAlpha<255){
					currentAlpha = 255.0f;
					
					lineCol.a = (byte)255;
					slr.material.color = lineCol;
				}
			}
			
			// The light follows the beam end in x and y, at a fixed z of 10.
			theLight.transform.position = new Vector3(end.x, end.y, 10.0f);
		}
    }
	#endregion
}
