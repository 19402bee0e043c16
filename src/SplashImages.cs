/*
 * Shows each splash image in array order, waiting for the seconds returned by its play() and then
 * its hide(), and after the last image starts loading the next scene by build index.
 */
using UnityEngine;
using System.Collections;

public class SplashImages : MonoBehaviour {

	public int splashIndex = 0;

	public BaseImage[] splashImages;

	public void Start () {
		StartCoroutine(handleSplashImages());
	}

	IEnumerator handleSplashImages(){

		for(int loop_count =0; loop_count < splashImages.Length; loop_count++){
			
			splashImages[loop_count].gameObject.SetActive(true);

			yield return new WaitForSeconds(splashImages[loop_count].play());

			yield return new WaitForSeconds(splashImages[loop_count].hide());

		}

		StartCoroutine(LoadScreen.ChangeLevel(Application.loadedLevel + 1));

	}
}
