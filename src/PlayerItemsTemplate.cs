using System;
using Survival.Templates;

/// <summary>
/// One inventory cell: the item and how many of it the player has.
/// </summary>
[Serializable]
public class PlayerItemsTemplate
{
    public ItemTemplate itemInfo;
    public int itemCount;
}
