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
		sender.setSendLocalFunc(cmd => { cmd.ReadInt32(); reply = new Command(7); reply.WriteInt32(cmd.ReadInt32() * 2); sender.SendToClientCommand(reply); });
		sender.setRecvFunc(cmd => received = cmd);
		var request = new Command(3);
		request.WriteInt32(1);
		request.WriteInt32(21);
		request.ReadInt32();
		sender.SendToServerCommand(request);
		Assert.NotNull(reply);
		Assert.Null(received);
		Host.Run(0.2f);
		Assert.Same(reply, received);
		Assert.Equal(42, received.ReadInt32());
	}

	[Fact]
	public void RatioConvertsCreditsAndCentsWithTruncation()
	{
		iG_RatioCtrl.Instance.Ratio = 100;
		Assert.Equal(123, iG_RatioCtrl.Instance.CreditToCent(1.239f));
		Assert.Equal(2, iG_RatioCtrl.Instance.CentToCredit(250));
		Assert.Equal(0, iG_RatioCtrl.Instance.CreditToCent(0));
		Assert.Equal(50, iG_RatioCtrl.Instance.CreditToCent(5, 10));
	}
}
