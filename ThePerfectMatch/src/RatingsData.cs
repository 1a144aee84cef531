/*
 * Serializable saved record of a gamer tag, rank, winnings, match success, perfect matches and
 * matches made.
 */
using System;
using GameFrame;

[Serializable]
public class RatingsData : SavedData
{
    public string GamerTag = "";
    public int Rank;
    public int Winnings;
    public float MatchSuccess;
    public int PerfectMatches;
    public int MatchesMade = 0;
}
