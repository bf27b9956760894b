using System;
using System.Collections.Generic;
using System.Reflection;

namespace DraraLio
{
	/// <summary>
	/// A timeline of tweens in milliseconds. Each tween sets a property of its target by name, from one value
	/// to another between its begin and end times; PushEnd closes the timeline (without it the line loops);
	/// Start plays it a number of times (0 loops). Update takes seconds; a line made with autoUpdate true runs
	/// itself through Call. A curve holds {t, offset} points: at time fraction t the value has gone t+offset
	/// of the way, in straight steps between the points.
	/// </summary>
	class TweenLine
	{
		class Tween
		{
			public object target;
			public PropertyInfo prop;
			public double from, to, begin, end;
			public Action cb;
			public double[][] curve;
			public bool done;
		}

		private List<Tween> m_tweens = new List<Tween>();
		private bool m_autoUpdate;
		private bool m_playing;
		private bool m_hasEnd;
		private double m_time;
		private double m_length;
		private int m_counts;
		private Action m_finishCb;

		public TweenLine(bool autoUpdate)
		{
			m_autoUpdate = autoUpdate;
		}

		public static TweenLine Get(bool autoUpdate)
		{
			return new TweenLine(autoUpdate);
		}

		public bool isPlaying
		{
			get { return m_playing; }
		}

		public void Reset()
		{
			Stop();
			m_tweens.Clear();
			m_hasEnd = false;
			m_length = 0;
		}

		public void PushTween(int track, object target, string propName, double from, double to, double beginMs, double endMs, Action cb = null, double[][] curve = null)
		{
			Tween tw = new Tween();
			tw.target = target;
			tw.prop = target.GetType().GetProperty(propName);
			tw.from = from;
			tw.to = to;
			tw.begin = beginMs;
			tw.end = endMs;
			tw.cb = cb;
			tw.curve = curve;
			m_tweens.Add(tw);
			m_length = Math.Max(m_length, endMs);
		}

		public void PushEnd()
		{
			m_hasEnd = true;
		}

		public void Start(Action finishCb, int counts = 1)
		{
			m_finishCb = finishCb;
			m_counts = m_hasEnd ? counts : 0;
			m_time = 0;
			foreach(Tween tw in m_tweens)
			{
				tw.done = false;
			}
			m_playing = true;
			if(m_autoUpdate)
			{
				Call.instance.Remove(_OnUpdate);
				Call.instance.AddUpdate(_OnUpdate);
			}
		}

		public void Stop()
		{
			m_playing = false;
			if(m_autoUpdate)
			{
				Call.instance.Remove(_OnUpdate);
			}
		}

		private void _OnUpdate(ICallItem item)
		{
			Update(item.passTime / 1000.0);
		}

		public void Update(double seconds)
		{
			if(!m_playing)
			{
				return;
			}
			m_time += seconds * 1000;
			while(m_playing)
			{
				_Apply(Math.Min(m_time, m_length));
				if(m_time < m_length)
				{
					return;
				}
				// A pass is over: the last one stops the line, a looping line goes round once.
				if(m_counts > 0 && --m_counts == 0)
				{
					Stop();
					if(m_finishCb != null)
					{
						m_finishCb();
					}
					return;
				}
				if(m_length <= 0)
				{
					return;
				}
				m_time = m_counts == 0 ? m_time % m_length : m_time - m_length;
				foreach(Tween tw in m_tweens)
				{
					tw.done = false;
				}
			}
		}

		private void _Apply(double time)
		{
			foreach(Tween tw in m_tweens.ToArray())
			{
				if(time < tw.begin)
				{
					continue;
				}
				double frac = tw.end > tw.begin ? Math.Min(1, (time - tw.begin) / (tw.end - tw.begin)) : 1;
				double value = tw.from + (tw.to - tw.from) * _Ease(frac, tw.curve);
				tw.prop.SetValue(tw.target, Convert.ChangeType(value, tw.prop.PropertyType));
				if(frac >= 1 && !tw.done)
				{
					tw.done = true;
					if(tw.cb != null)
					{
						tw.cb();
					}
				}
			}
		}

		private static double _Ease(double t, double[][] curve)
		{
			if(curve == null)
			{
				return t;
			}
			double t0 = 0, v0 = 0;
			foreach(double[] pt in curve)
			{
				if(t <= pt[0])
				{
					return v0 + (pt[0] + pt[1] - v0) * (t - t0) / (pt[0] - t0);
				}
				t0 = pt[0];
				v0 = pt[0] + pt[1];
			}
			return v0 + (1 - v0) * (t - t0) / (1 - t0);
		}
	}
}
