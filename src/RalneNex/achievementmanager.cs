/*
 * Detects and announces achievements for a word game. After Initialize loads definitions and
 * translations and restores the last three achievements, checkForAchievents runs a coroutine that
 * compares stored PlayerPrefs counters, the player's level, global rank, energy and the solved
 * word's length against fixed thresholds. Each check picks at most one achievement not yet
 * completed and passes it to notifyAchievement, which raises the static achievementGain event,
 * marks the id complete in the status holder and pushes it onto the persisted latest list. The
 * first instance survives scene loads and saves completion status when disabled.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using System;

namespace RalneNex
{
    public class achievementmanager : MonoBehaviour
    {
        achievementUtils m_achievUtils;
        /// <summary>
        /// English definitions from the achievements data, searched by id for URLs and existence
        /// checks.
        /// </summary>
        List<ralneNexItem> m_rawAchievements;
        /// <summary>
        /// The three most recent achievement ids, newest first, with -1 in empty slots.
        /// </summary>
        int[] m_latestAchievements;
        /// <summary>
        /// Records which ids are completed; Initialize creates one only when none has been
        /// assigned.
        /// </summary>
        public calvefenPlayerAchievementStatusHolder m_StatusHolder;
        ralneNexLanguageHandler m_languageHandler;

        /// <summary>
        /// Set by the first Awake; later copies of the component are destroyed.
        /// </summary>
        public static achievementmanager instance = null;
        public delegate void achievementGainEvent(object sender, achievementEventArgs e);
        /// <summary>
        /// Raised once per newly gained achievement with its localized text and URL.
        /// </summary>
        public static event achievementGainEvent achievementGain;

        void Awake()
        {

            //Singleton implementation
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
            else if (instance != this)
            {
                // Removes the duplicate's whole GameObject at once, so only the first manager
                // keeps handling checks.
                DestroyImmediate(gameObject);
            }
        }

        public void OnApplicationQuit()
        {
            DestroyInstance();
        }

        public void DestroyInstance()
        {
            // Clearing the static reference lets a new manager claim the singleton role.
            instance = null;
        }

        public void OnDisable()
        {
            // Skips saving when the holder is unset or holds no entries.
            if (m_StatusHolder != null && m_StatusHolder.Count() > 0)
            {
                m_StatusHolder.store();
            }
        }

        /// <summary>
        /// Must be called before checkForAchievents or the lookups, since those use the lists,
        /// language handler and status holder set up here; calling it again reloads definitions but
        /// keeps an existing status holder.
        /// </summary>
        public void Initialize()
        {
            m_rawAchievements = new List<ralneNexItem>();
            m_achievUtils = new achievementUtils();
            m_languageHandler = new ralneNexLanguageHandler();

            populateAchievements();

            if(m_StatusHolder == null)
            {
                m_StatusHolder = new calvefenPlayerAchievementStatusHolder();
            }

            m_latestAchievements = getLatestAchievements();
        }

        void populateAchievements()
        {
            m_rawAchievements.Clear();
            // The utility returns a fresh list, which replaces the cleared one.
            m_rawAchievements = m_achievUtils.populateAchievements(m_languageHandler);
        }

        void notifyAchievement(int aId)
        {
            // -1 is the checks' marker for nothing to announce.
            if (aId == -1)
                return;

            // The item supplies the URL, while the text comes localized from the language handler.
            ralneNexItem item = m_rawAchievements.Find(i => i.achievementID == aId);

            if (achievementGain != null)
                achievementGain(this,new achievementEventArgs(getLocalizedStringForId(aId), item.achievementURL, null));

            // Marking the id complete is what stops later checks from announcing it again.
            m_StatusHolder.completeAchievement(aId);

            addToLatestList(aId);
        }

        void checkLevelAchievements()
        {
            // The level is the stored score divided by 19 with integer division; for example a
            // score of 38 or 56 gives level 2, and 57 gives level 3.
            int kCurrLevel = PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY, 0) / 19;

            int notifyId = -1;

            // Levels must equal a threshold exactly at check time, and the else-if chain yields at
            // most one achievement per call.
            if (kCurrLevel == 2 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT1))
            {
                notifyId = ralneNexConst.KACHEVEMENT1;
            }
            else if (kCurrLevel == 10 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT2))
            {
                notifyId = ralneNexConst.KACHEVEMENT2;
            }
            else if (kCurrLevel == 42 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT3))
            {
                notifyId = ralneNexConst.KACHEVEMENT3;
            }
            else if (kCurrLevel == 100 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT4))
            {
                notifyId = ralneNexConst.KACHEVEMENT4;
            }

            notifyAchievement(notifyId);
        }

        void checkWordAchievements()
        {
            //get solved words counter
            int kCurrWordCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, 0);

            int notifyId = -1;
            //Check if we should notify user
            if (kCurrWordCount == 50 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT5))
            {
                notifyId = ralneNexConst.KACHEVEMENT5;
            }
            else if (kCurrWordCount == 100 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT6))
            {
                notifyId = ralneNexConst.KACHEVEMENT6;
            }
            else if (kCurrWordCount == 200 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT7))
            {
                notifyId = ralneNexConst.KACHEVEMENT7;
            }
            else if (kCurrWordCount == 1000 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT8))
            {
                notifyId = ralneNexConst.KACHEVEMENT8;
            }

            notifyAchievement(notifyId);
        }

        void checkSkippedWordAchievements()
        {
            int notifyId = -1;
            //get solved words without skip counter
            int kCurrWordCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSSKIP, 0);

            // The counter of solves without skipping awards at exactly 20 and 50.
            if (kCurrWordCount == 20 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT9))
            {
                notifyId = ralneNexConst.KACHEVEMENT9;
            }
            else if (kCurrWordCount == 50 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT10))
            {
                notifyId = ralneNexConst.KACHEVEMENT10;
            }


            notifyAchievement(notifyId);
        }

        void checkRankAchievements()
        {
            int notifyId = -1;

            // The rank is looked up by this device's unique identifier.
            int curRank = highScoreUtils.instance.getMyGlobalRank(SystemInfo.deviceUniqueIdentifier);

            // Ranks 101 to 1000 give the first rank achievement and 1 to 100 the second; for
            // example rank 150 gives KACHEVEMENT11, while a rank of 0 or less gives neither.
            if (curRank <= 1000 && curRank > 100 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT11))
            {
                notifyId = ralneNexConst.KACHEVEMENT11;
            }
            else if (curRank <= 100 && curRank > 0 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT12))
            {
                notifyId = ralneNexConst.KACHEVEMENT12;
            }

            notifyAchievement(notifyId);
        }

        void checkHintAchievements()
        {
            int kCurrWordCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSHINT, 0);

            int notifyId = -1;
            // The hint counter awards ids 14 and 15 at exactly 2 and 6.
            if (kCurrWordCount == 2 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT14))
            {
                notifyId = ralneNexConst.KACHEVEMENT14;
            }
            else if (kCurrWordCount == 6 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT15))
            {
                notifyId = ralneNexConst.KACHEVEMENT15;
            }

            notifyAchievement(notifyId);
        }

        void checkLetterCountAchievements(int aWordLength)
        {
            int notifyId = -1;

            // Word lengths 8 to 11 each map to their own achievement; other lengths award nothing.
            if (aWordLength == 8 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT16))
            {
                notifyId = ralneNexConst.KACHEVEMENT16;
            }
            else if (aWordLength == 9 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT17))
            {
                notifyId = ralneNexConst.KACHEVEMENT17;
            }
            else if (aWordLength == 10 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT18))
            {
                notifyId = ralneNexConst.KACHEVEMENT18;
            }
            else if (aWordLength == 11 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT19))
            {
                notifyId = ralneNexConst.KACHEVEMENT19;
            }

            notifyAchievement(notifyId);
        }

        void checkEnergyAchievements()
        {
            // Awarded once energy reaches 1000 or more, unlike the exact-match counters.
            if (energysystem.energy >= 1000)
            {
                if (!m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT20))
                    notifyAchievement(ralneNexConst.KACHEVEMENT20);
            }
        }

        void checkAdsAchievements()
        {
            int notifyId = -1;

            int kCurrVideoCount = PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSVIDEOCOUNT, 0);

            // Video counts award at exactly 1, 10 and 100.
            if (kCurrVideoCount == 1 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT21))
            {
                notifyId = ralneNexConst.KACHEVEMENT21;
            }
            else if (kCurrVideoCount == 10 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT22))
            {
                notifyId = ralneNexConst.KACHEVEMENT22;
            }
            else if (kCurrVideoCount == 100 && !m_StatusHolder.achievementCompleted(ralneNexConst.KACHEVEMENT23))
            {
                notifyId = ralneNexConst.KACHEVEMENT23;
            }

            notifyAchievement(notifyId);
        }

        int[] getLatestAchievements()
        {
            // Slots default to -1, meaning no achievement.
            int[] re = { -1, -1, -1 };
            string kRawData = PlayerPrefs.GetString(ralneNexConst.KLATESTACHIEVEMENTS, string.Empty);
            if (kRawData != string.Empty)
            {
                // Stored as ids joined by colons, newest first, as written by addToLatestList.
                string[] kSplitData = kRawData.Split(':');

                for (var i = 0; i < kSplitData.Length; i++)
                {
                    re[i] = int.Parse(kSplitData[i]);
                }

            }

            return re;
        }

        void addToLatestList(int aId)
        {
            // Shifts older ids down and drops the oldest; for example [5, 3, -1] with id 7 becomes
            // [7, 5, 3], saved as 7:5:3.
            m_latestAchievements[2] = m_latestAchievements[1];
            m_latestAchievements[1] = m_latestAchievements[0];
            m_latestAchievements[0] = aId;

            string kRawData = string.Empty;
            for (var j = 0; j < 3; j++)
            {
                kRawData += m_latestAchievements[j] + ":";
            }
            // Removes the trailing colon left by the loop.
            kRawData = kRawData.Remove(kRawData.Length - 1);

            PlayerPrefs.SetString(ralneNexConst.KLATESTACHIEVEMENTS, kRawData);
        }

        /// <summary>
        /// All checks run during StartCoroutine itself, before the single yield.
        /// </summary>
        IEnumerator doCheckAchievements(string aSolvedWord)
        {
            checkLevelAchievements();

            //get solved words counter
            checkWordAchievements();

            //get solve words WITHOUT SKIP counter
            checkSkippedWordAchievements();

            //get hint counter
            checkHintAchievements();

            //check word length
            checkLetterCountAchievements(aSolvedWord.Length);

            checkRankAchievements();

            checkForVideoAndEnergyAchievents();

            yield return null;
        }

        string getLocalizedStringForId(int aId)
        {
            // Uses the currently selected language; the handler falls back to English when that
            // language has no entries.
            return m_languageHandler.getStringForId(localizationManager.instance.getSelectedLanguage(), aId);
        }

        public void checkForAchievents(string aSolvedWord)
        {
            // Started by method name, so the word reaches the coroutine as its single argument.
            StartCoroutine("doCheckAchievements", aSolvedWord);
        }

        public void checkForVideoAndEnergyAchievents()
        {
            //Check for having >=1000 energy
            checkEnergyAchievements();

            //check amount of watched videos
            checkAdsAchievements();
        }

        public bool isAchievementReached(int aId)
        {
            return m_StatusHolder.achievementCompleted(aId);
        }

        public void getTextAndImageForId(int aId, out string aText, out Sprite aImage)
        {
            // An unknown id leaves empty text and a null image.
            ralneNexItem item = m_rawAchievements.Find(i => i.achievementID == aId);

            aText = string.Empty;
            aImage = null;

            if (item != null)
            {

                aText = getLocalizedStringForId(aId);

                if (item.achievementImageURL != string.Empty)
                    aImage = null; //for later use

                return;
            }

        }

        public int[] getLast3Achievements()
        {
            // Returns the live array, not a copy, so callers see later updates.
            return m_latestAchievements;
        }
    }
}
