/*
 * Writes string dictionaries as comma-separated text through StreamWriter. WriteStore writes all
 * keys as a header row and all values as a second row, and WriteRow joins each row with commas.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVWriter : StreamWriter
{
    public CSVWriter(Stream stream) : base(stream)
    {

    }

    public CSVWriter(string filename) : base(filename)
    {

    }
    

    /// <summary>
    /// generalized writer function that writes both keys and values to a valid csv file
    /// </summary>
    /// <param name="store">dictionary, whereby, the key must be a string</param>
    public void WriteStore(Dictionary<string, string> store)
    {
        // A Dictionary's Keys and Values list entries in the same order, so each value lands under
        // its key.
        WriteRow(new List<string>(store.Keys));
        WriteRow(new List<string>(store.Values));
    }

    /// <summary>
    /// two seperate functions to write either the key or the value in the dictionary
    /// </summary>
    /// <param name="row"></param>
    public void WriteRow(List<string> row)
    {
        string r = string.Empty;

        bool isFirst = true;
        foreach (string item in row)
        {
            // A comma goes before every item except the first; an empty list writes an empty line.
            if (!isFirst) 
            {
                r += ",";
            }
            r += item;
            isFirst = false;
        }

        WriteLine(r);
        
    }

}
