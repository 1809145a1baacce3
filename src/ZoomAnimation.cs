/*
 * Grows the object's x and y scale every frame for zoomDuration seconds after Start.
 */
using UnityEngine;

public class ZoomAnimation : MonoBehaviour
{
	public float zoomSpeed;
	public float zoomDuration;
	private float timeLeft;
	void Start()
	{
		timeLeft = zoomDuration;
	}
	void Update () {
		timeLeft -= Time.deltaTime;
		// The growth is per frame: a zoomSpeed of 0.01 over 1 s at 60 fps adds about 0.6.
		if(timeLeft>0.0f)
		{
			this.transform.localScale += new Vector3(zoomSpeed, zoomSpeed, 0.0f);
		}
	}
}
