/*
 * Item holds a count for one id and stores it in PlayerPrefs under that id, with StartQuantity
 * used when nothing is stored yet. ItemsManager creates one Item per ItemType in a dictionary,
 * which currently holds only NoAds, and returns it through GetItem or the indexer.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item {
	public string Id { get; private set; }
	public ItemType ItemType { get; private set; }
	public string Name { get; private set; }
	public IList<float> Prices { get; private set; }
	public IList<int> Quantities { get; private set; }
	public IList<int> PriceByPoints { get; private set; }
	
	private int StartQuantity { get; set; }

	public int Quantity { get; private set; }

	public Item (string id, ItemType itemType, string name, IList<float> prices, IList<int> quantities, int startQuantity) {
		Id = id;
		ItemType = itemType;
		Name = name;
		Prices = prices;
		Quantities = quantities;
		StartQuantity = startQuantity;

		Quantity = PlayerPrefs.GetInt (Id, StartQuantity);
	}

	public void Add (int quantity) {
		// Re-reading the stored value before each change keeps Quantity in step with PlayerPrefs,
		// even if it was changed since this object was built.
		Quantity = PlayerPrefs.GetInt (Id, StartQuantity);
		Quantity += quantity;

		PlayerPrefs.SetInt (Id, Quantity);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// If fewer are stored than asked for, nothing changes and false is returned; for example, with
	/// 1 stored, Use(2) gives false and Quantity stays 1.
	/// </summary>
	public bool Use (int quantity) {
		Quantity = PlayerPrefs.GetInt (Id, StartQuantity);
		if (Quantity < quantity) {
			return false;
		}

		Quantity -= quantity;
		PlayerPrefs.SetInt (Id, Quantity);
		PlayerPrefs.Save ();

		return true;
	}
}

public class ItemsManager {
	private IDictionary<ItemType, Item> Items { get; set; }

	public ItemsManager () {
		RegisterItems ();
	}

	private void RegisterItems () {
		Items = new Dictionary<ItemType, Item> ();

		Items[ItemType.NoAds] = new Item (Constants.VirtualItemId (ItemType.NoAds), ItemType.NoAds, "NoAds", new float[]{ }, new int[]{ }, 0);
	}

	public Item GetItem (ItemType itemType) {
		// Any ItemType not added in RegisterItems throws KeyNotFoundException here and in the
		// indexer.
		return Items[itemType];
	}

	public Item this [ItemType itemType] {
		get {
			return Items[itemType];
		}
	}
}
