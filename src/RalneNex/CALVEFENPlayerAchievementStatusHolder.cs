/*
 * Holds player achievement statuses in memory and persists one of them through PlayerPrefs. The
 * constructor restores the stored status as the only list entry when the key holds a non-empty
 * string. Add replaces the entry whose playerUID matches by ordinal comparison, or appends a new
 * one. store writes back only the entry at index 0, so entries added after it stay in memory only.
 * achievementCompleted and completeAchievement also work only on index 0, and completeAchievement
 * first creates that entry for the device identifier when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RalneNex
{
    public class calvefenPlayerAchievementStatusHolder {
        private const string KPLAYERCOUNT = "afmashpc";
        private List<calvefenPlayerAchievementStatus> m_PlayerAchievements;
        private int m_playerCount;
        public calvefenPlayerAchievementStatusHolder(){
            if (m_PlayerAchievements == null){
                m_PlayerAchievements = new List<calvefenPlayerAchievementStatus>();
            }

            // GetString returns an empty string for a missing key, so the empty check is what
            // skips the restore on a first run.
            if(PlayerPrefs.GetString("afmplayer1achievementstatus") != null && PlayerPrefs.GetString("afmplayer1achievementstatus") != string.Empty){
                m_PlayerAchievements.Clear();
                m_PlayerAchievements.Add((calvefenPlayerAchievementStatus)RalneNexSerilization.Restore("afmplayer1achievementstatus"));
            }
        }

        public void store(){
            // With no entries nothing is written, and any value stored earlier stays in place.
            if(m_PlayerAchievements.Count() > 0){
            RalneNexSerilization.Store("afmplayer1achievementstatus",m_PlayerAchievements[0]);
            }
        }

        public void Add(calvefenPlayerAchievementStatus a) {
            int playerIndex = m_PlayerAchievements.FindIndex(
                delegate(calvefenPlayerAchievementStatus e) {
                    return e.playerUID.Equals(a.playerUID,System.StringComparison.Ordinal);
                });
            // FindIndex yields -1 when no playerUID matches, and only that case grows the list and
            // the counter.
            if(playerIndex != -1){
                m_PlayerAchievements[playerIndex] = a;
            } else {
                m_PlayerAchievements.Add(a);
                m_playerCount++;
            }
        }

        public int Count(){
            return m_PlayerAchievements.Count;
        }

        public calvefenPlayerAchievementStatus At(int aIndex){
            return m_PlayerAchievements[aIndex];
        }

        public void Clear(){
            // Deletes the persisted copy too, so a later constructor starts with an empty list.
            PlayerPrefs.DeleteKey("afmplayer1achievementstatus");
            m_PlayerAchievements.Clear();
        }

        public int getIndexForPlayerUID(string aPlayerUID){

            return m_PlayerAchievements.FindIndex(
                delegate(calvefenPlayerAchievementStatus e) {
                    return e.playerUID.Equals(aPlayerUID,System.StringComparison.Ordinal);
                }
            );


        }

        public bool achievementCompleted(int aId){
            bool retval = false;
            // With no status loaded or created, every id counts as not completed.
            if(m_PlayerAchievements.Count > 0){
                retval = achievementUtils.contains(m_PlayerAchievements[0].completedAchievements,aId);
            }
            return retval;
        }

        public void completeAchievement(int aId){
            if(m_PlayerAchievements.Count == 0){
                // The new status is keyed by the device's unique identifier and gets a 30-element
                // int array.
                m_PlayerAchievements.Add(new calvefenPlayerAchievementStatus(SystemInfo.deviceUniqueIdentifier,0,0,0,new int [30]));
            }
            achievementUtils.AddOrReplace(m_PlayerAchievements[0].completedAchievements,aId);
        }


    }
}
