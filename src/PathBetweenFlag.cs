using UnityEngine;

/// <summary>
/// The dotted path leading to a quest flag: drawn at once, or drawn with its animation when the
/// quest has just opened.
/// </summary>
public class PathBetweenFlag : MonoBehaviour
{
    public bool done;

    public void showPathWithAnimation()
    {
        done = true;
        gameObject.SetActive(true);
        Animator animator = GetComponent<Animator>();
        if (animator != null) animator.SetTrigger("draw");
    }

    public void showPathDone()
    {
        done = true;
        gameObject.SetActive(true);
    }
}
