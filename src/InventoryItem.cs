/*
 * Serializable data for one item type: cost, quantity, hunger, happiness and hygiene amounts,
 * sprite, texts and base steal chance.
 */
using UnityEngine;

[System.Serializable]
public class InventoryItem 
{
    public ITEM_TYPES theType;
    public string description;
    public string detailedDescription;
    public float cost;
    public int quantity;
    public int hungerRestore;
    public int happinessRestore;
    public int hygieneRestore;
    public bool isPermanent;
    public Sprite theSprite;
    public string name;
    public int baseStealChance;

}
