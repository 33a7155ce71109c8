/*
 * One wheel segment. dropRate sets its share of the wheel in WheelControl, and GetItem grants
 * quantity units of gold, fixed saves, or blueprints for itemId, depending on its type. Start
 * labels the segment with its quantity.
 */
using UnityEngine;

public class WheelItem : MonoBehaviour
{
	public enum WheelItemType{
		Gold = 0,
		FixedSave,
		BluePrint
	};
	
	public float dropRate;
	public WheelItemType wheelItemType;
	public int itemId;
	public UILabel quantityLabel;
	public int quantity = 1;
	

	void Start ()
	{
		quantityLabel.text ="x"+ quantity;
	}
	
	public void GetItem()
	{
		switch(wheelItemType)
		{
			case WheelItemType.BluePrint:
				GameDataManger.IncMotoBlueprint(itemId,quantity);
			break;
			case WheelItemType.FixedSave:
				GameDataManger.IncFixedSaveCnt(quantity);
			break;
			case WheelItemType.Gold:
				//increment gold		
				GameDataManger.IncreaseCurrencyAmount(quantity);
			break;
			default:
			break;
		}
		
	}
	
}
