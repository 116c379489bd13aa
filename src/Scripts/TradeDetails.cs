// One trade offered by another homeless person: the player gives giveItemCount of giveItem and gets getItemCount of getItem.
// A value: CampMenu sets the fields of its own, never assigned, one by one.
public struct TradeDetails {
	public ITEM_TYPES giveItem;
	public int giveItemCount;
	public ITEM_TYPES getItem;
	public int getItemCount;
}
