using System;
using System.Collections.Generic;
using Gt2.Common;
using UnityEngine;

namespace DraraLio
{
	/// <summary>
	/// The game's root: it joins the game server, holds the stage machine with the main-game and free-game
	/// stages, the button bar, the line bet and the last spin results; every frame it ticks Call and the stage
	/// machine, and it hands the server's commands to the current stage.
	/// </summary>
	class MG_GameApp : MonoBehaviour
	{
		public const int GAME_ID = 1010;
		public const int LINE_COUNT = 9;

		public static MG_GameApp instance;

		public SlotMgt m_slotMgt;
		public ListenModel m_listenModel;
		public LineCtl[] m_lines;
		public BulbCtl[] m_bulbs;
		public FrameCtl[] m_frames;
		public FeatureWinCtl[] m_featureWinCtl;
		public JPBoard m_jpBoard;
		public JPWin m_jpWin;
		public TransStage m_transStage;
		public BtnBarCtl btnBarCtl;

		public FSM fsm;
		public MainGameStage mainGameStage;
		public FreeGameStage freeGameStage;
		public LinePatternModel m_linePattern;
		public InfoPageCtl m_infoPageCtl;
		public int curLineBet;
		public spin.GetWin m_cmdMainSpinAck;
		public freeSpin.GetWin m_cmdFreeSpinAck;

		private MG_GameClient m_client;
		private List<int> m_lineBets;

		private void Awake()
		{
			instance = this;
		}

		private void Start()
		{
			fsm = new FSM();
			mainGameStage = new MainGameStage(m_featureWinCtl);
			freeGameStage = new FreeGameStage();
			m_linePattern = new LinePatternModel(new List<LineCtl>(m_lines), new List<BulbCtl>(m_bulbs), new List<FrameCtl>(m_frames), m_slotMgt.slotCtls);
			m_infoPageCtl = new InfoPageCtl();
			m_jpWin.HideAll();

			m_client = new MG_GameClient();
			ClientNetwork.Instance.RegistGameClient(m_client, GAME_ID, "DraraLio");
		}

		private void Update()
		{
			Call.instance.CallItemUpdate(Convert.ToInt32(Time.deltaTime * 1000));
			fsm.Update();
		}

		public void OnCommand(Command cmd)
		{
			if(cmd.type != JoinInfo.CMD)
			{
				fsm.OnCommand(cmd);
				return;
			}
			JoinInfo join = new JoinInfo();
			join.Unserialize(cmd);
			m_lineBets = join.m_lineBets;
			curLineBet = join.m_lineBet;
			btnBarCtl.money = join.m_money;
			btnBarCtl.SetBet(curLineBet * LINE_COUNT);
			m_slotMgt.SetReelFace(join.m_face.ToArray());
			m_jpBoard.ShowDefaultState();
			m_jpBoard.SetJPValue(join.m_jpValue);
			fsm.Start(mainGameStage);
		}

		/// <summary>
		/// The next line bet offered, after the last one the first.
		/// </summary>
		public void NextLineBet()
		{
			curLineBet = m_lineBets[(m_lineBets.IndexOf(curLineBet) + 1) % m_lineBets.Count];
			btnBarCtl.SetBet(curLineBet * LINE_COUNT);
		}

		public void Send(uint type, AutoFieldStrSeriable body)
		{
			Command cmd = new Command(type);
			if(body != null)
			{
				body.Serialize(cmd);
			}
			m_client.SendCommand(cmd);
		}
	}
}
