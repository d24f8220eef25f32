/*
 * Flashes boost flames on a timer. One second after Start and every two seconds after that,
 * FlameOn shows both boost objects and hides the indicator renderers. One second later, FlameOff
 * shows the indicators again and turns the boosts off.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bikeFlame : MonoBehaviour {
	public GameObject boostL;
	public GameObject boostR;
	public Transform [] Indicators;
	public virtual void  Start (){
		InvokeRepeating ("FlameOn",1,2);

		foreach (Transform indicator in Indicators) {
			indicator.GetComponent<Renderer>().enabled = false;
		}
	}
	public virtual void  FlameOn (){
			boostL.SetActiveRecursively(true);
			boostR.SetActiveRecursively(true);
			foreach (Transform indicator in Indicators) {
			indicator.GetComponent<Renderer>().enabled = false;
			}
		
			StartCoroutine(  FlameOff(1) );
	}
	public virtual IEnumerator  FlameOff ( float waitForSec  ){
			yield return new WaitForSeconds (waitForSec);
			foreach (Transform indicator in Indicators) {
				indicator.GetComponent<Renderer>().enabled = true;
			}
			boostL.SetActiveRecursively(false);
			boostR.SetActiveRecursively(false);
	}
	
	public virtual void Main()
	{
	}
}
