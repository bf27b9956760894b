/*
 * Exercises DraraLio's machinery directly, without a scene: the FSM's deferred stage changes and
 * command routing, and the Call scheduler's timed, per-frame and next-frame items. It also covers
 * ProcessChain's step sequence, RollingValue's stepped approach to a target, and
 * AutoFieldStrSeriable's field-by-field write and read on a Command. The constructor resets the
 * host and empties the Call singleton, so no item from an earlier test fires.
 */
using System;
using System.Collections.Generic;
using DraraLio;
using Gt2.Common;
using UnityEngine;
using Xunit;

// DraraLio's stage machine, callback scheduler, process chain, rolling value and field serializer.
public class DraraLioMachineryTests
{
	public DraraLioMachineryTests() { Host.Reset(); Call.instance.RemoveAll(); }

	/// <summary>
	/// Logs each hook with the stage's name into a shared list, so the order across stages can be
	/// checked.
	/// </summary>
	class Stage : BaseStage
	{
		public readonly List<string> log;
		readonly string m_name;
		public Stage(string name, List<string> log) { m_name = name; this.log = log; }
		public override void StartStage() { log.Add(m_name + ".start"); }
		public override void UpdateStage() { log.Add(m_name + ".update"); }
		public override void EndStage() { log.Add(m_name + ".end"); }
		public override void OnCommand(Command cmd) { log.Add(m_name + ".cmd" + cmd.type); }
	}

	[Fact]
	public void FsmChangesStageOnItsNextUpdateAndHandsCommandsToTheCurrentStage()
	{
		var log = new List<string>();
		Stage main = new Stage("main", log), free = new Stage("free", log);
		var fsm = new FSM();
		fsm.AddOnStageChangeCb(s => log.Add("cb." + ((Stage) s == main ? "main" : "free")));
		// A command sent before Start is dropped.
		fsm.OnCommand(new Command(1));
		fsm.Start(main);
		// Start alone sets no current stage; the stage is only entered on the next Update.
		Assert.Null(fsm.curStage);
		fsm.Update();
		fsm.OnCommand(new Command(5));
		fsm.ChangeStage(free);
		fsm.Update();
		fsm.Update();
		Assert.Same(free, fsm.curStage);
		// The change callback runs before StartStage. A stage's first update comes on the Update
		// after its start, and an old stage gets one last update before it ends.
		Assert.Equal(new[] { "cb.main", "main.start", "main.cmd5", "main.update", "main.end", "cb.free", "free.start", "free.update" }, log);
	}

	[Fact]
	public void CallRunsTimedItemsEveryDelayForTheirCountAndPerFrameItemsUntilRemoved()
	{
		var timed = new List<int>();
		int frames = 0, once = 0;
		object arg = null;
		Action<ICallItem> onTime = item => { timed.Add(item.passTime); arg = item.arg; };
		Action<ICallItem> onFrame = item => frames++;
		// Two runs, each every 100 ms, carrying "x" as the item's arg.
		Call.instance.AddTimeUpdate(onTime, 2, 100, "x");
		Call.instance.AddUpdate(onFrame);
		// Adding onFrame a second time does not double it: eight frames give eight calls.
		Call.instance.AddUpdate(onFrame, 1);
		Call.instance.NextUpdate(item => once++);
		for (int i = 0; i < 8; i++) Call.instance.CallItemUpdate(40);
		// Across eight 40 ms frames the timed item fires twice, with passTime 120, then 80.
		Assert.Equal(new[] { 120, 80 }, timed);
		Assert.Equal("x", arg);
		Assert.Equal(8, frames);
		Assert.Equal(1, once);
		Call.instance.Remove(onFrame);
		// A count of 0 with a 100 ms delay still fires once on a 100 ms frame, making three timed
		// calls.
		Call.instance.AddTimeUpdate(onTime, 0, 100);
		Call.instance.CallItemUpdate(100);
		Assert.Equal(8, frames);
		Assert.Equal(3, timed.Count);
	}

	[Fact]
	public void CallSkipsItemsRemovedEarlierInTheFrameEvenWhenTheirItemIsReused()
	{
		var log = new List<string>();
		Action<ICallItem> b = item => log.Add("b"), c = item => log.Add("c"), d = item => log.Add("d");
		// With priority 1 this item runs first, removes b and d, and queues c.
		Call.instance.AddUpdate(item => { log.Add("a"); Call.instance.Remove(b); Call.instance.Remove(d); Call.instance.NextUpdate(c); }, 1);
		Call.instance.AddUpdate(b);
		Call.instance.AddUpdate(d);
		Call.instance.CallItemUpdate(40);
		// b and d are skipped within the same frame, and c, placed on a freed item, does not run
		// until the next frame.
		Assert.Equal(new[] { "a" }, log);
		Call.instance.CallItemUpdate(40);
		Assert.Equal(new[] { "a", "c" }, log);
	}

	[Fact]
	public void ProcessChainRunsItsStepsInOrderAndWrapsAround()
	{
		var chain = new ProcessChain();
		string log = "";
		Action a = () => { log += "a"; chain.Next(); }, b = () => { log += "b"; chain.Next(); }, c = () => log += "c";
		chain.Initialize(new[] { a, b, c });
		// Next before Start does nothing.
		chain.Next();
		chain.Start();
		// Each step calls Next, so Start runs a, b and c in one go; state is left on c.
		Assert.Equal("abc", log);
		Assert.Same(c, chain.state);
		// Next from the last step wraps around to a.
		chain.Next();
		Assert.Equal("abcabc", log);
		chain.Reset();
		Assert.Null(chain.state);
		// After Reset the state is null, and Next runs nothing.
		chain.Next();
		Assert.Equal("abcabc", log);
	}

