namespace SeasonsGreetings {
    /// <summary>
    /// The game's tables: the symbol ids and their sprites, the 9 pay lines (each the cells of its 1st to 5th
    /// reel, a cell being row * 5 + column) and the strip that the real spin scrolls.
    /// </summary>
    static class Define {
        public enum REEL_ID { SYMBOL_1, SYMBOL_2, SYMBOL_3, SYMBOL_4, SYMBOL_5, SYMBOL_6, SYMBOL_7, WILD, FREE }

        public enum FREE_GAME_NUMBER { SYMBOL_ID = (int)REEL_ID.FREE }

        public static readonly string[] TRANS_SYMBOL_ID_TO_SPRITE_NAME = {
            "symbol_1", "symbol_2", "symbol_3", "symbol_4", "symbol_5", "symbol_6", "symbol_7", "symbol_wild", "symbol_free"
        };

        public static readonly int[][] LINE_DEF = {
            new int[] { 5, 6, 7, 8, 9 },
            new int[] { 0, 1, 2, 3, 4 },
            new int[] { 10, 11, 12, 13, 14 },
            new int[] { 0, 6, 12, 8, 4 },
            new int[] { 10, 6, 2, 8, 14 },
            new int[] { 5, 1, 2, 3, 9 },
            new int[] { 5, 11, 12, 13, 9 },
            new int[] { 10, 11, 7, 3, 4 },
            new int[] { 0, 1, 7, 13, 14 },
        };

        public static readonly int[] REEL_STRIP = { 0, 4, 7, 1, 5, 8, 2, 6, 3, 0, 5, 1 };
    }
}
