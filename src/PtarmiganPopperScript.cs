/*
 * On Awake, fires the "Interact" trigger on the object's Animator if one is attached.
 */
using UnityEngine;

public class PtarmiganPopperScript : MonoBehaviour {

	private void Awake () 
	{
		Animator anim = gameObject.GetComponent<Animator>();
		if (anim) {
			anim.SetTrigger("Interact");
		}
	}
}
