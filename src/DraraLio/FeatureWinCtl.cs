/*
 * Shows a feature win amount. Play reveals the label with the total, raises it 150 units into
 * place while fading it in, and yields until the tween ends, so callers can yield on it. Start
 * hides the object and builds the adaptor that Play depends on.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


//feature得奖画面
namespace DraraLio
{
	public class FeatureWinCtl : MonoBehaviour
	{
        private GoAdaptor		m_go;
        private double			m_winCountdown;
        
        public FeatureWinCtl()
        {
        }
        
        private void Start()
        {
            gameObject.SetActive(false);
            m_go										= new GoAdaptor(gameObject);
        }
        
        public IEnumerator Play(int totalWin)
        {
            m_go.gameObject.SetActive(true);
            m_go.alpha									= 0;
            m_go.gameObject.GetComponent<UILabel>().text	= totalWin.ToString();
            
            TweenLine tw								= TweenLine.Get(true);
            tw.Reset();
            tw.PushTween(0,m_go,"y",m_go.y-150,m_go.y,0,400,null,new double[][]{new double[]{0.65,0.6},new double[]{0.8,0.1},new double[]{0.9,0.15}});
            tw.PushTween(0,m_go,"alpha",0.5,1,190,400,null,null);
            tw.PushEnd(); //不加end时会发生自动循环
            // The count of 1 plays the tween once.
            tw.Start(null,1);  

            while(tw.isPlaying) 
            {
                yield return null;
            }
        }
	}
}
