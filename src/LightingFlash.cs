/*
 * Makes the attached Image flicker by switching it on and off after random delays. Off phases last
 * 0.02 to 0.075 seconds and on phases last 0.1 to 1.75 seconds, so the light stays mostly on with
 * brief dropouts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightingFlash : MonoBehaviour {
    bool lightOn;
    Image myImage;
    float secondsUntilNextUpdate;
    void Start ()
    {
        myImage = this.GetComponent<Image>();
        // The integer Random.Range excludes its upper bound, so this returns 1 or 2 and the light
        // starts on half the time.
        lightOn = Random.Range(1,3) == 1;
        UpdateLight();
        if (!lightOn)
        {
            secondsUntilNextUpdate = Random.Range(0.02f, 0.075f);
        }
        else
        {
            secondsUntilNextUpdate = Random.Range(0.1f, 1.75f);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Any overshoot past zero is dropped, because the next interval replaces the value instead
        // of being added to it.
        secondsUntilNextUpdate -= Time.deltaTime;

        if (secondsUntilNextUpdate <= 0)
        {
            lightOn = !lightOn;
            UpdateLight();
            if (!lightOn)
            {
                secondsUntilNextUpdate = Random.Range(0.02f, 0.075f);
            }
            else
            {
                secondsUntilNextUpdate = Random.Range(0.1f, 1.75f);
            }
        }
	}

    private void UpdateLight()
    {
        myImage.enabled = lightOn;
    }
}
