using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While isScale, sizes the camera from min to max to keep every listed object in view.
/// </summary>
public class CameraScaler : MonoBehaviour
{
	public bool isScale = false;

	private float minSize, maxSize;
	private static List<GameObject> objects = new List<GameObject> ();

	public void SetSize (float min, float max)
	{
		minSize = min;
		maxSize = max;
	}

	public static void AddObjectToList (GameObject obj)
	{
		objects.Add (obj);
	}

	void Update ()
	{
		if (!isScale)
			return;
		Camera camera = GetComponent<Camera> ();
		float size = minSize;
		foreach (GameObject obj in objects) {
			if (obj == null)
				continue;
			Vector3 offset = obj.transform.position - transform.position;
			size = Mathf.Max (size, Mathf.Max (Mathf.Abs (offset.y), Mathf.Abs (offset.x) / camera.aspect));
		}
		camera.orthographicSize = Mathf.Min (size, maxSize);
	}
}
