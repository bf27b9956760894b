// Stand-in for the game server of AmazonStar (game 3204, "IG_AmazonStar"), on the slot server stand-in. Its
// rules, invented:
// - Main spin: the outer cells 0-5 take symbols 0-5, the centre cell 6 takes 0-7 (6 the wild, 7 the sun), in
//   this order from `deal` (7 values) or at random. The bet is taken and the win paid at once.
// - Wins: each of the 9 lines of AmazonStar_Define.LineInfo pays PAYTABLE[3] line bets for three of a kind, the
//   wild standing for any symbol but the sun. When the six outer cells are one symbol and the centre is that
//   symbol or the wild, that symbol is held: all lines win, each HOLD_LINE_PAY line bets.
// - The sun in the centre pays nothing and leads to the scatter round: three scatter symbols (0 bonus, 1 free
//   spins; the next 3 dealt values or random). Three bonus lead to the Sun Temple, three free spins to
//   FREE_GAMES free games, anything else back to the main game.
// - Free games: like a main spin without the sun (centre 0-6), no bet taken; the last one returns to the main
//   game.
// - Sun Temple, each pick from `deal` (the value shown: 32 key, 33-35 prize, 36 game over) or at random:
//   level 1, four totems: a prize or the key (the last unopened totem holds the key); level 2, four statues: a
//   prize, the key or game over (the last unopened statue is not a prize); level 3, two statues: the reward
//   (32) or game over, half and half. A prize 33-35 pays PRIZE_ODDS times the total bet; the key opens the
//   next level; level 3's reward is then asked for (pick 0) and pays GOLD_ODDS times the total bet. Game over
//   or the gold ends the temple.
// - The game state moves on when a result is sent; the settle answers with the same record. A client that
//   joins again gets the unfinished free games or temple in its recover data.
using System.Collections.Generic;
using Gt2.Common;
using iGame16;

public class AmazonStarServer : SlotServer
{
    public const int LINES = 9;
    public const int RATIO = 1;
    public const int MIN_GATE = 100;
    public const int MAX_GATE = 1000000;
    public const int HOLD_LINE_PAY = 20;
    public const int FREE_GAMES = 5;
    public static readonly int[] PRIZE_ODDS = { 1, 2, 3 };
    public const int GOLD_ODDS = 20;

