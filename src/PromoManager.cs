/*
 * Plays an intro animation on the objects named "Title" and "3". The title grows from zero over
 * 1.5 seconds, then the "3" pops in over 0.25 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class PromoManager : MonoBehaviour {
    void Start () {
        GameObject titleO = GameObject.Find("Title");
        GameObject threeO = GameObject.Find("3");

        titleO.transform.localScale = new Vector3(0,0);
        threeO.transform.localScale = new Vector3(0,0);

        titleO.transform.DOScale(new Vector3(1,1), 1.5f).OnComplete(() => {
            threeO.transform.DOScale(new Vector3(1,1), 0.25f).OnComplete(() => {
                // Reparenting the "3" under the title makes it shake together with the title.
                threeO.transform.SetParent(titleO.transform);
                titleO.transform.DOShakeScale(0.65f, 0.25f, 5, 90, true);
            });
        });
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
