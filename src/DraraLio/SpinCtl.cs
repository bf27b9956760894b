namespace DraraLio
{
	/// <summary>
	/// Base of a cell's spinner (FakeSpinCtl): the state numbers and the calls the slot manager makes.
	/// </summary>
	abstract class SpinCtl
	{
		public const int STATE_NONE = 0;
		public const int STATE_READY = 1;
		public const int STATE_SPIN_UP_ACC = 2;
		public const int STATE_SPINING = 3;
		public const int STATE_HAND_UP = 4;
		public const int STATE_STOPING = 5;
		public const int STATE_STOPED = 6;

		public abstract int state { get; }
		public abstract bool isRolling { get; }
		public abstract void ResetState();
		public abstract void Spin();
		public abstract void SetReelFace(int[] symbolId);
		public abstract void CallStop(int[] resultIds, System.Action finishCb);
		public abstract void HandUp(int extraTime, int[] resultIds, System.Action finishCb);
		public abstract void DirectStop();
	}
}
