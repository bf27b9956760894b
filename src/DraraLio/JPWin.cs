/*
 * Jackpot win screen driven as coroutines. Play hides the listed objects, writes the win into both
 * labels, and zooms the panel in from 4x scale while fading it in. Take then counts the amount
 * down to 0 with a countdown sound before a short wait. Both labels follow winCountdown, which
 * Take's tween drives.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DraraLio
{
    //jp得奖画面
	public class JPWin : MonoBehaviour
	{
        [SerializeField] private UIWidget				m_src;
        [SerializeField] private UITexture				m_title;
        [SerializeField] private UITexture				m_board;
        [SerializeField] private UILabel				m_win;
        [SerializeField] private UILabel				m_boardWin;
        
        /// <summary>
        /// Inspector-set objects that HideAll deactivates at the start of each Play.
        /// </summary>
        [SerializeField]private GameObject[]			m_initHideObjects;
        
        private GoAdaptor		m_go;
        private double			m_winCountdown;
        
        public JPWin()
        {
        }
        
        private void Start()
        {
            m_go										= new GoAdaptor(m_src.gameObject);
        }
        
        public void HideAll()
        {
            foreach(GameObject obj in m_initHideObjects)
            {
                obj.gameObject.SetActive(false);
            }
        }
        
        public IEnumerator Play(int win)
        {
            SoundPlayer.Play(Sound.instance.SD_46Start_01, false);

            HideAll();
            m_src.gameObject.SetActive(true);
            
            m_win.text									= win.ToString();
            m_boardWin.text								= win.ToString();
            
            TweenLine tw			= TweenLine.Get(true);
            tw.Reset();
            tw.PushTween(0,m_go,"alpha",0.5,1,0,400,null,null);
            tw.PushTween(0,m_go,"scale",4,1,0,1300,null,new double[][]{new double[]{0.95,0.07}});
            tw.PushEnd(); //不加end时会发生自动循环
            tw.Start(null,1);  
            
            while(tw.isPlaying) 
            {
                yield return null;
            }
        }
        
        public IEnumerator Take(int totalWin)
        {
            TweenLine tw								= TweenLine.Get(true);
            tw.Reset();
            // The duration comes from Utility.GetCountDownTime for the amount. The tween names
            // this property by the string "winCountdown", so a rename must change both.
            tw.PushTween(0,this,"winCountdown",totalWin,0,0,Utility.GetCountDownTime(totalWin,0),null,new double[][]{new double[]{0.4,-0.25}});
            tw.PushEnd();
            tw.Start(null,1);  

            // The lambda lets the sound helper read the current count each time it asks.
            yield return Utility.PlayCountdownSound(tw, Sound.instance.SD_04GetS_01, Sound.instance.SD_04GetF_01, 50, ()=>{return winCountdown;});

            yield return new waitTime(600);

        }
        
        public double	winCountdown
        {
            get	{ return m_winCountdown; }
            set
            {
                m_winCountdown						= value;
                // Truncates toward zero for display: 1234.7 shows as 1234.
                int showWin							= (int)m_winCountdown;
                m_win.text							= showWin.ToString();
                m_boardWin.text						= showWin.ToString();
            }
        }
	}
}
