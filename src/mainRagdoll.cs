/*
 * Moves the main camera after this object whenever the object enters the outer 30 percent band of
 * the viewport, so it is pulled back toward the centre. Each axis is only moved while the camera's
 * current position is inside half the world view area.
 */
using UnityEngine;

public class mainRagdoll : MonoBehaviour
{
    private const float border = 0.3f;
    private Vector3 CameraPos;
    private Vector3 ObjectPos;
    private bool camMoved = false;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void FixedUpdate()
	{		
        CameraPos = Camera.main.gameObject.transform.position;
		ObjectPos = Camera.main.WorldToViewportPoint(gameObject.transform.position);
        // With a width of 10 and the object at x = -3, the camera moves to -3 + 10 * 0.2 = -1. The
        // guard checks where the camera is before this step, not the new value.
        if (ObjectPos.x < border && CameraPos.x > -MApplication.instance.worldViewArea.width * 0.5f)
        {
            CameraPos.x = gameObject.transform.position.x +
                          MApplication.instance.worldViewArea.width*(0.5f - border);
            camMoved = true;
        }
        // The x checks exclude each other, since a viewport x cannot be both below 0.3 and above
        // 0.7.
        if (ObjectPos.x > 1.0f-border && CameraPos.x < (MApplication.instance.worldViewArea.width * 0.5f))
        {
            CameraPos.x = gameObject.transform.position.x -
                          MApplication.instance.worldViewArea.width*(0.5f - border);
            camMoved = true;
        }
        if (ObjectPos.y < border && CameraPos.y > -MApplication.instance.worldViewArea.height * 0.5f)
        {
            CameraPos.y = gameObject.transform.position.y +
                          MApplication.instance.worldViewArea.height*(0.5f - border);
            camMoved = true;
        }
        if (ObjectPos.y > 1.0f-border && (CameraPos.y < MApplication.instance.worldViewArea.height * 0.5f))
        {
            CameraPos.y = gameObject.transform.position.y -
                          MApplication.instance.worldViewArea.height*(0.5f - border);
            camMoved = true;
        }
        // The camera's z is copied through unchanged. camMoved is reset so the next physics step
        // starts clear.
        if (camMoved)
        {
            Camera.main.gameObject.transform.position = CameraPos;
            camMoved = false;
        }
	}
}
