/*
 * Spins the object about the world y axis 0.6 degrees per frame and pauses while a touch is down.
 * When the touch ends, a leftward swipe sets the spin to 0.6, a rightward swipe sets it to -0.6,
 * and no horizontal movement keeps the current direction.
 */
using UnityEngine;

[System.Serializable]
public class rotate : MonoBehaviour {
	Vector3 endPosition = Vector3.zero;
	Vector3 startPosition = Vector3.zero;
	private bool spinning=true;
	private float direction=0.6f;
	private float startPosX; 
private float endPosX; 
private float deltaX; 
	public virtual void Update () {
		
		if(spinning)
		transform.Rotate(0,direction,0,Space.World);
if (Input.touchCount>0){
	
	foreach (Touch touch in Input.touches) 
{ 
	TouchPhase touchPhase = touch.phase;
if(touchPhase==TouchPhase.Began){
spinning=false;
startPosX = touch.position.x; 
}
if(touchPhase==TouchPhase.Canceled){

continue;
}
if(touchPhase==TouchPhase.Ended){
spinning=true;
endPosX = touch.position.x; 
deltaX = startPosX - endPosX; 
if(deltaX > 0) 
direction=0.6f; 
else if (deltaX < 0) 
direction=-0.6f;
}
}
}
}
	public virtual void Main()
	{
	}
}
