/*
 * Handles left clicks in a 3D scene. Each click casts a ray from mCamera through the mouse
 * position and reacts to the first collider it hits. Named props get their Animator "onclick"
 * trigger, and the window and door objects switch between closed and open variants. A Spine
 * character that is idle plays a laugh with an emoji for two seconds. Start puts the door in its
 * closed state.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaycastTest : MonoBehaviour {
    public Camera mCamera;
    public GameObject chuanhu;
    public GameObject chuanhuKai;
    public GameObject men;
    public GameObject menKai;
    // Use this for initialization
    void Start () {
        men.SetActive(true);
        menKai.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		// Only the nearest hit counts, and the branches are tested in order, so a collider that
		// matches by name is handled before the object-reference checks below it.
		if(Input.GetMouseButtonDown(0))
        {
            Ray r = mCamera.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(r,out RaycastHit hit))
            {
                if (hit.collider.name == "huapeng")
                {
                    hit.collider.GetComponent<Animator>().SetTrigger("onclick");
                }
                else if (hit.collider.name == "caoqiu")
                {
                    hit.collider.GetComponent<Animator>().SetTrigger("onclick");
                }else if(hit.collider.gameObject==chuanhu)
                {
                    chuanhu.SetActive(false);
                }
                else if (hit.collider.gameObject==chuanhuKai)
                {
                    chuanhu.SetActive(true);
                }
                else if (hit.collider.gameObject == men)
                {
                    men.SetActive(false);
                    menKai.SetActive(true);
                }
                else if (hit.collider.gameObject == menKai)
                {
                    men.SetActive(true);
                    menKai.SetActive(false);
                }
                else if (hit.collider.name == "shu")
                {
                    hit.collider.GetComponent<Animator>().SetTrigger("onclick");
                }else if(hit.collider.name== "chushi_1 (1)")
                {
                    var anim=hit.collider.GetComponent<SkeletonAnimation>();
                    // The laugh only starts from idle1. startLaugh switches to smail for two
                    // seconds, so clicks during the laugh are ignored.
                    if(anim.AnimationName=="idle1")
                    {
                        StartCoroutine(startLaugh(hit.collider));                         
                    }
                }
            }
        }
	}

    /// <summary>
    /// Expects a SkeletonAnimation on the collider and a direct child named emoji. Loops smail with
    /// the emoji shown, waits two scaled seconds, then returns to non-looping idle1 and hides the
    /// emoji.
    /// </summary>
    IEnumerator startLaugh(Collider collider)
    {
        var anim = collider.GetComponent<SkeletonAnimation>();
        anim.loop = true;
        anim.AnimationName = "smail";
        collider.transform.Find("emoji").gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        anim.loop = false;
        anim.AnimationName = "idle1";
        collider.transform.Find("emoji").gameObject.SetActive(false);
    }
}
