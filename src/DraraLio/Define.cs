namespace DraraLio
{
	/// <summary>
	/// The game's tables: each symbol id's sprite, and the 18 win lines (9 read from the left, then the same
	/// 9 read from the right), each giving the grid cell (row*5 + column) of its 1st to 5th position.
	/// </summary>
	static class Define
	{
		public static readonly string[] TRANS_SYMBOL_ID_TO_SPRITE_NAME =
		{
			"sym_cherry", "sym_man", "sym_two7", "sym_red7bar", "sym_blue7white7", "sym_bell", "sym_bar",
			"sym_plum", "sym_orange", "sym_bonus", "sym_girl", "sym_feature1", "sym_feature2"
		};

		public static readonly int[][] LINE_DEF =
		{
			new int[]{5, 6, 7, 8, 9},
			new int[]{0, 1, 2, 3, 4},
			new int[]{10, 11, 12, 13, 14},
			new int[]{0, 6, 12, 8, 4},
			new int[]{10, 6, 2, 8, 14},
			new int[]{5, 1, 2, 3, 9},
			new int[]{5, 11, 12, 13, 9},
			new int[]{10, 11, 7, 3, 4},
			new int[]{0, 1, 7, 13, 14},
			new int[]{9, 8, 7, 6, 5},
			new int[]{4, 3, 2, 1, 0},
			new int[]{14, 13, 12, 11, 10},
			new int[]{4, 8, 12, 6, 0},
			new int[]{14, 8, 2, 6, 10},
			new int[]{9, 3, 2, 1, 5},
			new int[]{9, 13, 12, 11, 5},
			new int[]{4, 3, 7, 11, 10},
			new int[]{14, 13, 7, 1, 0},
		};
	}
}
