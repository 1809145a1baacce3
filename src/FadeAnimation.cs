/*
 * Fades the renderer material's alpha each frame. With appear set, Start zeroes the alpha and
 * Update adds fadeSpeed while it is below 1. Otherwise Update subtracts fadeSpeed while the alpha
 * is above 0.
 */
using UnityEngine;

public class FadeAnimation : MonoBehaviour
{
    /// <summary>
    /// This is a step per frame, not per second: 0.05 takes 20 frames to go from 0 to 1.
    /// </summary>
    public float fadeSpeed;
    public bool appear;

    private void Start()
    {
        if (appear)
        {
            Color c = GetComponent<Renderer>().material.color;
            c.a = 0;
            GetComponent<Renderer>().material.color = c;
        }
    }

    private void Update()
    {
        Color c = GetComponent<Renderer>().material.color;
        if (appear)
        {
            if (transform.GetComponent<Renderer>().material.color.a < 1)
            {
                c.a += fadeSpeed;
            }
        }
        else
        {
            if (transform.GetComponent<Renderer>().material.color.a > 0)
            {
                c.a -= fadeSpeed;
            }
        }
        GetComponent<Renderer>().material.color = c;
    }
}
