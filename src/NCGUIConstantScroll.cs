/*
 * Moves this object at a constant speed scaled to screen height. Once it has scrolled for longer
 * than the cutoff, it calls AfterCredits1 once: on the VolcanoCraterBG on "Background" when the
 * loaded level is 33, otherwise on the CreditsLoader on "CreditsLoader". Awake fixes the speed,
 * and Update moves the object and makes the call.
 */
using UnityEngine;

public class NCGUIConstantScroll : MonoBehaviour {
    public Vector3 PixelsPerSecond;

    Vector3 PixelsPerSecondNormalized;

    public bool StopWhenYAboveHalfScreen;
    public bool doScroll;
    bool sent=false;

    float cutoff= 209;
    Transform trans;
    float timePlayed;

    void Awake()
    {
        trans = gameObject.transform;
        // Speed is scaled once from a 1080-pixel-high reference, e.g. 100 per second becomes about
        // 66.7 on a 720-high screen. Later changes to PixelsPerSecond or the resolution are not
        // picked up.
        PixelsPerSecondNormalized = PixelsPerSecond * ((float)Screen.height/(float)1080);

    }
    void Update()
    {
        if (gameObject && gameObject.activeSelf)
        {
            if (doScroll)
            {
                float td = Time.deltaTime;
                // Only time spent scrolling while active counts toward the cutoff, which is
                // compared in seconds.
                timePlayed = timePlayed + td;
                trans.position += PixelsPerSecondNormalized * td;
                // sent is set only when the target component is found, so the lookup is retried
                // every frame until it succeeds.
                if (StopWhenYAboveHalfScreen && !sent && timePlayed>cutoff)
                {
                    if (PersistentScript.GetLoadedLevel() == 33)
                    {
                        GameObject obj = GameObject.Find("Background");
                        if (obj)
                        {
                            VolcanoCraterBG vrbt = obj.GetComponent<VolcanoCraterBG>();
                            if (vrbt)
                            {
                                vrbt.AfterCredits1();
                                // Setting sent keeps AfterCredits1 from being called again
                                // on later frames after the cutoff.
                                sent = true;
                            }
                        }
                    }
                    else
                    {
                        GameObject obj2 = GameObject.Find("CreditsLoader");
                        if (obj2)
                        {
                            CreditsLoader credits = obj2.GetComponent<CreditsLoader>();
                            if (credits)
                            {
                                credits.AfterCredits1();
                                sent = true;
                            }
                        }
                    }
                                      
                    
                }

            }
        }
    }

}
