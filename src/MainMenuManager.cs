using UnityEngine;

public class MainMenuManager : MonoBehaviour {
    void Start () {
        // Lets the game flash its "continuing" banner when a saved run is resumed from here.
        ApplicationSettings.comingFromMainMenu = true;
    }
}
