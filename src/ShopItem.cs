/*
 * Serializable shop entry: name, description, current level and ItemInfoENG data per level.
 */
using System;

[Serializable]
public class ShopItem
{
	public string itemName;
	public string itemDescription;
	public int currentLevel;
	public ItemInfoENG[] itemLevel;
}
