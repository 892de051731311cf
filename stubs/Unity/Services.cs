// Unity engine stand-in: Debug, Time, Random, Application, PlayerPrefs (kept in a file) and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            get { return Engine.time; }
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

    }

    public static class Application
    {
        /// <summary>At the end of the frame the scene is cleared and built again by the host's hook.</summary>
        public static void LoadLevel(int index)
        {
            // The index is ignored here and the host's hook rebuilds the scene, whereas Unity's
            // LoadLevel loads the scene that has that build index.
            Engine.LoadLevel();
        }
    }

    /// <summary>Kept as key and value lines in the file PLAYERPREFS_FILE names, else PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>Forgets what was read, so the next call reads FilePath again.</summary>
        public static void Reload()
        {
            values = null;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or the application quits.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    /// <summary>
    /// A real HTTP GET. WWW_REDIRECT ("host=127.0.0.1:port,...") or Redirects sends the code's fixed hosts to this machine.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        public static readonly Dictionary<string, string> Redirects = ReadRedirects();
        private readonly Task<string> request;

        public WWW(string url)
        {
            request = client.GetStringAsync(Redirect(url));
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text
        {
            get { return request.Status == TaskStatus.RanToCompletion ? request.Result : string.Empty; }
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }

        private static string Redirect(string url)
        {
            Uri uri = new Uri(url);
            string target;
            if (!Redirects.TryGetValue(uri.Host, out target))
            {
                return url;
            }
            return uri.Scheme + "://" + target + uri.PathAndQuery;
        }

        private static Dictionary<string, string> ReadRedirects()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            string setting = Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? string.Empty;
            foreach (string entry in setting.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split('=');
                map[pair[0].Trim()] = pair[1].Trim();
            }
            return map;
        }
    }
}
