using UnityEngine;

// Cars drive with the bus's AI.
[System.Serializable]
public class Car1AI_Script : BusAI_Script {
}
