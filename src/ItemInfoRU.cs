/*
 * One upgrade level's cost and reload value, serializable so the Inspector can edit it.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfoRU
{
    public int upgradeCost;
    public int reload;
}
