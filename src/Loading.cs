using UnityEngine.SceneManagement;
using DG.Tweening;
public class Loading {
	/// <summary>
	/// Shows the loading scene, then loads the scene.
	/// </summary>
	public static void LoadScene (string scene, string loadingScene, bool flag = true) {
		SceneManager.LoadScene (loadingScene);
		DOVirtual.DelayedCall (1f, () => SceneManager.LoadScene (scene));
	}
}
