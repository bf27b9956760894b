/*
 * Checks shared helpers one at a time on a reset host in local mode: the command sender's local
 * round trip and its release, credit and cent conversion with truncation, the steps of jackpot
 * rolling, and the shake effect's alternating, decaying motion, including how a new shake request
 * meets one that is already running.
 */
using Gt2.Common;
using UnityEngine;
using Xunit;

public class SharedHelperTests
{
	public SharedHelperTests() { Host.Reset(); ThemeTestHost.UseLocalMode(true); }

	[Fact]
	public void CmdSenderInLocalModeHandsTheCommandToTheLocalFunctionAndDeliversTheReplyLater()
	{
		Command received = null, reply = null;
		var sender = iG_cmdSender.Instance;
		Assert.True(sender.isLocalMode);
		// The local function skips the first int and doubles the second. The test expects 42, so
		// it sees the request from its start even though the test read the first int before
		// sending.
		sender.setSendLocalFunc(cmd => { cmd.ReadInt32(); reply = new Command(7); reply.WriteInt32(cmd.ReadInt32() * 2); sender.SendToClientCommand(reply); });
		sender.setRecvFunc(cmd => received = cmd);
		var request = new Command(3);
		request.WriteInt32(1);
		request.WriteInt32(21);
		request.ReadInt32();
		sender.SendToServerCommand(request);
		// The local function runs inside the send call, so the reply exists at once. The receive
		// callback only gets it on a later frame.
		Assert.NotNull(reply);
		Assert.Null(received);
		Host.Run(0.2f);
		Assert.Same(reply, received);
		Assert.Equal(42, received.ReadInt32());

		// A reply still on its way when the sender is released is dropped.
		System.IO.TextWriter stdout = System.Console.Out;
		var log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		// Command 8 is still queued when Release runs. It is dropped without an exception, and the
		// receive callback keeps the earlier reply.
		try { sender.SendToClientCommand(new Command(8)); sender.Release(); Host.Run(0.2f); }
		finally { System.Console.SetOut(stdout); }
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Same(reply, received);
	}

	[Fact]
	public void RatioConvertsCreditsAndCentsWithTruncation()
	{
		iG_RatioCtrl.Instance.Ratio = 100;
		// With ratio 100: 1.239 credits give 123.9 cents, cut to 123. 250 cents give 2.5 credits,
		// cut to 2. With a second argument of 10, 5 credits give 50 cents.
		Assert.Equal(123, iG_RatioCtrl.Instance.CreditToCent(1.239f));
		Assert.Equal(2, iG_RatioCtrl.Instance.CentToCredit(250));
		Assert.Equal(0, iG_RatioCtrl.Instance.CreditToCent(0));
		Assert.Equal(50, iG_RatioCtrl.Instance.CreditToCent(5, 10));
	}

	[Fact]
	public void JpRollingStepsTowardsTheTargetFinerAsTheGapClosesAndNeverPassesIt()
	{
		var mgr = iG_JpRollingMgr.Instance;
		float v = 0;
		var steps = new System.Collections.Generic.List<float>();
		while (v != 100 && steps.Count < 1000)
		{
			float next = mgr.GetRollingValue(v, 100, mgr.ROLLING_TYPE_C, 40);
			steps.Add(next - v);
			v = next;
		}
		Assert.Equal(100, v);
		Assert.Equal(0.5f, steps[0], 4);
		Assert.True(steps[steps.Count - 2] < steps[0]);
		Assert.All(steps, d => Assert.True(d > 0));
	}

