// Stand-in for the company's igamingslib version constants: a development build.
namespace igamingslib
{
	public static class Version
	{
		public const string COUNTER = "1";
	}

	public static class VersionEx
	{
		public const bool IS_RELEASE_VERSION = false;
	}
}
