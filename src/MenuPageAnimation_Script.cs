/*
 * Animates menu pages in and out and keeps the shared game-state fields in step with the page
 * shown.
 */
using UnityEngine;
using System.Collections;

public class MenuPageAnimation_Script : MonoBehaviour {

    public iTween.EaseType mType = iTween.EaseType.linear;
    public GameObject[] AnimationButton;

    
    public IEnumerator OnEntryAnimation(eGameState myState,float mfDelay=0f)
    {
        // With fewer than two buttons nothing animates, and the state is set on the first step of
        // the coroutine.
        if (AnimationButton.Length > 1)
        {
            for (int i = 0; i < AnimationButton.Length; i++)
            {
                AnimationButton[i].transform.localScale = Vector3.zero;
            }

            for (int i = 0; i < AnimationButton.Length; i++)
            {
                iTween.ScaleTo(AnimationButton[i], iTween.Hash("scale", Vector3.one, "time", 0.2f, "easetype", mType,"islocal",true,"delay",0.5f));
                // Each tween starts 0.5 s after it is queued, and queues are 0.09 s apart. So the
                // third button starts growing at about 0.68 s and reaches full size at 0.88 s.
                yield return new WaitForSeconds(0.09f);
            }

        }

        StaticVariable.mGameState = myState;
    }

    
    public IEnumerator OnExitAnimation(float mfDelay = 0f)
    {
        yield return new WaitForSeconds(mfDelay);
        // Credits is never recorded as a previous state, so returning from the shop cannot target
        // it.
        if (StaticVariable.mGameState != eGameState.Credits)
        {
            StaticVariable.mPreviuosState = StaticVariable.mGameState;
        }
        gameObject.SetActive(false);
    }


}
