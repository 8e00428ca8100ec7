/*
 * Defines the numeric achievement ids and the PlayerPrefs keys that the achievement manager reads
 * and writes. The ids must match the id values in the achievements data, since items are found by
 * comparing those parsed ids with these numbers.
 */
using UnityEngine;

namespace RalneNex
{
    public static class ralneNexConst
    {

		/// <summary>
		/// Ids run from 1 to 24 in groups: levels, solved words, solves without skipping, rank,
		/// first-hint solves, word lengths, energy and videos; -1 stays free as the no-achievement
		/// marker.
		/// </summary>
		public enum ERalneNexId
		{
			EGetLevel2 = 1,
			EGetLevel10 = 2,
			EGetLevel42 = 3,
			EGetLevel100 = 4,
			ESolve50 = 5,
			ESolve100 = 6,
			ESolve200 = 7,
			ESolve1000 = 8,
			ESolve20NoSkip = 9,
			ESolve50NoSkip = 10,
			EGetRank1000 = 11,
			EGetRank100 = 12,
			ESolveFirstHint2 = 13,
			ESolveFirstHint2InRow = 14,
			ESolveFirstHint3InRow = 15,
			ESolve8LetterWord = 16,
			ESolve9LetterWord = 17,
			ESolve10LetterWord = 18,
			ESolve11LetterWord = 19,
			EOwnEnergy = 20,
			EWatchVideo1 = 21,
			EWatchVideo10 = 22,
			EWatchVideo100 = 23,
			EWatchVideo1000 = 24
		}
		
		/// <summary>
		/// Integer copies of the enum values, used directly in the manager's comparisons and
		/// completion lookups.
		/// </summary>
		public static int KACHEVEMENT1 = (int)ERalneNexId.EGetLevel2;
		public static int KACHEVEMENT2 = (int)ERalneNexId.EGetLevel10;
		public static int KACHEVEMENT3 = (int)ERalneNexId.EGetLevel42;
		public static int KACHEVEMENT4 = (int)ERalneNexId.EGetLevel100;
		public static int KACHEVEMENT5 = (int)ERalneNexId.ESolve50;
		public static int KACHEVEMENT6 = (int)ERalneNexId.ESolve100;
		public static int KACHEVEMENT7 = (int)ERalneNexId.ESolve200;
		public static int KACHEVEMENT8 = (int)ERalneNexId.ESolve1000;
		public static int KACHEVEMENT9 = (int)ERalneNexId.ESolve20NoSkip;
		public static int KACHEVEMENT10 = (int)ERalneNexId.ESolve50NoSkip;
		public static int KACHEVEMENT11 = (int)ERalneNexId.EGetRank1000;
		public static int KACHEVEMENT12 = (int)ERalneNexId.EGetRank100;
		public static int KACHEVEMENT13 = (int)ERalneNexId.ESolveFirstHint2;
		public static int KACHEVEMENT14 = (int)ERalneNexId.ESolveFirstHint2InRow;
		public static int KACHEVEMENT15 = (int)ERalneNexId.ESolveFirstHint3InRow;
		public static int KACHEVEMENT16 = (int)ERalneNexId.ESolve8LetterWord;
		public static int KACHEVEMENT17 = (int)ERalneNexId.ESolve9LetterWord;
		public static int KACHEVEMENT18 = (int)ERalneNexId.ESolve10LetterWord;
		public static int KACHEVEMENT19 = (int)ERalneNexId.ESolve11LetterWord;
		public static int KACHEVEMENT20 = (int)ERalneNexId.EOwnEnergy;
		public static int KACHEVEMENT21 = (int)ERalneNexId.EWatchVideo1;
		public static int KACHEVEMENT22 = (int)ERalneNexId.EWatchVideo10;
		public static int KACHEVEMENT23 = (int)ERalneNexId.EWatchVideo100;
		public static int KACHEVEMENT24 = (int)ERalneNexId.EWatchVideo1000;

        /// <summary>
        /// PlayerPrefs keys of the counters the manager reads.
        /// </summary>
        public static string KACHIEVEMENTSSKIP = "nonskippedcount";
        public static string KACHIEVEMENTSHINT = "hintcounter";
        public static string KACHIEVEMENTSVIDEOCOUNT = "videoswatched";
        public static string KACHIEVEMENTSTOTALSOLVEDCOUNT = "wordssolved";
        /// <summary>
        /// Key of the colon-separated list of the three latest achievement ids.
        /// </summary>
        public static string KLATESTACHIEVEMENTS = "afmlastachievements";
		

    }
}
