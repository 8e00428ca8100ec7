/*
 * Serializable snapshot of one player's achievement progress: a player id, three counters and an
 * array of completed achievement ids.
 */
using System;
using UnityEngine;

namespace RalneNex
{
	[Serializable]
	public class calvefenPlayerAchievementStatus
	{
	    public string playerUID;
	    public int[] completedAchievements = new int[30];
	    public int solvedWithFirstHintCounter;
	    public int nonSkippedCounter;
	    public int adsViewedCounter;

	    public calvefenPlayerAchievementStatus(string aUID, int aHintCounter, int aSkipped, int aAds, int[] aCompleted)
	    {
	        playerUID = aUID;
	        solvedWithFirstHintCounter = aHintCounter;
	        nonSkippedCounter = aSkipped;
	        adsViewedCounter = aAds;
            // The array is cloned, so later changes to the caller's array do not reach this
            // object.
            completedAchievements = achievementUtils.CloneIntArray(aCompleted);
	    }
	}
}
