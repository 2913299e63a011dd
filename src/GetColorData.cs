using UnityEngine;

public class GetColorData : MonoBehaviour {
	public Color nowColor;
	public string colordata;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	[ContextMenu("获取颜色")]
	public void GetColor() {
		colordata = string.Empty;
		colordata = (int)(nowColor.r* 255) + ",";
		colordata += (int)(nowColor.g * 255) + ",";
		colordata += (int)(nowColor.b * 255) + ",";
		colordata += 255 ;
	}
}
