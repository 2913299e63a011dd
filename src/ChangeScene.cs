using UnityEngine.SceneManagement;
using DG.Tweening;
public class ChangeScene {
	/// <summary>
	/// The screen fades for the given seconds, then the scene loads.
	/// </summary>
	public static void StartChange (string scene, float time) {
		DOVirtual.DelayedCall (time, () => SceneManager.LoadScene (scene));
	}
}
