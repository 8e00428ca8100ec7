/*
 * Loads every question row for the current language from a local SQLite database. The constructor
 * builds a query over a table named after the language. populateQuestions runs that query and maps
 * each row's columns into a question, upper-casing the answer.
 */
using UnityEngine;
using System.Collections.Generic;
using AliasForMobileDb;


public class dbhandler {

    private static string m_currentDbTableLang;

    private string m_query;


    private SqliteDatabase m_sqlDB;

    public dbhandler() {
        m_currentDbTableLang = localizationManager.getCurrentLanguage();
        // Doubling each double quote keeps a language name inside the quoted table identifier, and
        // a null language gives an empty table name.
        m_query = "SELECT * FROM \"" + (m_currentDbTableLang ?? string.Empty).Replace("\"", "\"\"") + "\"";
        m_sqlDB = new SqliteDatabase("aliasquestions.db");
        Debug.Log(m_query);
    }

    public List<question> populateQuestions() {

        List<question> tempDbList = new List<question>();

        DataTable table = m_sqlDB.ExecuteQuery(m_query);
        
        Debug.Log("Fetchin "+table.Rows.Count.ToString()+" items for database");
        for(int i=0; i < table.Rows.Count; i++) {
            question tempAli = new question();
            DataRow dbrow = table.Rows[i];
            // A non-numeric ID makes Int32.Parse throw, and that ends the whole load.
            tempAli.id = System.Int32.Parse(dbrow["ID"].ToString());
            tempAli.answer = dbrow["W"].ToString().ToUpper();
            tempAli.hint_1 = dbrow["H1"].ToString();
            tempAli.hint_2 = dbrow["H2"].ToString();
            tempAli.hint_3 = dbrow["H3"].ToString();
            tempAli.hint_4 = dbrow["H4"].ToString();
            tempAli.wordclass = dbrow["T"].ToString();
            tempDbList.Add(tempAli);

        }

        return tempDbList;
    }
}
