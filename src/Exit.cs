using UnityEngine;
using System.Collections;

/// <summary>
/// Back key: shows the exit ad and quits. Each step blocks it with StopIEnum while it changes over
/// and unblocks it (stopAtLoading = false, or EnableExitClick) once the new step shows. An Exit
/// takes over, unblocked, each time it is enabled, as when its level shows again.
/// </summary>
public class Exit : MonoBehaviour
{
    public static Exit exit;
    public static bool stopAtLoading;

    void OnEnable()
    {
        exit = this;
        stopAtLoading = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !stopAtLoading)
        {
            AdsController._adsController.ON_EXIT();
            Application.Quit();
        }
    }

    public void StopIEnum()
    {
        StopAllCoroutines();
        stopAtLoading = true;
    }

    public IEnumerator EnableExitClick()
    {
        yield return new WaitForSeconds(0.5f);
        stopAtLoading = false;
    }
}
