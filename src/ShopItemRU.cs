/*
 * Serializable item entry: name, description, current level and per-level cost and reload data.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemRU
{
    public string itemName;
    public string itemDescription;
    public int currentLevel;
    public ItemInfoENG[] itemLevel;
}
