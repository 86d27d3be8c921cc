/*
 * Loads caption JSON into a static table keyed by file name, then serves the captions of one file
 * by playback time. A loader must run before a provider first reads. On that first read, setup
 * takes the file's maps and marks itself done. If the table is still null at that point, setup
 * tries again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using SELRIREX.api;
using UnityEngine;

namespace Dorlara {
    public class CaptionsDataProvider : ICaptionsDataProvider {
        protected string _filename = string.Empty;
        protected int currentCaptionNumber = -1;
        protected IDictionary<float, int> startTimes = new Dictionary<float, int>();
        protected IDictionary<int, string> captionsData = new Dictionary<int, string>();
        protected bool debugMode = false;
        /// <summary>
        /// Both loaders set this: to the localization argument, or to the resource path when
        /// loading from Resources.
        /// </summary>
        public static string CurrentLocalization { get; set; }

        /// <summary>
        /// Shared by all providers and replaced whole on every load; providers that already ran
        /// setup keep the dictionaries they took from the previous table.
        /// </summary>
        public static IDictionary<string, ICaptionsDataFile> CaptionsData;

        public CaptionsDataProvider(string filename) {
            _filename = filename;
        }

        public IDictionary<float, int> StartTimes {
            get {
                return startTimes;
            }
        }
        protected bool _setup = false;

        /// <summary>
        /// Walks the sorted start times and keeps the index of the last one at or before t. Before
        /// the first start time, or with no data, it falls back to caption 1. For example, with
        /// times 0→1 and 5→2, t=3 gives caption 1 and t=7 gives caption 2. It returns an empty
        /// string when that index has no text.
        /// </summary>
        public string GetCaptionsForTime(float t) {
            setup();
            int captionNumber = 1;
            foreach (float startTime in orderedStartTimes) {
                if (startTime > t) {
                    break;
                }
                captionNumber = startTimes[startTime];
            }
            // Raises indexes below 1 that the data might map a time to.
            if (captionNumber < 1) {
                captionNumber = 1;
            }

            currentCaptionNumber = captionNumber;
            string returnData = string.Empty;
            if ((captionsData != null) && captionsData.ContainsKey(currentCaptionNumber)) {
                // Debug mode puts a dump of the file name, the time, every caption and every start
                // time before the caption text.
                if (debugMode) {
                    returnData = "filename: [" + _filename + " currenttime:[" + t + "]" + "\nCaption #" + currentCaptionNumber + " of " + startTimes.Count + "\n";
                    returnData += "file has " + captionsData.Count + " captions \n";
                    foreach (KeyValuePair<int, string> kvp in captionsData) {
                        returnData += kvp.Key + ": " + kvp.Value + "\n";
                    }
                    returnData += "\n";
                    returnData += "StartTimes:\n";
                    foreach (float time in orderedStartTimes) {
                        returnData += time + ": " + startTimes[time] + "\n";
                    }
                    returnData += "\n-------------------------------\n" + captionsData[currentCaptionNumber];
                } else {
                    returnData += captionsData[currentCaptionNumber];
                }
            }
            return returnData;
        }

        /// <summary>
        /// Copies the caption texts into a new Hashtable keyed by index, so changes to the result
        /// don't reach the provider.
        /// </summary>
        public Hashtable GetCaptionsData() {
            setup();
            Hashtable returnData = new Hashtable();
            foreach (KeyValuePair<int, string> kvp in captionsData) {
                returnData[kvp.Key] = kvp.Value;
            }
            return returnData;
        }

        private List<float> orderedStartTimes = new List<float>();
        /// <summary>
        /// If the table is null, this returns without setting the flag, so a later call can retry.
        /// If the table has no entry for this file, the flag is still set and the provider stays
        /// empty from then on. The file's dictionaries are shared rather than copied; only the
        /// sorted key list is a new copy.
        /// </summary>
        protected void setup() {
            if (_setup || CaptionsData == null) {
                return;
            }
            _setup = true;
            if (CaptionsData.ContainsKey(_filename)) {
                ICaptionsDataFile tempCaptions = CaptionsData[_filename];
                if (tempCaptions != null) {
                    startTimes = tempCaptions.starttimes;
                    captionsData = tempCaptions.textdata;

                    //ordering start times
                    orderedStartTimes = new List<float>(startTimes.Keys);
                    orderedStartTimes.Sort();
                }
            }
        }

        public override string ToString() {
            return "CaptionsDataProvider for " + _filename;
        }

        /// <summary>
        /// Merges the top-level objects of all JSON strings, where a later string's entry replaces
        /// an earlier one with the same file name, then builds one CaptionsDataFile per file. The
        /// static table is swapped in only at the end, so a parse failure leaves the previous table
        /// in place.
        /// </summary>
        public static void LoadCaptionsDataFromJson(string localization, params string[] jsonData) {
            CurrentLocalization = localization;
            IDictionary<string, ICaptionsDataFile> captionsDataFiles = new Dictionary<string, ICaptionsDataFile>();

            IDictionary data = new Hashtable();
            foreach (string singleFile in jsonData) {
                IDictionary toLoad = (MiniJSON.JsonDecode(singleFile) as IDictionary);
                foreach(DictionaryEntry de in toLoad) {
                    data[de.Key] = de.Value;
                }
            }

            foreach (DictionaryEntry de in data) {
                string filename = de.Key as string;
                IDictionary fileInfo = de.Value as IDictionary;
                ICaptionsDataFile currentCaptionsData = new CaptionsDataFile();
                // A data object maps time strings to text and gets its indexes numbered here.
                // Without it, separate starttimes and textdata objects are read, and their indexes
                // come from the JSON.
                if (fileInfo.Contains("data")) {
                    IDictionary dataInFile = fileInfo["data"] as IDictionary;
                    List<KeyValuePair<float, string>> dataList = new List<KeyValuePair<float, string>>();
                    foreach (DictionaryEntry captionData in dataInFile) {
                        // Time keys are read with a dot decimal separator, whatever the culture.
                        float time = float.Parse((string)captionData.Key, CultureInfo.InvariantCulture);
                        string text = (string)captionData.Value;
                        dataList.Add(new KeyValuePair<float, string>(time, text));
                    }
                    // Ascending by time, so the earliest entry gets index 1. For example, times
                    // {0,5} give 0 index 1 and 5 index 2.
                    dataList.Sort((a, b) => {
                        return a.Key.CompareTo(b.Key);
                    });
                    for (int i = 0; i < dataList.Count; ++i) {
                        int idx = i + 1;
                        currentCaptionsData.AddStartTime(dataList[i].Key, idx);
                        currentCaptionsData.AddTextData(idx, dataList[i].Value);
                    }
                } else {
                    IDictionary starttimesdata = fileInfo["starttimes"] as IDictionary;
                    IDictionary textData = fileInfo["textdata"] as IDictionary;
                    foreach (DictionaryEntry captionData in starttimesdata) {
                        float starttime = float.Parse((string)captionData.Key, CultureInfo.InvariantCulture);
                        int dataIndex = int.Parse((string)captionData.Value);
                        currentCaptionsData.AddStartTime(starttime, dataIndex);
                    }
                    foreach (DictionaryEntry stringData in textData) {
                        int dataIndex = int.Parse((string)stringData.Key);
                        currentCaptionsData.AddTextData(dataIndex, (string)stringData.Value);
                    }
                }
                currentCaptionsData.filename = filename;
                captionsDataFiles[filename] = currentCaptionsData;
            }
            CaptionsData = captionsDataFiles;
        }

        /// <summary>
        /// Reads a TextAsset at the path under Resources. If none loads, the table stays as it was,
        /// though CurrentLocalization has already been set to the path.
        /// </summary>
        public static void LoadCaptionsData(string filepath) {
            CurrentLocalization = filepath;
            TextAsset textAsset = Resources.Load(filepath) as TextAsset;
            if (textAsset != null) {
                LoadCaptionsDataFromJson(filepath, textAsset.text);
            }
        }

        /// <summary>
        /// Returns a fresh provider on each call, so each one has its own setup state and current
        /// caption.
        /// </summary>
        public static CaptionsDataProvider getDataProvider(string filename) {
            return new CaptionsDataProvider(filename);
        }
    }
}
