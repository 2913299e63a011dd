/*
 * A single scene entry. LoadData reads a scene record by key, shows its name and its icon from
 * Resources/Icon, greys the icon when locked, and keeps both prices as text. OnClick makes the
 * scene current.
 */
using UnityEngine;
using UnityEngine.UI;
//显示金钱关 换车界面的搬运工
public class _SceneButton : SDKComponent {
	public GameDataEditor.GDESceneDataData data;

	public Text sceneName;
	public Image view;
	public Image lockImage;
	public Image outLine;
	public GameObject outlineExtra;

	public string needCoin;
	public string needMoney;
	void Awake(){

	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void LoadData(string key) {
		GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(),key, out data);
		var sprite =Resources.Load<Sprite>("Icon/" + data.viewImage);
		Debug.Log(sprite.name);
		view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
		needCoin= ""+data.money;
		needMoney=""+data.usd;
		sceneName.text = data.sceneShowName;
		if (data.isunlcok==true)
		{
			view.color = Color.white;
			lockImage.gameObject.SetActive(false);
		}
		else {
			// A locked scene is tinted half grey, 0.5 on each channel, with full alpha.
			view.color = new Color(0.5f, 0.5f, 0.5f,1);
			lockImage.gameObject.SetActive(true);
		}
	}

	public void OnClick() {
		if (data.Key != Main.Sington().GetUserData().nowScene)
		{
			Main.Sington().GetUserData().nowScene = data.Key;

		}
		// The notification is posted even when this scene was already current, so listeners run
		// either way.
		NotificationCenter.DefaultCenter.PostNotification(this,"ChooseScene");
	}

}
