using UnityEngine;

// Cabs drive with the bus's AI.
[System.Serializable]
public class Car2AI_Script : BusAI_Script {
}
