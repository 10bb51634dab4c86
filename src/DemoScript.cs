/*
 * Fades to the configured scene in the configured colour when GoFade is called.
 */
using UnityEngine;

public class DemoScript : MonoBehaviour
{
    public string scene;
    public Color loadToColor = Color.white;

    public void GoFade()
    {
        Initiate.Fade(scene, loadToColor, 1.0f);
    }
}
