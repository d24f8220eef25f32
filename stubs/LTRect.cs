// Stand-in for LeanTween's LTRect (LeanTween is not served by NuGet): a rect the scripts lay out with.
using UnityEngine;

public class LTRect
{
	public Rect rect;
	public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}
