/*
 * On the first mouse press or tap, asks MyAdManager to preload an interstitial and a rewarded ad.
 * It then loads the play scene 0.1 s later, replacing the current scene.
 */
using UnityEngine;
using DigitalRubyShared;


public class Logo_Controller : MonoBehaviour {
    private bool inputReceived;

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0)) {
            if (!inputReceived) {
                FindObjectOfType<MyAdManager>().LoadInterstitial();
                FindObjectOfType<MyAdManager>().LoadRewarded();

                // Set before the delayed load, so presses during the 0.1 s wait do not queue more
                // preloads or loads.
                inputReceived = true;
                Invoke("LoadScene", 0.1f);
            }

        }

    }

    private void LoadScene() {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.SCENE_NAME_PLAY, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
}
