namespace MIVEFEN.Rater.Example
{
	/// <summary>
	/// The counters the game hands to the rater. Session is the launch count the game keeps;
	/// the game counters count this launch only (plain statics, reset on restart).
	/// </summary>
	public static class SessionInfo
	{
		public static int Session = 0;
		/// <summary>
		/// Games finished (won or lost) this launch.
		/// </summary>
		public static int GameCounter = 0;
		/// <summary>
		/// Wins minus losses this launch, never below 0.
		/// </summary>
		public static int GameBalance = 0;
		public static int WonInARow = 0;
	}
}
