using UnityEngine;

namespace DraraLio
{
	/// <summary>
	/// A payline's number bulb (object "Bulb" + line number): normal, dark or lit frames, or a flash between
	/// lit and dark every 200 ms. Every sprite under it shows the frame "number_{id}_0" (normal), "_1" (dark)
	/// or "_2" (lit).
	/// </summary>
	public class BulbCtl : MonoBehaviour
	{
		private UISprite[] m_sprites;
		private int m_id;

		private void Awake()
		{
			m_id = System.Convert.ToInt32(gameObject.name.Replace("Bulb", string.Empty));
			m_sprites = GetComponentsInChildren<UISprite>(true);
		}

		public void Normal()
		{
			_SetFrame(0);
		}

		public void Dark()
		{
			_SetFrame(1);
		}

		public void Light()
		{
			_SetFrame(2);
		}

		public void Flash()
		{
			_SetFrame(2);
			Call.instance.AddTimeUpdate(_OnFlash, 0, 200);
		}

		private void _OnFlash(ICallItem item)
		{
			_Show(m_sprites[0].spriteName == _Frame(2) ? 1 : 2);
		}

		private void _SetFrame(int frame)
		{
			Call.instance.Remove(_OnFlash);
			_Show(frame);
		}

		private void _Show(int frame)
		{
			foreach(UISprite sp in m_sprites)
			{
				sp.spriteName = _Frame(frame);
			}
		}

		private string _Frame(int frame)
		{
			return string.Format("number_{0}_{1}", m_id, frame);
		}
	}
}