    const int MAIN = (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_MAIN;
    const int FREE = (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_FREE;
    const int SUN_TEMPLE = (int)AmazonStar_Define.AS_GameState.AS_GAME_STATE_SUN_TEMPLE;
    const int SUN = 7;
    const int UNOPENED = 31, KEY = 32, EXIT = 36;

    int m_iGameState = MAIN;
    public List<int> m_vecFace = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
    int m_iTotalBet = LINES;
    iG16_MainGameSpin m_spin = new iG16_MainGameSpin();
    iG16_FreeGame m_free = new iG16_FreeGame();
    iG16_SunTemple m_temple = new iG16_SunTemple();
    int m_iTempleLevel;
    List<int> m_vecButton = new List<int>();

    public AmazonStarServer()
    {
        m_iWild = 6;
        m_aryScatter = new[] { SUN };
    }

    public override void OnJoin()
    {
        Command cmd = new Command((uint)AmazonStar_Protocol.AS_G2U_JOIN_LOBBY_COMPLETE);
        iG16_ThemeSetting theme = new iG16_ThemeSetting { m_iRatio = RATIO, m_iMinGate = MIN_GATE, m_iMaxGate = MAX_GATE };
        theme.m_vecLineBetRange.AddRange(LINE_BET_RANGE);
        cmd.WriteObject(theme);
        cmd.WriteObject(new iG16_RecoverData
        {
            m_iGameState = m_iGameState,
            m_vecLastMainSymbols = m_vecFace,
            m_iLastLineBet = m_iTotalBet / LINES,
            m_iRemainingTimes = m_free.m_iRemainingTimes,
            m_iLastTotalWin = m_iGameState == FREE ? m_free.m_iTotalWin : m_temple.m_iTotalWin,
            m_iSunTempleLevel = m_iTempleLevel,
            m_vecSunTempleButton = m_vecButton,
        });
        Reply(cmd);
    }

    public override void OnCommand(Command cmd)
    {
        switch ((AmazonStar_Protocol)cmd.type)
        {
            case AmazonStar_Protocol.AS_U2G_SPIN_REQ:
                Spin(cmd.ReadInt32());
                SendRecord(AmazonStar_Protocol.AS_G2U_SPIN_ACK, m_spin);
                break;
            case AmazonStar_Protocol.AS_U2G_SPIN_SETTLE_REQ:
                SendRecord(AmazonStar_Protocol.AS_G2U_SPIN_SETTLE_ACK, m_spin);
                break;
            case AmazonStar_Protocol.AS_U2G_FREE_REQ:
                FreeSpin();
                SendRecord(AmazonStar_Protocol.AS_G2U_FREE_ACK, m_free);
                break;
            case AmazonStar_Protocol.AS_U2G_FREE_SETTLE_REQ:
                SendRecord(AmazonStar_Protocol.AS_G2U_FREE_SETTLE_ACK, m_free);
                break;
            case AmazonStar_Protocol.AS_U2G_SUNTEMPLE_REQ:
                Pick(cmd.ReadInt32());
                SendRecord(AmazonStar_Protocol.AS_G2U_SUNTEMPLE_ACK, m_temple);
                break;
            case AmazonStar_Protocol.AS_U2G_SUNTEMPLE_SETTLE_REQ:
                SendRecord(AmazonStar_Protocol.AS_G2U_SUNTEMPLE_SETTLE_ACK, m_temple);
                break;
        }
    }

    // The money first, so the client reads the new balance when the record arrives.
    void SendRecord<T>(AmazonStar_Protocol type, T record) where T : Gt2.Serialization.Serializable, new()
    {
        Command cmd = new Command((uint)type);
        cmd.WriteObject(record);
        SendMoney();
        Reply(cmd);
    }

    void Spin(int totalBet)
    {
        m_iTotalBet = totalBet;
        m_iMoney -= totalBet;
        m_spin = new iG16_MainGameSpin();
        NextFace(SUN + 1);
        m_spin.m_vecMainSymbols = m_vecFace;
        m_spin.m_iWin = Pay(m_spin.m_vecWinLines, out m_spin.m_iHoldSymbol);
        m_spin.m_iNextGameState = MAIN;
        if (m_vecFace[6] == SUN)
        {
            for (int i = 0; i < 3; i++) m_spin.m_vecSpecialSymbols.Add(Next(0, 2));
            if (m_spin.m_vecSpecialSymbols.TrueForAll(s => s == 0)) m_spin.m_iNextGameState = SUN_TEMPLE;
            if (m_spin.m_vecSpecialSymbols.TrueForAll(s => s == 1)) m_spin.m_iNextGameState = FREE;
        }
        m_iGameState = m_spin.m_iNextGameState;
        if (m_iGameState == FREE)
        {
            m_spin.m_iBonusTotalTimes = FREE_GAMES;
            m_free = new iG16_FreeGame { m_iRemainingTimes = FREE_GAMES, m_iNextGameState = FREE };
        }
        if (m_iGameState == SUN_TEMPLE)
        {
            m_temple = new iG16_SunTemple { m_iNextGameState = SUN_TEMPLE };
            OpenLevel(0);
        }
    }

    void FreeSpin()
    {
        NextFace(SUN);
        m_free.m_vecMainSymbols = m_vecFace;
        m_free.m_vecWinLines = new List<iG16_WinLine>();
        m_free.m_iThisWin = Pay(m_free.m_vecWinLines, out m_free.m_iHoldSymbol);
        m_free.m_iTotalWin += m_free.m_iThisWin;
        m_free.m_iRemainingTimes--;
        if (m_free.m_iRemainingTimes <= 0)
        {
            m_free.m_iNextGameState = MAIN;
            m_iGameState = MAIN;
        }
    }

    void NextFace(int centreSymbols)
    {
        m_vecFace = new List<int>();
        for (int i = 0; i < 6; i++) m_vecFace.Add(Next(0, 6));
        m_vecFace.Add(Next(0, centreSymbols));
    }

    // Pays the lines and the hold onto the money; returns the win.
    int Pay(List<iG16_WinLine> winLines, out int holdSymbol)
    {
        int lineBet = m_iTotalBet / LINES;
        int[] face = m_vecFace.ToArray();
        bool held = m_vecFace.GetRange(0, 6).TrueForAll(s => s == face[0]) && (face[6] == face[0] || face[6] == m_iWild);
        holdSymbol = held ? face[0] : -1;
        int win = 0, count;
        for (int i = 0; i < AmazonStar_Define.LineInfo.Length; i++)
        {
            int lineWin = (held ? HOLD_LINE_PAY : LineWin(face, AmazonStar_Define.LineInfo[i].iLineSymbol, out count)) * lineBet;
            if (lineWin > 0)
            {
                winLines.Add(new iG16_WinLine { m_lineIndex = i, m_lineWin = lineWin });
                win += lineWin;
            }
        }
        m_iMoney += win;
        return win;
    }

    void OpenLevel(int level)
    {
        m_iTempleLevel = level;
        m_vecButton = new List<int> { UNOPENED, UNOPENED, UNOPENED, UNOPENED };
    }

    void Pick(int select)
    {
        if (m_iTempleLevel == 3)
        {
            m_temple.m_iThisWin = GOLD_ODDS * m_iTotalBet;
            EndTemple();
        }
        else
        {
            int unopened = m_vecButton.FindAll(b => b == UNOPENED).Count;
            int result;
            if (m_iTempleLevel == 0)
            {
                result = Next(KEY, EXIT);
                if (unopened == 1) result = KEY;
            }
            else if (m_iTempleLevel == 1)
            {
                result = Next(KEY, EXIT + 1);
                if (unopened == 1 && result > KEY && result < EXIT) result = KEY;
            }
            else
            {
                result = Next(EXIT - 1, EXIT + 1) == EXIT ? EXIT : KEY;
            }
            m_vecButton[select] = result;
            m_temple.m_vecSunTempleButton = new List<int>(m_vecButton);
            m_temple.m_iThisWin = result > KEY && result < EXIT ? PRIZE_ODDS[result - KEY - 1] * m_iTotalBet : 0;
            if (result == KEY) OpenLevel(m_iTempleLevel + 1);
            if (result == EXIT) EndTemple();
        }
        m_temple.m_iTotalWin += m_temple.m_iThisWin;
        m_iMoney += m_temple.m_iThisWin;
    }

    void EndTemple()
    {
        m_temple.m_iNextGameState = MAIN;
        m_iGameState = MAIN;
        OpenLevel(0);
    }
}
