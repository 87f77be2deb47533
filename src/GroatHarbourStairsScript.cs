/*
 * Shows this object's renderer only while Nelly's x is above 5.65 and hides it at 5.65 or below,
 * checking every frame. The mover is fetched again if it is missing. The renderer is written only
 * when its state has to change.
 */
using UnityEngine;

public class GroatHarbourStairsScript : ObjectInteractive 
{
    float nellyXPos;
    MoveObject nellyM;
    void Start()
    {
        nellyM = theCalls.GetNellyMover();
        nellyXPos = nellyM.GetPosition().x;
    }
    void Update()
    {
        if (!nellyM) {
            nellyM = theCalls.GetNellyMover();
        }
        if (nellyM) {
            nellyXPos = nellyM.GetPosition().x;
            if (nellyXPos > 5.65f && !gameObject.GetComponent<Renderer>().enabled) {
                gameObject.GetComponent<Renderer>().enabled = true;
            } else if (nellyXPos <= 5.65f && gameObject.GetComponent<Renderer>().enabled) {
                gameObject.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
