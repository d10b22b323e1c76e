/*
 * Holding Minus zooms the orthographic view out toward size 16, and holding Equals zooms in toward
 * 4, at 0.25 per frame.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKey (KeyCode.Minus))
		{
			camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, 16.0f, 0.25f);
		}
		else if(Input.GetKey (KeyCode.Equals))
		{
			camera.orthographicSize = Mathf.MoveTowards(camera.orthographicSize, 4.0f, 0.25f);
		}
	}
}
