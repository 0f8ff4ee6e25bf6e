// Plain stand-in for the store's update check. There is no store here: it finds no newer version
// and does nothing.
namespace PluginCheckUpdateWP8
{
	public static class CheckUpdateWP8
	{
		public static void CheckForUpdatedVersion()
		{
		}
	}
}
