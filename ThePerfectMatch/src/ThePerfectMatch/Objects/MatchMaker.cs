/*
 * Holds one player's state for a round of matchmaking: the player, a display name, candidate
 * colours, points, winnings and flags for the current decision and turn. Apart from the
 * constructor, which sets the name, it is plain data that other code reads and writes.
 */
namespace ThePerfectMatch.Objects
{
    public class MatchMaker
    {
        public GameFrame.Player Player_Info;

        public string Name;

        /// <summary>
        /// Twenty entries, each starting as COLOR(1,1,1).
        /// </summary>
        public GameFrame.COLOR[] CandidateColors = 
        {
            new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1),
            new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1),
            new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1),
            new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1), new GameFrame.COLOR(1,1,1)
        };

        public int MatchPoints = 0;

        public int Winnings = 0;

        public float MatchResult = 0;

        public enum MakeMatchState
        {
            NotSure,
            Yes,
            No
        }

        /// <summary>
        /// Every round starts undecided.
        /// </summary>
        public MakeMatchState MakeMatch = MakeMatchState.NotSure;

        public bool MatchMade = false;

        public Participant ChosenMatch;

        public bool TakenTurn = false;

        // Constructor
        public MatchMaker(GameFrame.Player player)
        {
            Player_Info = player;

            // With a null player Name stays null; a player without a profile gets "NoProfile"
            // instead of a Gamertag.
            if (Player_Info != null)
            {
                if (Player_Info.Profile != null)
                {
                    Name = Player_Info.Profile.Gamertag;
                }

                else
                {
                    Name = "NoProfile";
                }
            }
        }
    }
}
