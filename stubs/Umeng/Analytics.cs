// Stand-in for the Umeng analytics SDK: no network; each report is written as one line to standard
// output and kept in Analytics.Reports for a reader such as a test.
using System;
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> Reports = new List<string>();

        protected static void Report(string line)
        {
            Reports.Add(line);
            Console.WriteLine("[analytics] " + line);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Report("start " + appKey + " " + channelId);
        }

        public static void PageBegin(string pageName)
        {
            Report("page begin " + pageName);
        }

        public static void PageEnd(string pageName)
        {
            Report("page end " + pageName);
        }

        public static void Event(string eventId)
        {
            Report("event " + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Report("event " + eventId + " " + label);
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore
        }

        public enum BonusSource
        {
            Game
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Report($"pay {cash} {source} {coin}");
        }

        public static void Buy(string item, int amount, double price)
        {
            Report($"buy {item} {amount} {price}");
        }

        public static void Use(string item, int amount, double price)
        {
            Report($"use {item} {amount} {price}");
        }

        public static void SetUserLevel(int level)
        {
            Report("level " + level);
        }

        public static void StartLevel(string level)
        {
            Report("start level " + level);
        }

        public static void FinishLevel(string level)
        {
            Report("finish level " + level);
        }

        public static void FailLevel(string level)
        {
            Report("fail level " + level);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Report($"bonus {coin} {source}");
        }
    }
}
