/*
 * Swaps between this level and another. In additive mode it hides this level, strips its camera's
 * MainCamera tag and audio listener, and loads the other scene on top. Otherwise it unloads the
 * scene named `thisLevelName` and tells the object named "Burger Main Camera" to run
 * `ReloadAgain`, which restores the tag, listener and level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSwitchAdditive : MonoBehaviour
{
    public bool loadAdditive;
    public string thisLevelName;
    public GameObject thisLevelParent;
    public GameObject cameraGO;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void LevelSwitch(string levelName)
    {
        if (loadAdditive)
        {
            // Untagging stops `Camera.main` from resolving to this camera while the added scene
            // runs.
            cameraGO.gameObject.tag = "Untagged";
            cameraGO.GetComponent<AudioListener>().enabled = false;
            thisLevelParent.SetActive(false);
            SceneManager.LoadScene(levelName, LoadSceneMode.Additive);

        }
        else
        {
            SceneManager.UnloadScene(thisLevelName);
            GameObject go = GameObject.Find("Burger Main Camera");
            // `GameObject.Find` returns null if no active object has that name.
            go.SendMessage("ReloadAgain");
        }
    }
    public void ReloadAgain()
    {
        cameraGO.gameObject.tag = "MainCamera";
        cameraGO.GetComponent<AudioListener>().enabled = true;
        thisLevelParent.SetActive(true);
    }
}
