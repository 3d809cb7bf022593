// Stands in for the leaderboard server client (Multiplayer.Users): made-up tops of 100 players per period.
using System.Collections.Generic;
using UnityEngine;

namespace Multiplayer
{
    public class User
    {
        public string name;
        public int level;
        public int score;
    }

    public class Users
    {
        public enum Period { DAY }

        static readonly string[] syllables = { "ka", "ro", "mi", "tan", "vel", "zo", "dra", "ni", "gor", "lex" };
        static Users instance;
        User realUser;

        public static Users Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Users();
                    instance.ChangeTop(Period.DAY);
                }
                return instance;
            }
        }

        public static string NickNameRealUser { get { return PlayerPrefs.GetString("PlayerNickName", "Player"); } }
        public static int ScoreRealUser { get { return PlayerPrefs.GetInt("PlayerXP", 0); } }
        // Stored 0-based, shown 1-based as the profile shows it.
        public static int LevelRealUser { get { return PlayerPrefs.GetInt("PlayerLevel", 0) + 1; } }

        // Ordered worst first: currentUsers[99] is rank 1.
        public List<User> currentUsers = new List<User>();

        // 100 made-up players; the worst gives way to the player, who stands at the place of its
        // score.
        public void ChangeTop(Period period)
        {
            const int step = 20;
            uint seed = 12345u;
            currentUsers = new List<User>();
            for (int i = 0; i < 100; i++)
            {
                seed = seed * 1103515245u + 12345u;
                int score = (i + 1) * step + (int)(seed >> 16) % step;
                string name = syllables[(seed >> 8) % syllables.Length] + syllables[(seed >> 12) % syllables.Length] + (seed >> 20) % 100;
                currentUsers.Add(new User { name = char.ToUpper(name[0]) + name.Substring(1), score = score, level = 1 + score / (5 * step) });
            }
            int index = 0;
            while (index < currentUsers.Count && currentUsers[index].score < ScoreRealUser) index++;
            currentUsers.RemoveAt(0);
            realUser = new User { name = NickNameRealUser, score = ScoreRealUser, level = LevelRealUser };
            currentUsers.Insert(Mathf.Max(index - 1, 0), realUser);
        }

        // The player's index in currentUsers.
        public int GetCurrentPositionRealPlayer()
        {
            return currentUsers.IndexOf(realUser);
        }
    }
}
