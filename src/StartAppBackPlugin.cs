using UnityEngine;

/// <summary>
/// Loads a StartApp ad and sends the back key to StartApp first. The app quits only when StartApp
/// does not handle the press.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {
  
  // Use this for initialization
  void Start () {
    StartApp.StartAppWrapper.loadAd();
  }
  
  // Update is called once per frame
  void Update() {
    if (Input.GetKeyUp(KeyCode.Escape)) {
      if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
          exit();
      }
    }
  }

  void exit() {
    Application.Quit();
  }
}
