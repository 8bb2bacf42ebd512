/*
 * Drives the attached Animator and sprite: one call switches the animator to its invisible state,
 * and the other tints the sprite material with one of six random colors.
 */
using UnityEngine;

public class SkillMoveController : MonoBehaviour {
    private Animator animator;
    void Start() {
        animator = GetComponent<Animator>();
    }
    /// <summary>
    /// Needs Start to have cached the Animator first.
    /// </summary>
    public void SetInvisible() {
        animator.SetBool("invisible", true);
    }
    public void SetColor() {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        Color color = Color.white;
        // Integer Range excludes 7, so ran is 1 to 6 and every case matches.
        int ran = Random.Range(1, 7);
        switch (ran) {
            case 1:
                color = Color.red;
                break;
            case 2:
                color = Color.blue;
                break;
            case 3:
                color = Color.cyan;
                break;
            case 4:
                color = Color.gray;
                break;
            case 5:
                color = Color.white;
                break;
            case 6:
                color = Color.yellow;
                break;
        }
        sr.material.color = color;
    }
}
