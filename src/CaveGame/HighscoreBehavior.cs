/*
 * Shows the top scores for the game's version. The scores are fetched on a background thread and
 * written into ten rows on the main thread. The `scores` field is the handoff between the two
 * threads. The thread fills it and waits, and Update copies it into the rows and sets it back to
 * null, which asks the thread for another fetch. OnDisable clears the running flag, and the thread
 * checks that flag under the lock and ends itself.
 */
using CaldeLia.ShiftAltG.Data;
using CaldeLia.ShiftAltG.Data.Service;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CaldeLia.Core.Logs;
using System.Threading;

public class HighscoreBehavior : MonoBehaviour {
    readonly List<HighscoreEntry> entries = new List<HighscoreEntry>();
    Score[] scores;
    Thread getscorethread;
    readonly object getscorelock = new object();
    bool getscoresrunning;
    ShiftAltGServiceClient serviceclient;
    int version;

    public void OnEnable()
    {
        for (int i = 0; i < 10; i++)
            entries.Add(transform.Find("Entry" + i).GetComponent<HighscoreEntry>());

        GameLogic game = GameObject.Find("/game").GetComponent<GameLogic>();
        version = game.Version;
        serviceclient = game.ServiceClient;

        lock(getscorelock)
        {
            // The lock keeps a second fetch thread from starting while one is still alive; a
            // thread still alive keeps running.
            getscoresrunning = true;
            if (getscorethread == null)
            {
                getscorethread = new Thread(GetHighScores) { IsBackground = true };
                getscorethread.Start();
            }
        }
    }

    public void OnDisable()
    {
        lock (getscorelock)
            getscoresrunning = false;
    }

    public void Update()
    {
        if (scores != null)
        {
            int c = 0;
            // Take(10) caps the copy at the ten rows; with fewer scores the remaining rows keep
            // their old text.
            foreach (Score score in scores.Take(10))
                entries[c++].SetScore(score);
            scores = null;
        }
    }

    void GetHighScores()
    {
        while(true)
        {
            if (scores == null)
            {
                HighscoresResponse response = serviceclient.GetHighscores(version);
                // Any code but Success retries at once, with no pause.
                if (response.Code != ResponseCode.Success) continue;
                scores = response.Scores;
                // Five seconds pass before the next check, so a refetch happens at most about
                // every 5 seconds, once Update has consumed the scores.
                Thread.Sleep(5000);
            }
            else Thread.Sleep(500);

            lock(getscorelock)
            {
                // Checked after each pass, so a disable is noticed within about 5.5 seconds;
                // clearing the thread field under the lock lets the next OnEnable start a fresh
                // thread.
                if (getscoresrunning) continue;
                getscorethread = null;
                break;
            }
        }
    }
}
