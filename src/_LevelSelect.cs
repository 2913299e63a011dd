/*
 * Fills a fixed pool of level buttons with the levels whose scene matches the user's current
 * scene, in key order, and hides the unused buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class _LevelSelect : MonoBehaviour {

	public List<GameObject> levelList;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void freshLevels() {
		List<string> fliterLevelKeys = new List<string>();

		// 先选出符合当前的场景关卡
		List<string> tempkeys=Main.Sington().GetKeysBySchema("LevelData");
		foreach (var item in tempkeys)
		{
            GameDataEditor.GDELevelDataData tempLevel;
			GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), item, out tempLevel);
			if (tempLevel.belongscene == Main.Sington().GetUserData().nowScene)
			{
				fliterLevelKeys.Add(item);			
			}
		}
		//顺序放置
		for (int i = 0; i < levelList.Count; i++)
		{
			// Example: with 8 buttons and 5 matching levels, buttons 0–4 show and 5–7 hide. Levels
			// beyond the pool size are not shown.
			levelList[i].SetActive(i < fliterLevelKeys.Count);
			if (i >= fliterLevelKeys.Count)
				continue;
            GameDataEditor.GDELevelDataData tempLevel;
            GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), fliterLevelKeys[i], out tempLevel);
            // The level number is the key with its first five characters removed, so the remainder
            // of the key must be digits.
            levelList[i].GetComponent<_LevelIcon>().level= int.Parse(tempLevel.Key.Remove(0, 5));
			levelList[i].GetComponent<_LevelIcon>().starCount = tempLevel.nowStars;
			if (!tempLevel.isunlcok)
			{
				levelList[i].GetComponent<_LevelIcon>().SetLock();
			}
			else
			{
				levelList[i].GetComponent<_LevelIcon>().SetUnLock();
			}
		}
	}
}
