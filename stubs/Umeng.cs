// Stand-in for the Umeng analytics service: logs the level instead of reporting it.
namespace Umeng
{
	public static class GA
	{
		public static void StartLevel(string level)
		{
			UnityEngine.Debug.Log("GA.StartLevel " + level);
		}
	}
}
