/*
 * Loads every text asset under Resources/Data and turns each into lookup tables. Four fixed asset
 * names become string-to-string maps, and any other name is taken as a class name whose rows
 * become BaseData objects keyed by getId. ReadRows turns each file into header-keyed rows for both
 * paths. Until Load runs, the getters find empty tables and fall back to their defaults; Load
 * calls Destroy first, so a reload replaces the data rather than merging into it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the tab-separated tables of Resources/Data: one file per data class (a header row of field
/// names, then one row per entry), and the language, variable, error-code and fight-log tables.
/// </summary>
public class DataManager
{
    private static DataManager instance;

    /// <summary>
    /// One table per data class, each mapping getId to its row object.
    /// </summary>
    private Dictionary<Type, Dictionary<int, BaseData>> tables = new Dictionary<Type, Dictionary<int, BaseData>>();
    private Dictionary<string, string> language = new Dictionary<string, string>();
    private Dictionary<string, string> variables = new Dictionary<string, string>();
    private Dictionary<string, string> errorCodes = new Dictionary<string, string>();
    private Dictionary<string, string> fightLogs = new Dictionary<string, string>();

    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }

    public void Load()
    {
        Destroy();
        foreach (TextAsset asset in Resources.LoadAll<TextAsset>("Data"))
        {
            List<Dictionary<string, string>> rows = ReadRows(asset.text);
            switch (asset.name)
            {
                case "language":
                    Fill(language, rows);
                    break;
                case "variable":
                    Fill(variables, rows);
                    break;
                case "errorCode":
                    Fill(errorCodes, rows);
                    break;
                case "fightLog":
                    Fill(fightLogs, rows);
                    break;
                default:
                    // The asset name must be the data class's exact name, as "equipData". A name
                    // that matches no type gives null and the load throws, as does a type that is
                    // not a BaseData.
                    Type type = Type.GetType(asset.name);
                    Dictionary<int, BaseData> table = new Dictionary<int, BaseData>();
                    foreach (Dictionary<string, string> row in rows)
                    {
                        BaseData data = (BaseData)Activator.CreateInstance(type);
                        data.initData(row);
                        // Keyed by getId, so a repeated id keeps the later row.
                        table[data.getId()] = data;
                    }
                    tables[type] = table;
                    break;
            }
        }
    }

    public void Destroy()
    {
        tables.Clear();
        language.Clear();
        variables.Clear();
        errorCodes.Clear();
        fightLogs.Clear();
    }

    private static List<Dictionary<string, string>> ReadRows(string text)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        // Removing carriage returns lets files with Windows line endings split cleanly; the first
        // line is the header.
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        string[] header = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            // Empty lines, such as the one after a trailing newline, yield no row.
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; j < header.Length; j++)
            {
                // Short rows get empty strings for missing columns, extra cells are dropped, and a
                // literal backslash-n becomes a newline: with header columns id and name, the
                // cells "5" and "A\nB" give id "5" and name "A", newline, "B".
                row[header[j]] = j < cells.Length ? cells[j].Replace("\\n", "\n") : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// A key and value table: its first column is the key, its second the text.
    /// </summary>
    private static void Fill(Dictionary<string, string> map, List<Dictionary<string, string>> rows)
    {
        foreach (Dictionary<string, string> row in rows)
        {
            List<string> cells = new List<string>(row.Values);
            // Key and text are the first two values as row.Values enumerates them; a repeated key
            // keeps the later row.
            map[cells[0]] = cells.Count > 1 ? cells[1] : string.Empty;
        }
    }

    /// <summary>
    /// Null when the table has no such row.
    /// </summary>
    public T GetData<T>(int id) where T : BaseData
    {
        BaseData data;
        return GetAllData<T>().TryGetValue(id, out data) ? data as T : null;
    }

    /// <summary>
    /// The rows in file order, by id.
    /// </summary>
    public Dictionary<int, BaseData> GetAllData<T>() where T : BaseData
    {
        Dictionary<int, BaseData> table;
        // Returns the stored dictionary itself, so a caller's changes reach every later lookup; an
        // unloaded type gets a fresh empty one on each call.
        return tables.TryGetValue(typeof(T), out table) ? table : new Dictionary<int, BaseData>();
    }

    /// <summary>
    /// The text of a language key written "@Key"; other text, and an unknown key, come back as they are.
    /// </summary>
    public string parseLanSymbol(string symbol)
    {
        string text;
        // The "@" is cut off before the lookup, so "@Title" looks up Title; a null symbol skips
        // the lookup and returns null.
        if (symbol != null && symbol.StartsWith("@") && language.TryGetValue(symbol.Substring(1), out text))
        {
            return text;
        }
        return symbol;
    }

    public string getVar(string key)
    {
        string text;
        // An unknown key returns the key itself.
        return variables.TryGetValue(key, out text) ? text : key;
    }

    public string getErrorCode(int code)
    {
        string text;
        // Keys are the code as decimal text; an unknown code 404 returns "404".
        return errorCodes.TryGetValue(code.ToString(), out text) ? text : code.ToString();
    }

    public string getFightLog(int id)
    {
        string text;
        // An unknown id gives an empty string, unlike the other lookups, which echo their input.
        return fightLogs.TryGetValue(id.ToString(), out text) ? text : string.Empty;
    }
}
