/*
 * Saves a numbered, upscaled screenshot when K is pressed or from the context menu.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

    private int screenshotIndex = 0;
    public int supersize = 4;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            Take();
        }
    }

    [ContextMenu("TakeScreenShot")]
    public void Take()
    {
        // Post-increment names the file with the old index, hence the log's minus one.
        Application.CaptureScreenshot("Screenshot_" + (screenshotIndex++) + ".png", supersize);
        Debug.Log("Screenshot saved: Screenshot_" + (screenshotIndex - 1));
    }

}
