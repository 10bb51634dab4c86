// Stand-in for Initiate, the fade-transition script: on an object kept across scene loads, the screen
// fades to the colour over the given seconds, the scene loads, and it fades back in over as long.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    static Fader running;

    // Ignored while a fade runs.
    public static void Fade(string scene, Color color, float seconds)
    {
        if (running != null && !running.gameObject.destroyed) return;
        var holder = new GameObject("Fader");
        Object.DontDestroyOnLoad(holder);
        running = holder.AddComponent<Fader>();
        running.StartCoroutine(running.Play(scene, color, seconds));
    }
}

class Fader : MonoBehaviour
{
    internal IEnumerator Play(string scene, Color color, float seconds)
    {
        Debug.Log($"Fade to {color} over {seconds} s, into {scene}");
        yield return new WaitForSeconds(seconds);
        SceneManager.LoadScene(scene);
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}
