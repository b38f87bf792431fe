/*
 * On the first tap, closes the opening screen by setting the animator's "close" flag and
 * activating the sibling Canvas_play; once keeps this from repeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayOpen : MonoBehaviour {
    //オブジェクト用
    private Animator animator;
    private GameObject openObject;
    private bool once;

    //Start
    void Start () {
        animator = this.gameObject.GetComponent<Animator>();
        openObject = this.gameObject.transform.parent.Find("Canvas_play").gameObject;
    }
	
	//Update
	void Update () {
        if (TouchManager.clicked && !once) {
            animator.SetBool("close", true);
            openObject.SetActive(true);
            once = true;
        }
    }

    /// <summary>
    /// Deactivates this whole object; Update never calls it.
    /// </summary>
    public void SetFalseEnabled(){
        this.gameObject.SetActive(false);
    }
}
