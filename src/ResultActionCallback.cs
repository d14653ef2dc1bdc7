/*
 * When its animator state exits, it tells the ResultSceneUIMgr on the Canvas object and then stops
 * the animator.
 */
using UnityEngine;

public class ResultActionCallback : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ResultSceneUIMgr CallbackScene = GameObject.Find("Canvas").GetComponent("ResultSceneUIMgr") as ResultSceneUIMgr;
        CallbackScene.OnActionStateExit();

        animator.enabled = false;
    }
}
