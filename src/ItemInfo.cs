/*
 * Serializable per-level item data holding an upgrade cost and a reload value.
 */
using System;

[Serializable]
public class ItemInfo
{
	public int upgradeCost;
	public int reload;
}
