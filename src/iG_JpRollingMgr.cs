/*
 * Eases a displayed number toward a target one step per call and never passes the target. The step
 * size comes from a two-column table row chosen by the remaining distance, scaled by the elapsed
 * time.
 */
using System;

public class iG_JpRollingMgr {
	public readonly float[,] ROLLING_TYPE_C = new float[,]{
		{2, 0.03f}, 
		{5, 0.06f}, 
		{10, 0.1f}, 
		{20, 0.13f}, 
		{30, 0.16f}, 
		{40, 0.2f}, 
		{50, 0.23f}, 
		{150, 0.5f}, 
		{250, 1}, 
		{1000, 11}
	};

	public readonly float[,] ROLLING_TYPE_B = new float[,]{
		{2, 0.015f}, 
		{5, 0.03f}, 
		{10, 0.05f}, 
		{20, 0.065f}, 
		{30, 0.08f}, 
		{40, 0.1f}, 
		{50, 0.115f}, 
		{150, 0.25f}, 
		{250, 0.6f}, 
		{1000, 11}
	};

	public readonly float[,] ROLLING_TYPE_A = new float[,]{
		{2, 0.0075f}, 
		{5, 0.015f}, 
		{10, 0.025f}, 
		{20, 0.0325f}, 
		{30, 0.04f}, 
		{40, 0.05f}, 
		{50, 0.05575f}, 
		{150, 0.125f}, 
		{250, 0.3f}, 
		{1000, 11}
	};

	public readonly float[,] ROLLING_TYPE_S4R = new float[,]{
		{2, 0.0075f}, 
		{5, 0.015f}, 
		{10, 0.025f}, 
		{20, 0.0325f}, 
		{30, 0.04f}, 
		{40, 0.05f}, 
		{50, 0.05575f}, 
		{150, 0.125f}, 
		{250, 0.3f}, 
		{1000, 1.2f}
	};

	private static iG_JpRollingMgr _instance = new iG_JpRollingMgr();
	public static iG_JpRollingMgr Instance {
		get{ return _instance;}
	}

	/// <summary>
	/// Example: step 0.1 with passTime 40 gives 0.1 * 40 * 0.025 = 0.1, rounded to four decimals.
	/// </summary>
	private float _translate_move_by_frameRate(float move, int passTime){
		float rt = move * passTime * 0.025f;
		rt = (float)Math.Round(rt, 4);
		return rt;
	}

	public float GetRollingValue(float from, float to, float[,] rule, int passTime){
		if(rule == null){return to;}
		if(rule.Rank == 0){return to;}

		//防錯
		if(from == to){return to;}

		float diff = to - from;
		float absDiff = Math.Abs(diff);
		bool AddType = diff>=0;

		try{
			float range, move, val;
			if(AddType){
				// Rows are checked in order, and the first whose range covers the remaining
				// distance wins. Length / Rank gives the row count here because each table has two
				// columns (20 / 2 = 10). Example with ROLLING_TYPE_C, from 0 to 7 with passTime
				// 40: row {10, 0.1} matches and returns 0.1.
				for(int i=0,len=rule.Length/rule.Rank; i<len; ++i){
					range = rule[i, 0];
					move = _translate_move_by_frameRate( rule[i, 1], passTime);
					if(absDiff <= range){
						val = from + move;
						if(val > to){
							val = to;
						}
						return val;
					}
				}
			}else{
				for(int i=0,len=rule.Length/rule.Rank; i<len; ++i){
					range = rule[i, 0];
					move = _translate_move_by_frameRate( rule[i, 1], passTime);
					if(absDiff <= range){
						val = from - move;
						if(val < to){
							val = to;
						}
						return val;
					}
				}
			}
		}catch(Exception){
			return to;
		}

		// A gap larger than every range, over 1000 in these tables, jumps straight to the target.
		return to;
	}
}
