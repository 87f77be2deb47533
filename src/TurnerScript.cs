/*
 * Spins this object's Image around the z axis while it is enabled and active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnerScript : MonoBehaviour {

    float timer;
    Vector3 turner = Vector3.zero;

    Image ti;

    /// <summary>
    /// Shared by every instance, so the last instance to run Start decides whether all of them
    /// turn.
    /// </summary>
    static bool visible = false;

    // Use this for initialization
    void Start () {
        timer = Time.time;

		ti = gameObject.GetComponent<Image>();
        if(ti && ti.enabled){
            visible = true;
        }
        else{
            visible = false;
        }        
    }

	void FixedUpdate () {
        if(visible && ti && gameObject.activeSelf && ti.enabled){
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the angle grows by 40
            // degrees per second from a starting value equal to Time.time at Start.
            timer += Time.deltaTime * 40;
            turner.z = timer;

            ti.transform.rotation = Quaternion.Euler(turner);
        }
    }

    private static void StartIt(){
        visible = true;
    }
}
