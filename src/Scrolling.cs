/*
 * Drags a target object vertically with the mouse and lets it coast after release. The pointer is
 * projected onto a z-facing plane through this object's start position, and only the y of the hit
 * is used. While the button is held, the object follows frame-to-frame hit deltas; on release, the
 * average drag speed becomes a per-frame step that decays until it falls below a threshold.
 */
using UnityEngine;

public class Scrolling : MonoBehaviour 
{
    public float fResistanceFactor = 0.98f;
    public float fStopThreashold = 0.01f;

    Plane planeHit;
    Vector3 v3StartPos;
    Vector3 v3LastPos;
    Vector3 v3Delta;
    float fStartTime;


    public GameObject scrollObject;
    
    public float scrollMinPos_Y,scrollMaxPos_Y;

    bool bTranslating = false;



    Vector3 GetHitPoint()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float hitdist = 0.0f;
        if (planeHit.Raycast(ray, out hitdist))
        {
            Vector3 targetpoint = ray.GetPoint(hitdist);
            // Copying the target's x and z makes deltas purely vertical; a miss returns
            // Vector3.zero.
            targetpoint.x = scrollObject.transform.position.x;
            targetpoint.z = scrollObject.transform.position.z;
            return targetpoint; 
            
        }
        
        return Vector3.zero;
    }


    // Use this for initialization
    void Start ()
    {
        planeHit = new Plane(Vector3.forward, transform.position);
    }
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetMouseButtonDown(0))
	    {
	        bTranslating = false;
	        v3StartPos = GetHitPoint();
	        v3LastPos = v3StartPos;
	        fStartTime = Time.time;

	    }

	    if (Input.GetMouseButton(0))
	    {
            Vector3 v3CurPos = GetHitPoint();
	        scrollObject.transform.Translate(v3CurPos - v3LastPos);
            v3LastPos = v3CurPos;
	    }

        if (Input.GetMouseButtonUp(0))
        {
            v3Delta = GetHitPoint();
            // Average drag velocity scaled to one frame: 2 units in 0.5 s at deltaTime 0.02 gives
            // 0.08 per frame, which at 0.98 decay drops below 0.01 after about 103 frames. A press
            // and release at the same time divide zero by zero, hence the NaN check.
            v3Delta = (v3Delta - v3StartPos) / (Time.time - fStartTime) * Time.deltaTime;
            bTranslating = true;

            if (float.IsNaN(v3Delta.x))
                v3Delta = Vector3.zero;
        }

        if (bTranslating)
        {
            scrollObject.transform.position += v3Delta;
            v3Delta = v3Delta * fResistanceFactor;
            if (v3Delta.magnitude < fStopThreashold)
                bTranslating = false;
        }

        // Local y is clamped every frame; the two-argument Vector3 also sets local z to 0.
        scrollObject.transform.localPosition = new Vector3(scrollObject.transform.localPosition.x, Mathf.Clamp(scrollObject.transform.localPosition.y, scrollMinPos_Y, scrollMaxPos_Y));
    }
    
}
