/*
 * Serializable holder for the shop's item array, whose elements are ShopItemENG entries.
 */
using UnityEngine;

[System.Serializable]
public class ShopDataRU
{
    public ShopItemENG[] shopItems;
}
