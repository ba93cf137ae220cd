/*
 * Serializable per-level item data with the same upgrade cost and reload fields.
 */
using System;

[Serializable]
public class ItemInfoENG
{
    public int upgradeCost;
    public int reload;
}
