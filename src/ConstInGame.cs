/// <summary>
/// African Wildlife's constants: symbol ids (sprite "symbol_0NN"), the first-reel cells that tell a line's row,
/// array sizes and the slot-button states that Africa_SlotBtnMgr shows.
/// </summary>
public class ConstInGame
{
	// 0-6 are the card symbols
	public const int Symbol_Lion		= 7;
	public const int Symbol_Elephant	= 8;
	public const int Symbol_Rhinoceros	= 9;
	public const int Symbol_Zebra		= 10;
	public const int Symbol_Ostrich		= 11;
	public const int Symbol_Wild		= 12;
	public const int Symbol_Bonus		= 13;

	// A win line's first cell: bottom, middle or top row of the first reel; 255 marks a reel off the win.
	public const int Win_Symbol_One		= 10;
	public const int Win_Symbol_Two		= 5;
	public const int Win_Symbol_Three	= 0;
	public const int Win_Symbol_Blank	= 255;

	public const int Array_Size_00	= 0;
	public const int Array_Size_05	= 5;
	public const int Array_Size_10	= 10;
	public const int Array_Size_15	= 15;

	// Slot-bar buttons: waiting for a spin, locked while playing, spin button as stop.
	public const int SlotBtn_ShowState_Click	= 0;
	public const int SlotBtn_ShowState_Auto		= 1;
	public const int SlotBtn_ShowState_Stop		= 2;
}
