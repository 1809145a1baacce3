/*
 * Slides the object along its local x axis by moveSpeed each frame until moveDuration seconds have
 * passed since Start. Direction 0 moves it left and 1 moves it right.
 */
using UnityEngine;

public class TranslateAnimation : MonoBehaviour
{
    public float moveSpeed;

    public float moveDuration;
    public int direction;
    private float timeLeft;

    private const int LEFT = 0;
    private const int RIGHT = 1;

    private void Start()
    {
        this.timeLeft = this.moveDuration;
    }

    private void Update()
    {
        // The limit is counted in seconds but each step happens per frame, so the distance covered
        // depends on the frame rate. Any other direction value leaves the object still.
        this.timeLeft -= Time.deltaTime;

        if (this.timeLeft > 0)
        {
            switch (direction)
            {
                case LEFT:
                    transform.localPosition -= new Vector3(moveSpeed, 0, 0);
                    break;
                case RIGHT:
                    transform.localPosition += new Vector3(moveSpeed, 0, 0);
                    break;
                default:
                    break;
            }
        }
    }
}
