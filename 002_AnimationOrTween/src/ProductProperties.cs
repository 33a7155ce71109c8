/*
 * Keeps one static table of product prices and names keyed by item ID. AddProductInfo fills it,
 * and the two lookups read it, falling back to a fixed text or 0 for an unknown ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductProperties : MonoBehaviour {
	
	public class Procduct	{
		public float _price;
		public string _name;
		
		public Procduct(float price, string name) {
			this._price=price;
			this._name=name;
		}
	}
	
	public static Dictionary<string, Procduct> productInfo = new Dictionary<string, Procduct>();
	
	public static void AddProductInfo(string itemId, float price, string name) {
		// The first registration wins: a repeated itemId is ignored, so later calls never change
		// its price or name.
		if (!productInfo.ContainsKey(itemId)) {
			productInfo.Add(itemId, new Procduct(price, name));
		}
	}
	
	public static string GetPruductName(string proId) {
		
		Procduct findProduct=null;
		if (productInfo.TryGetValue(proId, out findProduct)) {
			//occurred only if find that proId	
			return findProduct._name;
		}
		else {
			return "Not Find Name";
		}
	}
	
	public static float GetPruductPriceForCNY(string proId) {
		Procduct findProduct=null;
		if (productInfo.TryGetValue(proId, out findProduct)) {
			//occurred only if find that proId	
			return findProduct._price;
		}
		return 0.00f;
	}
}
