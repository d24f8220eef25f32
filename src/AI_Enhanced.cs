using UnityEngine;

[System.Serializable]
public class AI_Enhanced : MonoBehaviour {
	// While set, every bus stands still.
	public static bool stopAIBus;
}
