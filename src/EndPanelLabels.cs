/*
 * Fills one end-of-race label, chosen in the inspector, with the result title, race time or money
 * for the selected world, once in Awake.
 */
using UnityEngine;

public class EndPanelLabels : MonoBehaviour {

	public enum lblType {Title, RaceTime, Money};
	public lblType labelType;
	private UILabel myLabel;
	// Use this for initialization
	void Awake () {
		myLabel = GetComponent<UILabel>();
		int sel = Singletone<GameManager>.instance.GetSelectedWorld();
		switch(labelType)
		{
			case lblType.Title:
				myLabel.text = Singletone<LevelManager>.instance.IsLevelComplete() ? "Level " + Singletone<GameManager>.instance.GetSelectedLevel() + " Complete" : "Game Over";
				break;
			case lblType.RaceTime:
				myLabel.text = "Time: "+FormatTime(Singletone<GameManager>.instance.currentTime[sel]);
				break;
			case lblType.Money:
				myLabel.text = Singletone<GameManager>.instance.currentMoney[sel] + " $";
				break;
		}
	}
	
	/// <summary>
	/// Drops fractions and prints whole minutes and leftover seconds, each padded to two digits;
	/// 125.7 gives 02:05.
	/// </summary>
	private string FormatTime(float time)
	{
		int minuts = (int)(time/60);
		int seconds = ((int)time)%60;
		string str = string.Format("{0:00}:{1:00}", minuts, seconds);
		
		return str;
	}
}
