using UnityEngine;

/// <summary>
/// The full-screen animation of a spell being cast.
/// </summary>
public class SpellAnimation : MonoBehaviour
{
    public Animator animator;

    public void play(Spell spell)
    {
        animator.SetInteger("spellId", spell.spellId);
        animator.SetTrigger("play");
    }
}