	[Fact]
	public void JpRollingJumpsPastTheLastRangeRollsDownAndClampsAtTheTarget()
	{
		var mgr = iG_JpRollingMgr.Instance;
		// Type A goes from 0 to 5000 in one call, and type C rolls down by 0.5. A step larger than
		// the 0.01 gap stops at the target, and a null type returns the target at once.
		Assert.Equal(5000, mgr.GetRollingValue(0, 5000, mgr.ROLLING_TYPE_A, 40));
		Assert.Equal(99.5f, mgr.GetRollingValue(100, 0, mgr.ROLLING_TYPE_C, 40), 4);
		Assert.Equal(10.01f, mgr.GetRollingValue(10, 10.01f, mgr.ROLLING_TYPE_C, 40));
		Assert.Equal(7, mgr.GetRollingValue(1, 7, null, 40));
	}

	static iG_ShakeEffect ShakeScene(out Transform target)
	{
		// Objects made between BeginScene and EndScene join the scene together. The following Step
		// lets the shake component register as the instance.
		Host.BeginScene();
		var shake = new GameObject("shake").AddComponent<iG_ShakeEffect>();
		target = new GameObject("target").transform;
		target.localPosition = new Vector3(3, 3, 0);
		Host.EndScene();
		Host.Step();
		return shake;
	}

	[Fact]
	public void ShakeMovesTheTransformAlternatelyWithDecayThenSettlesItAtZero()
	{
		iG_ShakeEffect shake = ShakeScene(out Transform target);
		Assert.Same(shake, iG_ShakeEffect.Instance);
		shake.doShake(2, 8, false, target);
		Host.Step();
		// Each frame moves one axis in turn, flipping the sign and keeping 0.9 of the last
		// amplitude: x is -8, then y is -7.2, then x is 6.48.
		Assert.Equal(new Vector3(-8, 0, 0), target.localPosition);
		Host.Step();
		Assert.Equal(new Vector3(-8, -7.2f, 0), target.localPosition);
		Host.Step();
		Assert.Equal(6.48f, target.localPosition.x, 4);
		Host.Run(7 * Host.FrameTime);
		Assert.Equal(Vector3.zero, target.localPosition);
		Assert.False(shake.enabled);
	}

	[Fact]
	public void ShakeKeepsARunningShakeOnlyWhenAskedAndWithoutTimesDecaysToOneTenth()
	{
		iG_ShakeEffect shake = ShakeScene(out Transform target);
		shake.doShake(2, 8, false, target);
		Host.Run(3 * Host.FrameTime);
		// With the keep flag the new request is ignored and the running shake goes on: y becomes
		// 6.48 × 0.9 = 5.832 while x stays at 6.48.
		shake.doShake(2, 1, true);
		Host.Step();
		Assert.Equal((6.48f, 5.832f), (target.localPosition.x, target.localPosition.y), (a, b) => Mathf.Abs(a.Item1 - b.Item1) + Mathf.Abs(a.Item2 - b.Item2) < 1e-4f);
		shake.doShake(-1, 8);
		Host.Step();
		Assert.Equal(new Vector3(-8, 0, 0), target.localPosition);
		Host.Run(40 * Host.FrameTime);
		Assert.True(shake.enabled);
		Host.Step();
		Assert.False(shake.enabled);
		Assert.Equal(Vector3.zero, target.localPosition);
		// Without a target, the shake moves the component's own transform.
		shake.doShake(1, 4);
		Host.Step();
		Assert.Equal(new Vector3(-4, 0, 0), shake.transform.localPosition);
	}

	[Fact]
	public void ShakeOfAnotherTransformEndsTheRunningShakeAtZero()
	{
		iG_ShakeEffect shake = ShakeScene(out Transform target);
		Transform other = new GameObject("other").transform;
		shake.doShake(2, 8, false, target);
		Host.Step();
		shake.doShake(2, 8, false, other);
		Assert.Equal(Vector3.zero, target.localPosition);
		Host.Step();
		Assert.Equal(new Vector3(-8, 0, 0), other.localPosition);
		Host.Run(10 * Host.FrameTime);
		Assert.Equal(Vector3.zero, target.localPosition);
		Assert.Equal(Vector3.zero, other.localPosition);
	}
}
