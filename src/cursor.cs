using UnityEngine;

/// <summary>
/// The tutorial's hint hand. Its Animator plays the swipe hint unless "Cklik" is set, which plays the
/// tap hint instead.
/// </summary>
public class cursor : MonoBehaviour
{
    Animator cursorAnimator;

    void Awake()
    {
        cursorAnimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Shows the tap hint: tap the pair to rotate it.
    /// </summary>
    public void Ckilcer()
    {
        cursorAnimator.SetBool("Svipe", false);
        cursorAnimator.SetBool("Cklik", true);
    }

    /// <summary>
    /// The pair stands right, so the tap hint turns into the swipe hint: drag it onto the board.
    /// </summary>
    public void cursorCklikCursorSvipeStart()
    {
        cursorAnimator.SetBool("Cklik", false);
        cursorAnimator.SetBool("Svipe", true);
    }
}
