/*
 * Holds the voice-line catalogues for the host and for the participants. Each script class pairs a
 * Line enum with a static LineCount table that gives how many numbered recordings exist for each
 * line. VoiceBox uses that count to choose a take and uses the enum name to build the audio path.
 * Set_Line records the name of the line most recently chosen.
 */
namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Base for both scripts; holds the enum name of the last line set through Set_Line, and is
    /// null until a line is set.
    /// </summary>
    public class CharacterScript
    {
        public string CurrentLine;
        
        public CharacterScript()
        {

        }
    }

    public class HostScript : CharacterScript
    {
        /// <summary>
        /// Must equal the number of Line members (26), because each member's integer value indexes
        /// LineCount.
        /// </summary>
        public static int TotalLines = 26;
        /// <summary>
        /// Shared by every HostScript. Each constructor call rewrites it with the same values, so
        /// the counts are in place once any HostScript exists.
        /// </summary>
        public static int[] LineCount = new int[TotalLines];

        /// <summary>
        /// Member names double as folder and file names for the recordings, so renaming a member
        /// changes which audio files are loaded.
        /// </summary>
        public enum Line
        {
            SplashGreeting,
            MainChitChat,
            IntroGreeting,
            IntroChitChat,
            BeforeWeStart,
            ContestantIntro,
            ContestantRemark,
            ConfirmRemark,
            OnToGame1,
            OnToGame2,
            EndOfRound,
            MakeMatch,
            DoMakeMatch,
            DontMakeMatch,
            StartOfRound,
            EndOfLastRound,
            LastRoundMatch,
            OutOfMatchPoints,
            MakeMatchBuildup,
            MatchResults,
            MatchPotResults,
            WinnerIs,
            Outro1,
            Outro2,
            Pause,
            ThePerfectMatch
        };

        public HostScript()
        {
            // The host starts with CurrentLine set to "MainChitChat"; the participant constructor
            // sets no line.
            Set_Line(Line.MainChitChat);

            LineCount[(int)Line.SplashGreeting] = 1;
            LineCount[(int)Line.MainChitChat] = 5;
            LineCount[(int)Line.IntroGreeting] = 3;
            LineCount[(int)Line.IntroChitChat] = 5;
            LineCount[(int)Line.BeforeWeStart] = 3;
            LineCount[(int)Line.ContestantIntro] = 3;
            LineCount[(int)Line.ContestantRemark] = 3;
            LineCount[(int)Line.ConfirmRemark] = 3;
            LineCount[(int)Line.OnToGame1] = 3;
            LineCount[(int)Line.OnToGame2] = 3;
            LineCount[(int)Line.EndOfRound] = 3;
            LineCount[(int)Line.MakeMatch] = 3;
            LineCount[(int)Line.DoMakeMatch] = 3;
            LineCount[(int)Line.DontMakeMatch] = 3;
            LineCount[(int)Line.StartOfRound] = 3;
            LineCount[(int)Line.EndOfLastRound] = 3;
            LineCount[(int)Line.LastRoundMatch] = 1;
            LineCount[(int)Line.OutOfMatchPoints] = 1;
            LineCount[(int)Line.MakeMatchBuildup] = 3;
            // MatchResults has ten takes, so MatchResults_1 through MatchResults_10 are the valid
            // numbers.
            LineCount[(int)Line.MatchResults] = 10;
            LineCount[(int)Line.MatchPotResults] = 2;
            LineCount[(int)Line.WinnerIs] = 1;
            LineCount[(int)Line.Outro1] = 4;
            LineCount[(int)Line.Outro2] = 3;
            LineCount[(int)Line.Pause] = 3;
            LineCount[(int)Line.ThePerfectMatch] = 1;
        }

        public void Set_Line(Line line)
        {
            CurrentLine = line.ToString();
        }
    }

    public class ParticipantScript : CharacterScript
    {
        /// <summary>
        /// Must match the six Line members below, since the enum values index LineCount.
        /// </summary>
        public static int TotalLines = 6;
        public static int[] LineCount = new int[TotalLines];
        

        public enum Line
        {
            Greeting,
            AnswerYes,
            AnswerNo,
            GoodMatch,
            BadMatch,
            PerfectMatch
        };

        public ParticipantScript()
        {
            LineCount[(int)Line.Greeting] = 3;
            LineCount[(int)Line.AnswerYes] = 3;
            LineCount[(int)Line.AnswerNo] = 3;
            LineCount[(int)Line.GoodMatch] = 3;
            LineCount[(int)Line.BadMatch] = 3;
            LineCount[(int)Line.PerfectMatch] = 1;
        }

        public void Set_Line(Line line)
        {
            CurrentLine = line.ToString();
        }
    }
}
