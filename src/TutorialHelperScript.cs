/*
 * On the first collider entering this trigger, finds the object named "TutorialPfb(Clone)" and
 * calls the TutorialPlayer step chosen by DoWhenReached; later entries are ignored until ResetUsed
 * runs.
 */
using UnityEngine;
using UnityScript.Lang;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class TutorialHelperScript : MonoBehaviour
{
    private bool Used = false;

    /// <summary>
    /// 0 starts the circle-check coroutine, 1 waits for crouch, 2 waits for release.
    /// </summary>
    public int DoWhenReached;
    public virtual void OnTriggerEnter(Collider col)
    {
        if (Used)
        {
            return;
        }
        // Set before dispatch, so any other DoWhenReached value still uses up the trigger.
        Used = true;
        if (DoWhenReached == 0)
        {
            StartCoroutine(((TutorialPlayer)(GameObject.Find("TutorialPfb(Clone)").GetComponent(typeof(TutorialPlayer)))).DidTutorialGetToCircle());
        }
        else if (DoWhenReached == 1)
        {
            ((TutorialPlayer)(GameObject.Find("TutorialPfb(Clone)").GetComponent(typeof(TutorialPlayer)))).WaitForPlayerToCrouch();
        }
        else if (DoWhenReached == 2)
        {
            ((TutorialPlayer)(GameObject.Find("TutorialPfb(Clone)").GetComponent(typeof(TutorialPlayer)))).WaitForPlayerToRelease();
        }
    }

    public virtual void ResetUsed()
    {
        Used = false;
    }

    public TutorialHelperScript()
    {
    }

    public virtual void Main()
    {
    }
}
