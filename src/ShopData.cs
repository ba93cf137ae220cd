/*
 * Serializable shop catalogue holding an array of ShopItemENG entries.
 */
using System;

[Serializable]
public class ShopData
{
	public ShopItemENG[] shopItems;
}
