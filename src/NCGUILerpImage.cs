/*
 * Moves, scales and fades its own Image from the from image's placement toward the to image's over
 * one second of scaled time. It then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class NCGUILerpImage : MonoBehaviour {

    public Image from;
    public Image to;

    private Image target;
    
    // Use this for initialization
    void Start()
    {
        // Alpha starts at 0 so nothing shows before the first Update places the image.
        target = GetComponent<Image>();
        Color o = target.color;
        o.a = 0;
        target.color = o;
    }


    float progress = 0;

	// Update is called once per frame
	void Update () {
        // While either endpoint or the target is missing, progress does not advance.
        if (!from || !to || !target)
        {
            return;
        }

        progress += Time.deltaTime;

        progress = Mathf.Clamp01(progress);

        target.transform.position = Vector3.Lerp(from.transform.position, to.transform.position, progress);
        target.transform.localScale = Vector3.Lerp(from.transform.localScale, to.transform.localScale, progress);

        Color begin = from.color;
        Color end = to.color;
        // RGB comes from the to image, and only alpha blends. At progress 0.5 with alphas 0.2 and
        // 1, alpha is 0.6.
        end.a = Mathf.Lerp(begin.a, end.a, progress);
        target.color = end;
        
        // Clamp01 makes progress exactly 1 on the last frame, so this comparison is reached.
        if (progress == 1)
            Destroy(gameObject);
	}
}
