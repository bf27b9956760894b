using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DraraLio
{
	/// <summary>
	/// The game's helpers over faces (15 cells, row*5 + column), lines and count-downs.
	/// </summary>
	static class Utility
	{
		/// <summary>
		/// A random symbol id other than the given ones.
		/// </summary>
		public static int GetRandomSymbolId(int[] ids)
		{
			int id;
			do
			{
				id = Random.Range(0, Define.TRANS_SYMBOL_ID_TO_SPRITE_NAME.Length);
			}
			while(Array.IndexOf(ids, id) != -1);
			return id;
		}

		/// <summary>
		/// The cell of the first pair on the face: the left symbol with the right one beside it in the same
		/// row; -1 when there is none.
		/// </summary>
		public static int IsHitPairPattern(int pairSymbolId, int rightSymbolId, List<int> face)
		{
			for(int cell = 0; cell < face.Count; cell++)
			{
				if(cell % 5 < 4 && face[cell] == pairSymbolId && face[cell + 1] == rightSymbolId)
				{
					return cell;
				}
			}
			return -1;
		}

		/// <summary>
		/// The first line (0-8) whose five cells all hold the JP symbol; -1 when there is none.
		/// </summary>
		public static int FindJPLineIndex(List<int> face, int jpSymbolId)
		{
			for(int line = 0; line < 9; line++)
			{
				if(Array.TrueForAll(Define.LINE_DEF[line], cell => face[cell] == jpSymbolId))
				{
					return line;
				}
			}
			return -1;
		}

		/// <summary>
		/// Milliseconds to count from one amount to the other: a second, and a second more for each 20000,
		/// at most 5 seconds.
		/// </summary>
		public static int GetCountDownTime(int from, int to)
		{
			return Math.Min(5000, 1000 + Math.Abs(from - to) / 20);
		}

		/// <summary>
		/// While the tween runs, plays the count sound every stepMs the value has changed; then the end sound.
		/// </summary>
		public static IEnumerator PlayCountdownSound(TweenLine tw, AudioClip loopSnd, AudioClip endSnd, int stepMs, Func<double> value)
		{
			double last = value();
			float next = 0;
			while(tw.isPlaying)
			{
				if(Time.time >= next && value() != last)
				{
					last = value();
					next = Time.time + stepMs / 1000f;
					SoundPlayer.Play(loopSnd, false);
				}
				yield return null;
			}
			SoundPlayer.Play(endSnd, false);
		}

		public static List<TTo> Trans<TFrom, TTo>(List<TFrom> src)
		{
			return src.ConvertAll(v => (TTo)Convert.ChangeType(v, typeof(TTo)));
		}
	}
}
