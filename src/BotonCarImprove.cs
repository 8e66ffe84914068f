/*
 * Drives one upgrade button in the vehicle shop, set in the inspector to one of five upgrade
 * kinds. Start finds the child labels, icon and lock object, then UpdateUI shows the level and
 * next price read from the GameManager data for the selected world. Releasing the button buys the
 * next step when the money allows, refreshes the labels, checks whether every kind is maxed for
 * the achievement, and saves. All money and level state lives in GameManager, indexed by the
 * selected world, so buttons for different kinds share it.
 */
using UnityEngine;

public class BotonCarImprove : MonoBehaviour {

	/// <summary>
	/// Chooses which CarUpgrades level this button reads and raises; Power and Four get other
	/// icons, and Four another title, in world 1.
	/// </summary>
	public enum improveType { Motor, Power, Suspension, Wheels, Four };
	public improveType ImproveType;
	private UILabel title;
	private UISprite spriteIcon;
	private UILabel improveLevel;
	private UILabel price;
	/// <summary>
	/// Found by name across the whole scene rather than under this button, so every upgrade button
	/// writes its balance into the same coin label.
	/// </summary>
	private UILabel money;
	/// <summary>
	/// Child object that UpdateUI switches on once the upgrade has no price left; nothing here
	/// switches it off again.
	/// </summary>
	private GameObject Locked;

	// Use this for initialization
	void Start () {
		// These lookups must run before UpdateUI, which writes to the label fields and the lock
		// object.
		title = transform.FindChild("LabelTitle").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("Sprite").GetComponent<UISprite>();
		improveLevel = transform.FindChild("LabelLevel").GetComponent<UILabel>();
		price = transform.FindChild("LabelPrice").GetComponent<UILabel>();
		Locked = transform.FindChild("Lock").gameObject;
		money = GameObject.Find("CoinLabel").GetComponent<UILabel>();
		UpdateUI();

		// World 1 swaps the icons after UpdateUI has filled the labels; UpdateUI never writes the
		// title, so the Grip text set here stays.
		if(ImproveType == improveType.Power && Singletone<GameManager>.instance.GetSelectedWorld() == 1)
		{
			spriteIcon.spriteName = "Aceleracion_Moto";
			spriteIcon.MarkAsChanged();
		}
		else if(ImproveType == improveType.Four && Singletone<GameManager>.instance.GetSelectedWorld() == 1)
		{
			title.text = "Grip";
			spriteIcon.spriteName = "4x4_Moto";
			spriteIcon.MarkAsChanged();
		}
		
	}

	/// <summary>
	/// Each case reads its level from CarUpgrades[sel] and uses level - 1 as the index into
	/// carUpgradePrice, so level 1 shows the first price. A level past the table's length means
	/// every step is bought. Example: with five prices and motorLevel 3 the labels read Level 3 / 5
	/// and the carUpgradePrice[2] amount; at motorLevel 6 they read Completed and the lock shows.
	/// </summary>
	private void UpdateUI()
	{
		int sel = Singletone<GameManager>.instance.GetSelectedWorld();
		money.text = Singletone<GameManager>.instance.currentMoney[sel] + " $";
		switch(ImproveType)
		{
			case improveType.Motor:
				improveLevel.text = "Level " + Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel + " / 5";
				// Checked before indexing so a maxed level never reads past the end of the price
				// table.
				if(Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
				{
					price.text = "Completed";
					Locked.SetActive(true);
				}
				else
					price.text = Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel - 1] + " $";
				break;
			case improveType.Power:
				improveLevel.text = "Level " + Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel  + " / 5";
				if(Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
				{
					price.text = "Completed";
					Locked.SetActive(true);
				}
				else
					price.text = Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel - 1] + " $";
				break;
			case improveType.Suspension:
				improveLevel.text = "Level " + Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel + " / 5";
				if(Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
				{
					price.text = "Completed";
					Locked.SetActive(true);
				}
				else
					price.text = Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel - 1] + " $";
				break;
			case improveType.Wheels:
				improveLevel.text = "Level " + Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel + " / 5";
				if(Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
				{
					price.text = "Completed";
					Locked.SetActive(true);
				}
				else
					price.text = Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel - 1] + " $";
				break;
			case improveType.Four:
				improveLevel.text = "Level " + Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel + " / 5";
				if(Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
				{
					price.text = "Completed";
					Locked.SetActive(true);
				}
				else
					price.text = Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel - 1] + " $";
				break;
		}
	}

