/*
 * Maps language names to their achievement items so text can be fetched by language and id.
 */
using UnityEngine;
using System.Collections.Generic;


namespace RalneNex
{
    public class ralneNexLanguageHandler
    {

        Dictionary<string, List<ralneNexItem>> m_languageMap;

        public ralneNexLanguageHandler()
        {
            m_languageMap = new Dictionary<string, List<ralneNexItem>>();
        }

        public void addLanguage(string aLanguage, List<ralneNexItem> aItems)
        {
            // A language added twice keeps only the last list.
            m_languageMap[aLanguage] = aItems;
        }

        public string getStringForId(string aLang, int aId)
        {

            ralneNexItem item = null;

            // The fallback key is the enum name English, so the data must provide an English list.
            if (m_languageMap.ContainsKey(aLang))
            {
                //system language available in json
                item = m_languageMap[aLang].Find(i => i.achievementID == aId);
            }
            else
            {
                //system lanuage is NOT available in json, use default language (English)
                item = m_languageMap[SystemLanguage.English.ToString()].Find(i => i.achievementID == aId);
            }

            return item.achievementText;
        }
    }
}
