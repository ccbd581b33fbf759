// Stand-in for the Tianti analytics and online-config SDK (Tianti.AppLogger).
// Calls are recorded in Events and logged; online config answers from the OnlineConfig table, else the caller's
// default. The table is the service's data, onlineconfig.json beside this file (copied to the output), read when
// the table is first used; tests may set it, and Clear() reads it again. A world reset empties Events (not OnlineConfig).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Tianti
{
    public static class AppLogger
    {
        /// <summary>The online-config table (key, value) that getOnlineConfig answers from.</summary>
        public static Dictionary<string, string> OnlineConfig = ReadOnlineConfig();

        /// <summary>The calls made so far, one line each, e.g. "onBuy itemID=... itemType=removeads ...".</summary>
        public static List<string> Events = new List<string>();

        public static string AppKey;
        public static string Channel;
        public static bool CrashReportEnabled;

        static AppLogger()
        {
            Driver.WorldReset += () =>
            {
                Events.Clear();
                AppKey = null;
                Channel = null;
                CrashReportEnabled = false;
            };
        }

        public static void init(string appKey, string channel)
        {
            AppKey = appKey;
            Channel = channel;
            Record("init appKey=" + appKey + " channel=" + channel);
        }

        public static void enableCrashReport()
        {
            CrashReportEnabled = true;
            Record("enableCrashReport");
        }

        public static void onBuy(string itemID, string itemType, int itemNumber, float priceRMB, string currency)
        {
            Record("onBuy itemID=" + itemID + " itemType=" + itemType + " itemNumber=" + itemNumber
                + " priceRMB=" + priceRMB.ToString(System.Globalization.CultureInfo.InvariantCulture) + " currency=" + currency);
        }

        public static string getOnlineConfig(string key, string defaultValue)
        {
            string value;
            if (key != null && OnlineConfig.TryGetValue(key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>The service's table again and no records (for tests that set the table).</summary>
        public static void Clear()
        {
            OnlineConfig = ReadOnlineConfig();
            Events.Clear();
            AppKey = null;
            Channel = null;
            CrashReportEnabled = false;
        }

        private static Dictionary<string, string> ReadOnlineConfig()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Tianti", "onlineconfig.json");
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file));
        }

        private static void Record(string line)
        {
            Events.Add(line);
            Debug.Log("[Tianti] " + line);
        }
    }
}
