using UnityEngine;

/// <summary>
/// Cost and reload value for one level of an item.
/// </summary>
[System.Serializable]
public class ItemInfoENG
{
    public int upgradeCost;
    public int reload;
}
