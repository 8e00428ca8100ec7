/*
 * Holds one achievement's definition as loaded from the achievements data: its text, link, image
 * URL and numeric id.
 */
using UnityEngine;

namespace RalneNex
{
    public class ralneNexItem
    {

        /// <summary>
        /// Type codes start at 200, apart from the achievement ids 1 to 24.
        /// </summary>
        public enum EAchievementType
        {
            ELevel = 200,
            ESolvedWord = 201,
            ENoSkip = 202,
            ERank = 203,
            ENoStarLoss = 204,
            EWordLength = 205,
            EEnergy = 206,
            EAds = 207
        }


        public string achievementText
		{
			get;
			set;
        }

        public string achievementURL
		{
			get;
			set;
        }

        public string achievementImageURL
		{
			get;
			set;
        }

        public int achievementID
		{
			get;
			set;
        }

        public ralneNexItem()
        {
            achievementText = string.Empty;
            achievementURL = string.Empty;
            achievementImageURL = string.Empty;
            // An id of -1 marks an item not filled from data, matching the manager's
            // no-achievement marker.
            achievementID = -1;
        }

        public ralneNexItem(string aText, string aURL, string aImageURL, int aID)
        {
            achievementText = aText;
            achievementURL = aURL;
            achievementImageURL = aImageURL;
            achievementID = aID;
        }

    }
}
