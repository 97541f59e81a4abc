/*
 * Loads three word lists from Resources text assets, one word per line, and publishes them through
 * static lists: easy, medium and hard tiers, their concatenation in that order, its count, and a
 * copy of the easy tier handed to GamePlay.first5List. All loading happens in Start, so other
 * scripts see empty lists until it has run. Each file goes from TextAsset text to records split on
 * a delimiter, with comment lines dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class Read : MonoBehaviour
{
    string ReadFromFile;
    
    public static List<string> WordsList = new List<string>(); 
    public static List<string> EasyWordList = new List<string>(); 
    public static List<string> MediumWordList = new List<string>();
    public static List<string> HardWordList = new List<string>();


    public static int noOfWords = 0;
    
    void Start()
    {
        WordsList.Clear();
        EasyWordList.Clear();
        MediumWordList.Clear();
        HardWordList.Clear();
         
        // Each assignment replaces the list object with a new one from ReadRecordsText, so a
        // reference taken before Start still points at the old, cleared list.
        EasyWordList = ReadRecordsFromResources("WordsList/EasyList");
        MediumWordList = ReadRecordsFromResources("WordsList/MediumList");
        HardWordList = ReadRecordsFromResources("WordsList/HardList");


        WordsList.AddRange(EasyWordList);
        WordsList.AddRange(MediumWordList);
        WordsList.AddRange(HardWordList);

        noOfWords = WordsList.Count; 


        GamePlay.first5List = new List<string>();
        GamePlay.first5List.Clear();
        GamePlay.first5List.AddRange(EasyWordList);

    }


    public string ReadResourceFile(string fileName)
    {
        TextAsset resourceText = (TextAsset)Resources.Load(fileName, typeof(TextAsset));

        return resourceText.text;
    }
 
    public List<string> ReadRecordsFromResources(string fileName)
    {
        return ReadRecordsFromResources(fileName, '\n');
    }


    public List<string> ReadRecordsFromResources(string fileName, char recordDilimator)
    {
        string rawImportedText = ReadResourceFile(fileName);
        return ReadRecordsText(rawImportedText, recordDilimator);
    }

    public static List<string> ReadRecordsText(string dataText, char recordDilimator)
    {

        string[] records = new string[0];
        List<string> dataList = new List<string>();
        // Trailing delimiters are stripped first so a final newline adds no empty record. Blank
        // lines in the middle stay as empty strings, and records are not trimmed, so a carriage
        // return before each newline stays in the word. Example: "cat\n#note\n\ndog\n\n" gives
        // cat, an empty string, dog.
        dataText = dataText.TrimEnd(recordDilimator);
        records = dataText.Split(recordDilimator);

        foreach (string s in records)
        {
            if (s.Trim().StartsWith("#"))
            {
                continue;
            }

            dataList.Add(s);
        }
        return dataList;
    }

    public static void GetGameObjectList()
    {
    }

}
