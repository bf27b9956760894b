using System;
using System.Collections.Generic;
using DraraLio;
using Gt2.Common;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// The game's root: it sets up the win lines' display (lines, bulbs, frames over the cells), the near-win
    /// rings and the help page, joins the game server and then runs the main-game stage. Every frame it ticks
    /// Call and the stage machine; the server's commands go to the current stage.
    /// </summary>
    class SG_GameApp : MonoBehaviour {
        public const int GAME_ID = 1020;
        public const int LINE_COUNT = 9;
        public const uint CMD_JOIN_ACK = 1;
        public const uint CMD_MAIN_SPIN_REQ = 2;
        public const uint CMD_MAIN_SPIN_ACK = 102;

        public static SG_GameApp instance;

        public SlotCtl[] m_slots;
        public LineCtrl[] m_lines;
        public BulbCtl[] m_bulbs;
        public FrameCtl[] m_frames;
        public GameObject m_infoCloseBtn;
        public BtnBarCtl btnBarCtl;

        public FSM fsm;
        public MainGameStage mainGameStage;
        public CMD_MainSpinAck m_cmdMainSpinAck;
        public LinePatternModel m_linePattern;
        public ListenModel m_listenModel;
        public InfoPageCtl m_infoPageCtl;
        public SG_GameClient m_client;

        void Awake() {
            instance = this;
        }

        void Start() {
            fsm = new FSM();
            mainGameStage = new MainGameStage();
            m_linePattern = new LinePatternModel(new List<LineCtrl>(m_lines), new List<BulbCtl>(m_bulbs), new List<FrameCtl>(m_frames), new List<SlotCtl>(m_slots));
            m_listenModel = new ListenModel();
            m_infoPageCtl = new InfoPageCtl();
            btnBarCtl.m_topBar.SetInfoBtnClickedCB(() => m_infoPageCtl.PlayShow(null));
            UIEventListener.Get(m_infoCloseBtn).onClick = go => m_infoPageCtl.PlayHide(true);
            // Nothing to spin until the server's join data.
            btnBarCtl.m_slotBar.SetSpinBtnDisable(true);

            m_client = new SG_GameClient();
            ClientNetwork.Instance.RegistGameClient(m_client, GAME_ID, "SeasonsGreetings");
        }

        void Update() {
            Call.instance.CallItemUpdate(Convert.ToInt32(Time.deltaTime * 1000));
            fsm.Update();
        }

        public int money { get { return m_client.m_userClient.money; } }

        public void OnCommand(Command cmd) {
            if (cmd.type != CMD_JOIN_ACK) {
                fsm.OnCommand(cmd);
                return;
            }
            CMD_JoinAck join = cmd.ReadObject<CMD_JoinAck>();
            btnBarCtl.m_slotBar.SetBetLevel(join.m_lineBets.ToArray());
            bool canSpin;
            btnBarCtl.m_slotBar.SetMoney(money, out canSpin, false);
            btnBarCtl.m_topBar.SetMoneyNow(money);
            for (int i = 0; i < m_slots.Length; i++) {
                m_slots[i].SetFace(join.m_face[i]);
            }
            fsm.Start(mainGameStage);
        }
    }
}
