using UnityEngine;

[System.Serializable]
public class Coin_Script : MonoBehaviour {
	// The player's bike riding into the coin counts it and hides the coin.
	public virtual void OnTriggerEnter (Collider other) {
		if(other.name == "BodyCollider") {
			GameControl.coins += 1;
			gameObject.SetActive(false);
		}
	}
}
