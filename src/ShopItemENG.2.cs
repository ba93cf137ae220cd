using UnityEngine;

/// <summary>
/// One shop entry; currentLevel indexes into itemLevel.
/// </summary>
[System.Serializable]
public class ShopItemENG
{
    public string itemName;
    public string itemDescription;
    public int currentLevel;
    public ItemInfoENG[] itemLevel;
}
