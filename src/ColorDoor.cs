/*
 * Loops the object's material color through half-bright red, green and yellow, 0.3 seconds per
 * step, without end.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour {
	private Material mat;
	// Use this for initialization
	void Start () {
		// Reading .material gives this renderer its own material instance, so other objects
		// sharing the material are not recolored.
		mat = GetComponent<Renderer> ().material;

		Sequence mySequence = DOTween.Sequence ();

		mySequence.Append (mat.DOColor (Color.red * 0.5f, 0.3f));
		mySequence.Append (mat.DOColor (Color.green*0.5f, 0.3f));
		mySequence.Append (mat.DOColor (Color.yellow*0.5f, 0.3f));
		mySequence.SetLoops (-1, LoopType.Restart).SetEase(Ease.Linear);
	}
	

}
