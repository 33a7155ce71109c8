/*
 * Keeps a label in step with the currency amount by subscribing to CurrencyChangeEvent in Start
 * and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class CurrencyLabelUI : MonoBehaviour {
    public UILabel currencyLabel;
    private GameDataManger.CurrencyChangeEventHandler cch;

    public void SetCurrencyLabel(int amount)
    {
        if (currencyLabel != null)
            currencyLabel.text = amount.ToString();
    }
    
    void Start()
    { 
        cch = new GameDataManger.CurrencyChangeEventHandler(SetCurrencyLabel);
        GameDataManger.CurrencyChangeEvent += cch;
        // Adding zero leaves the amount unchanged; it runs after subscribing, so any change event
        // it raises reaches this label at once.
        GameDataManger.IncreaseCurrencyAmount(0);
    }

    void OnDestroy()
    {
        GameDataManger.CurrencyChangeEvent -= cch;
    }
}
