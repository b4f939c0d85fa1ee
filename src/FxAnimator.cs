/*
 * Fires the Animator trigger named by animationName once, when the object starts.
 */
using UnityEngine;

public class FxAnimator : MonoBehaviour
{
    public string animationName;
    [HideInInspector]
    public Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        animator.SetTrigger(animationName);
    }

    void Update()
    {
    }
}
