using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DraraLio
{
	/// <summary>
	/// Plays a UISprite through the atlas sprites whose names start with the prefix (all of them for an empty
	/// prefix), in name order, driven by Call; the plain-class twin of MGSpriteAnimationEx.
	/// </summary>
	class SpriteAnimation
	{
		private GoAdaptor m_src;
		private UISprite m_sprite;
		private int m_fps;
		private string m_prefix;
		private List<string> m_spriteNames = new List<string>();
		private bool m_active;
		private Action m_finishCb;
		private float m_delta;
		private int m_index;
		private int m_playCounts;
		private float m_speedUp = 1.0f;

		public SpriteAnimation(GameObject go, int fps, string namePrefix = null)
		{
			m_src = new GoAdaptor(go);
			m_sprite = go.GetComponent<UISprite>();
			m_fps = fps;
			m_prefix = namePrefix;
			_RebuildSpriteList();
		}

		public GoAdaptor goAdaptor
		{
			get { return m_src; }
		}

		public float speedUP
		{
			set { m_speedUp = value; }
		}

		public bool isPlaying
		{
			get { return m_active; }
		}

		public string namePrefix
		{
			get { return m_prefix; }
			set
			{
				if(m_prefix != value)
				{
					m_prefix = value;
					_RebuildSpriteList();
				}
			}
		}

		public void Show(bool beShow)
		{
			m_src.gameObject.SetActive(beShow);
		}

		/// <summary>
		/// Counts of zero or less loop; the last frame stays shown when a counted play ends.
		/// </summary>
		public void Play(int counts, Action finishCb)
		{
			m_playCounts = counts;
			m_finishCb = finishCb;
			m_active = true;
			Call.instance.Remove(_Update);
			Call.instance.AddUpdate(_Update);
		}

		public void Pause()
		{
			m_active = false;
			Call.instance.Remove(_Update);
		}

		public void SetBeginIndex(int index)
		{
			if(m_spriteNames.Count > 0)
			{
				m_index = index % m_spriteNames.Count;
				m_sprite.spriteName = m_spriteNames[m_index];
			}
			m_delta = 0;
		}

		public void SetRandomBeginIndex()
		{
			SetBeginIndex(Random.Range(0, m_spriteNames.Count));
		}

		private void _Update(ICallItem item)
		{
			// An inactive object stops its animation, as MGSpriteAnimationEx does.
			if(!m_src.gameObject.activeSelf)
			{
				Pause();
				return;
			}
			if(m_spriteNames.Count == 0 || m_fps <= 0)
			{
				return;
			}
			m_delta += item.passTime * m_speedUp / 1000f;
			float rate = 1f / m_fps;
			while(m_active && m_delta >= rate)
			{
				m_delta -= rate;
				if(++m_index >= m_spriteNames.Count)
				{
					if(m_playCounts > 0 && --m_playCounts == 0)
					{
						m_index = m_spriteNames.Count - 1;
						Pause();
						if(m_finishCb != null)
						{
							m_finishCb();
						}
						return;
					}
					m_index = 0;
				}
				m_sprite.spriteName = m_spriteNames[m_index];
			}
		}

		private void _RebuildSpriteList()
		{
			m_spriteNames.Clear();
			if(m_sprite == null || m_sprite.atlas == null)
			{
				return;
			}
			foreach(UISpriteData data in m_sprite.atlas.spriteList)
			{
				if(string.IsNullOrEmpty(m_prefix) || data.name.StartsWith(m_prefix))
				{
					m_spriteNames.Add(data.name);
				}
			}
			m_spriteNames.Sort(string.CompareOrdinal);
		}
	}
}
