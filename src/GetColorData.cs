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
		Color color=nowColor;
		colordata = string.Empty;
		colordata = (int)(color.r* 255) + ",";
		colordata += (int)(color.g * 255) + ",";
		colordata += (int)(color.b * 255) + ",";
		colordata += 255 ;
	}
}
