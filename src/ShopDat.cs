using System;

/// <summary>
/// Serializable container for a list of shop items.
/// </summary>
[Serializable]
public class ShopDat
{
	public ShopItemENG[] shopItems;
}
