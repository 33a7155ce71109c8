/*
 * A debug-only button that grants currency and moto blueprints; in other builds Start disables its
 * UIButton and collider so it cannot be clicked.
 */
using UnityEngine;

public class DevelopEdition : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(!Debug.isDebugBuild)
		{
			this.GetComponent<UIButton>().enabled=false;
			this.collider.enabled=false;
		}
	}

    void OnClick()
    {
        if (Debug.isDebugBuild)
        {
            GameDataManger.IncreaseCurrencyAmountSFX(10000);
            GameDataManger.IncMotoBlueprint(5, 20);
        }
    }
}
