/*
 * Forwards pointer calls to the Gui component of the object tagged PersistentTag, which Start
 * looks up once. The calls select the left pointer, the right pointer or the regular cursor. Each
 * call does nothing if no Gui was found.
 */
using UnityEngine;

public class SideSliderFunctions : MonoBehaviour {
	
	private GameObject persist;
	private Gui theGui;
	
	// Use this for initialization
	void Start () {
		if(persist == null){
			persist = GameObject.FindGameObjectWithTag("PersistentTag");
		}
		if(persist != null){
			if(theGui == null){
				theGui = persist.GetComponent<Gui>();
			}
		}
	}
	
	public void PointerLeft(){
		if(theGui){
			theGui.SetPointerLeft();
		}
	}
	
	public void PointerRight(){
		if(theGui){
			theGui.SetPointerRight();
		}
	}
	
	public void PointerNormal(){
		if(theGui){
			theGui.ShowCursor();
		}
	}
}