	[Fact]
	public void ProcessChainRefusesNullRepeatedOrSecondChains()
	{
		var chain = new ProcessChain();
		int runs = 0;
		Action a = () => runs++, b = () => runs += 10;
		// A null list, a list holding null, and a list with a repeated step are each refused, so
		// Start runs nothing.
		foreach (Action[] bad in new[] { null, new[] { a, null }, new[] { a, b, a } })
		{
			chain.Initialize(bad);
			chain.Start();
			Assert.Equal(0, runs);
		}
		chain.Initialize(new[] { b });
		// A second Initialize while a chain is set is ignored, so b (10) runs.
		chain.Initialize(new[] { a });
		chain.Start();
		Assert.Equal(10, runs);
		chain.Release();
		chain.Initialize(new[] { a });
		chain.Start();
		// After Release, a new chain is taken and a adds 1, giving 11.
		Assert.Equal(11, runs);
	}

	[Fact]
	public void RollingValueStepsByTheRuleOfTheGapAndJumpsPastEveryRange()
	{
		// Each pair is a gap limit and a step: gaps under 10 move by 1, and gaps under 100 move by
		// 10.
		var rolling = new RollingValue(new[] { new double[] { 10, 1 }, new double[] { 100, 10 } });
		rolling.SetFrom(0);
		rolling.Rolling(55);
		var seen = new List<double>();
		while (rolling.viewValue != rolling.destValue)
		{
			rolling.UpdateRolling();
			seen.Add(rolling.viewValue);
		}
		// The gap from 0 to 55 moves in steps of 10 up to 50, then the remaining 5 move one at a
		// time.
		Assert.Equal(new double[] { 10, 20, 30, 40, 50, 51, 52, 53, 54, 55 }, seen);
		rolling.Rolling(54.5);
		rolling.UpdateRolling();
		// A gap of 0.5, smaller than a step, lands on the target at once.
		Assert.Equal(54.5, rolling.viewValue);
		rolling.Rolling(500);
		rolling.UpdateRolling();
		// A gap of 445 is beyond every range, so the value jumps straight to 500.
		Assert.Equal(500, rolling.viewValue);
		// With null ranges, it returns the target 3 in one call.
		Assert.Equal(3, RollingValue.GetRollingValue(1, 3, null));
	}

	public class Line : AutoFieldStrSeriable { public double odds; public List<sbyte> cells; }
	/// <summary>
	/// Covers signed, unsigned, char, bool, string, floating, list and nested fields, plus a
	/// private field behind a property.
	/// </summary>
	public class Win : AutoFieldStrSeriable
	{
		public int result; public string name; public bool free; public char mark; public byte b; public ushort u;
		public List<Line> lines; public Line best; float m_rate;
		public float rate { get { return m_rate; } set { m_rate = value; } }
	}
	/// <summary>
	/// Holds a dictionary and a long, both of which the serializer refuses.
	/// </summary>
	public class Bad : AutoFieldStrSeriable { public Dictionary<int, int> map = new Dictionary<int, int>(); public int after = 4; }
	public class Wide : AutoFieldStrSeriable { public long big = 1; }

	[Fact]
	public void AutoFieldStrSeriableRoundTripsEveryFieldKind()
	{
		var win = new Win { result = -3, name = "蘭 lio", free = true, mark = 'Z', b = 200, u = 60000, rate = 1.5f,
			lines = new List<Line> { new Line { odds = 2.5, cells = new List<sbyte> { -1, 4 } } },
			best = new Line { odds = 9, cells = new List<sbyte>() } };
		var cmd = new Command(1);
		win.Serialize(cmd);
		// An extra Int32 written after the object shows that Unserialize reads exactly what
		// Serialize wrote.
		cmd.WriteInt32(77);
		var back = new Win();
		back.Unserialize(cmd);
		// The non-ASCII string and the 200 and 60000 values at the top of byte and ushort all come
		// back unchanged.
		Assert.Equal((-3, "蘭 lio", true, 'Z', (byte) 200, (ushort) 60000, 1.5f), (back.result, back.name, back.free, back.mark, back.b, back.u, back.rate));
		Assert.Equal(2.5, back.lines[0].odds);
		Assert.Equal(new List<sbyte> { -1, 4 }, back.lines[0].cells);
		Assert.Equal(9, back.best.odds);
		Assert.Equal(77, cmd.ReadInt32());
	}

	[Fact]
	public void AutoFieldStrSeriableRefusesTypesItCannotReadBack()
	{
		Assert.ThrowsAny<Exception>(() => new Bad().Serialize(new Command(1)));
		Assert.ThrowsAny<Exception>(() => new Wide().Serialize(new Command(1)));
		var cmd = new Command(1);
		cmd.WriteInt32(1);
		// Reading a Wide also throws, even when an int is available to read.
		Assert.ThrowsAny<Exception>(() => new Wide().Unserialize(cmd));
	}
}
