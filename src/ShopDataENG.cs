/*
 * Serializable shop catalogue with the same shape, an array of ShopItemENG entries.
 */
using System;

#region Classes.

[Serializable]
public class ShopDataENG
{
	public ShopItemENG[] shopItems;
}
#endregion
