/// <summary>
/// Sound channels of OK2_SoundMgr: none plays freely beside the others, a named one is one sound at a time that
/// can be stopped.
/// </summary>
public enum OK4_SoundOrder
{
	none			= -1,
	ugenergy_get	= 0,
}