	/// <summary>
	/// Buying happens on release and only while the component is enabled. If there is not enough
	/// money, or every step is already bought, nothing is bought, but the labels still refresh and
	/// the data is still saved.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		// Example: with 500 $ in the selected world, motorLevel 2 and carUpgradePrice[1] at 300,
		// the Motor case leaves 200 $ and motorLevel 3.
		if(enabled && !isPressed)
		{
			int sel = Singletone<GameManager>.instance.GetSelectedWorld();
			switch(ImproveType)
			{
			case improveType.Motor:
				// The length test comes first so the && skips the price lookup once the level is
				// past the table; the money test compares against the price of the next step, and
				// that same price is subtracted before the level rises.
				if(Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel <= Singletone<GameManager>.instance.carUpgradePrice.Length && Singletone<GameManager>.instance.currentMoney[sel] >= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel - 1])
				{
					Singletone<GameManager>.instance.currentMoney[sel] -= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel - 1];
					Singletone<GameManager>.instance.CarUpgrades[sel].motorLevel++;
				}
				break;
			case improveType.Power:
				if(Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel <= Singletone<GameManager>.instance.carUpgradePrice.Length && Singletone<GameManager>.instance.currentMoney[sel] >= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel -1])
				{
					Singletone<GameManager>.instance.currentMoney[sel] -= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel - 1];
					Singletone<GameManager>.instance.CarUpgrades[sel].accelLevel++;
				}	
				break;
			case improveType.Suspension:
				if(Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel <= Singletone<GameManager>.instance.carUpgradePrice.Length && Singletone<GameManager>.instance.currentMoney[sel] >= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel - 1] )
				{
					Singletone<GameManager>.instance.currentMoney[sel] -= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel - 1];
					Singletone<GameManager>.instance.CarUpgrades[sel].suspensionLevel++;
				}
				break;
			case improveType.Wheels:
				if(Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel <= Singletone<GameManager>.instance.carUpgradePrice.Length && Singletone<GameManager>.instance.currentMoney[sel] >= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel - 1])
				{
					Singletone<GameManager>.instance.currentMoney[sel] -= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel - 1];
					Singletone<GameManager>.instance.CarUpgrades[sel].wheelsLevel++;
				}
				break;
			case improveType.Four:
				if(Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel <= Singletone<GameManager>.instance.carUpgradePrice.Length && Singletone<GameManager>.instance.currentMoney[sel] >= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel - 1])
				{
					Singletone<GameManager>.instance.currentMoney[sel] -= Singletone<GameManager>.instance.carUpgradePrice[Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel - 1];
					Singletone<GameManager>.instance.CarUpgrades[sel].fourLevel++;
				}	
				break;
			}
			// Order matters: the labels and achievement check read the level just raised, and
			// SaveData then stores it along with the new balance.
			UpdateUI();
			ReportAchievement(sel);
			Singletone<GameManager>.instance.SaveData();
		}
	}
	/// <summary>
	/// Reports only when all five levels for this car are past the price table. Car indexes 0 to 3
	/// map to the four achievement ids; any other index logs but reports nothing. Because it runs
	/// on every release, a fully upgraded car is reported again each time a button is released.
	/// </summary>
	private void ReportAchievement(int car)
	{
		if(Singletone<GameManager>.instance.CarUpgrades[car].motorLevel > Singletone<GameManager>.instance.carUpgradePrice.Length &&
		   Singletone<GameManager>.instance.CarUpgrades[car].accelLevel > Singletone<GameManager>.instance.carUpgradePrice.Length &&
		   Singletone<GameManager>.instance.CarUpgrades[car].suspensionLevel > Singletone<GameManager>.instance.carUpgradePrice.Length &&
		   Singletone<GameManager>.instance.CarUpgrades[car].wheelsLevel > Singletone<GameManager>.instance.carUpgradePrice.Length &&
		   Singletone<GameManager>.instance.CarUpgrades[car].fourLevel > Singletone<GameManager>.instance.carUpgradePrice.Length)
		{
			Debug.Log("Reportando logro de Car Upgrade a GooglePlay. Car: " + (car+1));
			switch(car)
			{
				case 0:
					SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_vehicle_1_upgraded");
					break;
				case 1:
					SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_vehicle_2_upgraded");
					break;
				case 2:
					SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_vehicle_3_upgraded");
					break;
				case 3:
					SA_Singleton<GooglePlayManager>.instance.reportAchievement("achievement_vehicle_4_upgraded");
					break;
				default:
					break;
			}
		}
	}
}
