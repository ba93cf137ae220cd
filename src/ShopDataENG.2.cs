using UnityEngine;

/// <summary>
/// Serialized list of English shop items, edited in the Inspector.
/// </summary>
[System.Serializable]
public class ShopDataENG
{
    public ShopItemENG[] shopItems;
}
