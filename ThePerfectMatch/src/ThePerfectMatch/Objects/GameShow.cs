/*
 * Runs the data side of one match-making show: it resets to defaults, sizes the show from air time
 * and match level, and builds a random contestant plus twenty opposite-gender candidates. Each
 * candidate carries a similarity score against the contestant. It also tracks the registered match
 * makers, the round counter, the match pot and each match maker's points, then settles winnings
 * and winners and stores per-name ratings. The constructor calls Init_GameShow, the caller sets
 * Air_Time, Contestant_Gender and Match_Level, and then Set_GameShow builds everything. Only after
 * Set_GameShow have Game_Scene, the pot size and the candidates been set for the later round, pot
 * and saving calls. Rounds, pot and points change only when the caller invokes the matching
 * methods; nothing here advances them on its own.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using GameFrame.Renderers;
using GameFrame;
using ThePerfectMatch;
using ThePerfectMatch.Scenes;
using ThePerfectMatch.CharacterParts;

namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Holds one show's settings, its contestant and twenty candidates, the match makers, rounds,
    /// the match pot and the winners.
    /// </summary>
    public class GameShow
    {
        /// <summary>
        /// Stage marker kept in GameShow_State. Init_GameShow does not reset it, so it carries over
        /// between shows unless other code sets it.
        /// </summary>
        public enum GameShowState
        {
            NotSpecified,
            Contestant,
            CandidateSelect,
            Candidate
        };

        /// <summary>
        /// Picks the starting pot in Set_GameShow: 600, 1200 or 1800.
        /// </summary>
        public enum AirTime
        {
            Morning,
            Afternoon,
            Evening
        };

        /// <summary>
        /// Gender of the contestant. Create_Candidates always builds candidates of the other
        /// gender.
        /// </summary>
        public enum ContestantGender
        {
            Male,
            Female
        };

        /// <summary>
        /// Drives the starting points, the round count, the cost of each difference and which trait
        /// categories candidates may differ in.
        /// </summary>
        public enum MatchLevel
        {
            Shallow,
            Intermediate,
            Deep
        };

        /// <summary>
        /// Only Yes makes Save_Match_Data write anything.
        /// </summary>
        public enum RatedState
        {
            No,
            Yes
        };

        /// <summary>
        /// Set only by Set_GameShow. Save_Match_Data reads its Storage_Manager, so ratings can only
        /// be saved after Set_GameShow has run.
        /// </summary>
        private GameScene Game_Scene;
        //----------------------------------------------------------------
        private int CurrentRound;
        /// <summary>
        /// 2, 4 or 8 by match level. Increment_Round never compares against it, so callers must
        /// check Get_CurrentRound against Get_TotalRounds themselves.
        /// </summary>
        private int TotalRounds;
        //----------------------------------------------------------------
        public RatedState Rated;
        public AirTime Air_Time;
        public ContestantGender Contestant_Gender;
        public MatchLevel Match_Level;
        /// <summary>
        /// Only cleared here. Other code chooses whose turn it is.
        /// </summary>
        public MatchMaker Current_MatchMaker;
        /// <summary>
        /// Every registered match maker. Determine_Winners scans this list, not Active_MatchMakers.
        /// </summary>
        public List<MatchMaker> Total_MatchMakers = new List<MatchMaker>();
        /// <summary>
        /// The list that points, turn checks and the premature end act on.
        /// </summary>
        public List<MatchMaker> Active_MatchMakers = new List<MatchMaker>();
        /// <summary>
        /// Only cleared in this class.
        /// </summary>
        public List<MatchMaker> UnDecided_MatchMakers = new List<MatchMaker>();
        /// <summary>
        /// Filled by Invoke_Premature_End, which does not remove the same entries from
        /// Active_MatchMakers or UnDecided_MatchMakers.
        /// </summary>
        public List<MatchMaker> Decided_MatchMakers = new List<MatchMaker>();
        public List<Participant> Chosen_Candidates = new List<Participant>();
        public Participant Contestant;
        /// <summary>
        /// Twenty fixed slots. Create_Candidates fills them in a random order, so a slot index says
        /// nothing about how close a candidate is.
        /// </summary>
        public Participant[] Candidates = new Participant[20];
        /// <summary>
        /// Create_Candidates points it at slot 0 as a starting choice.
        /// </summary>
        public Participant Selected_Candidate;
        //----------------------------------------------------------------
        private int StartingMatchPot;
        /// <summary>
        /// Stays 0 after Set_GameShow until Fill_MatchPot copies StartingMatchPot into it.
        /// </summary>
        private int CurrentMatchPot;
        /// <summary>
        /// The same fixed amount is taken by every Deduct_MatchPot call.
        /// </summary>
        private int MatchPot_Deduction;
        /// <summary>
        /// 24, 18 or 12 by match level, used both to set and to top up points.
        /// </summary>
        private int StartingMatchPoints;
        //----------------------------------------------------------------
        public bool PerfectMatchFound;
        /// <summary>
        /// Set only by Invoke_Premature_End and cleared by Init_GameShow.
        /// </summary>
        public bool PrematureEnd;
        /// <summary>
        /// Determine_Winners replaces this list with a new one instead of filling it.
        /// </summary>
        public List<string> Winners = new List<string>();
        //----------------------------------------------------------------
        public GameShowState GameShow_State;
        /// <summary>
        /// Passed unchanged to every Participant this class creates.
        /// </summary>
        private OptionsData Settings;

        public GameShow(OptionsData settings)
        {
            Settings = settings;
            // Running the reset here means the lists start empty and the defaults are in place
            // before the caller sets anything.
            Init_GameShow();
        }

        /// <summary>
        /// Resets to the defaults, so Air_Time, Contestant_Gender and Match_Level must be set after
        /// this and before Set_GameShow.
        /// </summary>
        public void Init_GameShow()
        {
            // The lists are cleared rather than replaced, so other code holding these list objects
            // sees them emptied too.
            Total_MatchMakers.Clear();
            Active_MatchMakers.Clear();
            UnDecided_MatchMakers.Clear();
            Decided_MatchMakers.Clear();
            Current_MatchMaker = null;
            Chosen_Candidates.Clear();
            Air_Time = AirTime.Morning;
            Contestant_Gender = ContestantGender.Male;
            Match_Level = MatchLevel.Shallow;
            Rated = RatedState.No;
            CurrentRound = 0;
            TotalRounds = 0;
            Contestant = null;
            Candidates = null;
            // A new twenty-slot array replaces the old one, so an array reference taken before the
            // reset still holds the previous candidates.
            Candidates = new Participant[20];
            Selected_Candidate = null;
            StartingMatchPot = 0;
            CurrentMatchPot = 0;
            MatchPot_Deduction = 0;
            StartingMatchPoints = 0;
            PerfectMatchFound = false;
            PrematureEnd = false;
            // Cleared in place, but Determine_Winners swaps in a new list, so this only empties
            // whichever list is current.
            Winners.Clear();
        }

        /// <summary>
        /// Derives pot and points from Air_Time and Match_Level, then builds the contestant before
        /// the candidates, which are copied from the contestant.
        /// </summary>
        public void Set_GameShow(GameScene scene, MatchMaker[] match_makers)
        {
            // Kept so Save_Match_Data can reach the storage manager later.
            Game_Scene = scene;
            // Rounds count from 1 once a show is set. Init_GameShow leaves 0, which marks no show
            // as set.
            CurrentRound = 1;

            // All three AirTime values have a case, so StartingMatchPot is always set here.
            switch(Air_Time)
            {
                case AirTime.Morning:
                    StartingMatchPot = 600;
                    break;
                case AirTime.Afternoon:
                    StartingMatchPot = 1200;
                    break;
                case AirTime.Evening:
                    StartingMatchPot = 1800;
                    break;
            }

            // Deeper levels give fewer starting points but more rounds. Every level also yields a
            // whole pot deduction: 600/2, 1200/4 and 1800/8 all divide exactly.
            switch(Match_Level)
            {
                case MatchLevel.Deep:
                    StartingMatchPoints = 12;
                    TotalRounds = 8;
                    break;
                case MatchLevel.Intermediate:
                    StartingMatchPoints = 18;
                    TotalRounds = 4;
                    break;
                case MatchLevel.Shallow:
                    StartingMatchPoints = 24;
                    TotalRounds = 2;
                    break;
            }

            // The pot loses an equal share each round. Evening with Deep gives 1800 / 8 = 225 per
            // deduction.
            MatchPot_Deduction = StartingMatchPot / TotalRounds;

            // The contestant must exist first, because Create_Candidates reads
            // Contestant.Personal_Info on every field it copies.
            Create_Contestant(Game_Scene);
            Create_Candidates(Game_Scene);

            // Match makers with no name are empty seats and are left out of both lists.
            foreach (MatchMaker match_maker in match_makers)
            {
                // Only entries with a Name go into Total_MatchMakers and Active_MatchMakers.
                if (match_maker.Name != null)
                {
                    Total_MatchMakers.Add(match_maker);
                    Active_MatchMakers.Add(match_maker);
                }
            }
        }

        /// <summary>
        /// Unlike Set_GameShow, this adds every entry, including ones with a null Name.
        /// </summary>
        public void Add_MatchMakers(MatchMaker[] match_makers)
        {
            // Nothing is cleared or checked first, so an entry already present is added a second
            // time.
            foreach(MatchMaker match_maker in match_makers)
            {
                Total_MatchMakers.Add(match_maker);
                Active_MatchMakers.Add(match_maker);
            }
        }

        /// <summary>
        /// Builds the contestant with a random name, number and voice pitch for the chosen gender,
        /// and a random personal profile.
        /// </summary>
        public void Create_Contestant(Scene scene)
        {
            // These placeholders are always overwritten by one of the two branches below.
            string name = " ";
            string gender = " ";
            int number = 0;
            float pitch = 0;

            // The contestant gets 1 in the slot where candidates get their similarity fraction.
            float compatibility = 1;

            if (Contestant_Gender == ContestantGender.Male)
            {
                gender = "Male";
                // The random index is cast straight to the name enum, and its text becomes the
                // participant's name.
                name = ((NameList.Male)(Tool.Get_RandomNum(0, 180))).ToString();
                // The contestant's number is drawn with no exclusions, so it may equal a
                // candidate's number.
                number = Tool.Get_RandomNum(1, 26);
                // Male voices are tweened across -0.25 to 0.1 and female voices across -0.1 to
                // 0.25.
                pitch = Tool.TweenValues(-0.25f, 0.1f, Tool.Get_RandomNum(0, 100), 100);
            }
            else
            {
                gender = "Female";
                name = ((NameList.Female)(Tool.Get_RandomNum(0, 160))).ToString();
                number = Tool.Get_RandomNum(1, 26);
                pitch = Tool.TweenValues(-0.1f, 0.25f, Tool.Get_RandomNum(0, 100), 100);
            }

            // Settings and the scene go to the Participant together with the derived name, gender,
            // number and pitch.
            Contestant = new Participant(Settings, scene, name, gender, number, pitch, Create_Random_Personal_Info(), compatibility);

            // This replaces the info passed to the constructor, and candidates are derived from
            // the value set here.
            Contestant.Personal_Info = Create_Random_Personal_Info();
        }

        /// <summary>
        /// Builds a random personality, looks and four distinct interests.
        /// </summary>
        public PersonalInfo Create_Random_Personal_Info()
        {
            // Each personality trait is drawn from 0 to 1 and each appearance trait from its own
            // range: hair colour from 0 to 3, the others from 0 to 2. Create_Candidates uses the
            // same ranges when it varies these traits.
            PersonalInfo personal_info = new PersonalInfo(
                new PersonalityTraits((PersonalityTraits.HasTrait)Tool.Get_RandomNum(0, 1),
                                      (PersonalityTraits.HasTrait)Tool.Get_RandomNum(0, 1),
                                      (PersonalityTraits.HasTrait)Tool.Get_RandomNum(0, 1),
                                      (PersonalityTraits.HasTrait)Tool.Get_RandomNum(0, 1)),
                    new Interests(Interests.Subjects.Art,
                                  Interests.Subjects.Art,
                                  Interests.Subjects.Art,
                                  Interests.Subjects.Art),
                    new Appearances((Appearances.PhysiqueType)(Tool.Get_RandomNum(0, 2)),
                                    (Appearances.FaceShape)Tool.Get_RandomNum(0, 2),
                                    (Appearances.HairColor)Tool.Get_RandomNum(0, 3),
                                    (Appearances.EyeColor)Tool.Get_RandomNum(0, 2),
                                    (Appearances.SkinColor)Tool.Get_RandomNum(0, 2)));

            // The Art values above are placeholders. Each subject drawn here excludes the ones
            // drawn before it, so the four interests never repeat.
            int[] drawn_subjects = new int[3];
            drawn_subjects[0] = Tool.Get_RandomNum(0, 9);
            personal_info.Interest.Subject[0] = (Interests.Subjects)drawn_subjects[0];
            drawn_subjects[1] = Tool.Get_NonRepeatedNum(0, 9, drawn_subjects[0]);
            personal_info.Interest.Subject[1] = (Interests.Subjects)drawn_subjects[1];
            drawn_subjects[2] = Tool.Get_NonRepeatedNum(0, 9, drawn_subjects[0], drawn_subjects[1]);
            personal_info.Interest.Subject[2] = (Interests.Subjects)drawn_subjects[2];
            // drawn_subjects holds exactly the three earlier picks, so the whole array can serve
            // as the exclusion list for the fourth.
            personal_info.Interest.Subject[3] = (Interests.Subjects)Tool.Get_NonRepeatedNum(0, 9, drawn_subjects);

            return personal_info;
        }

        /// <summary>
        /// Fills all twenty slots with opposite-gender candidates cloned from the contestant and
        /// then varied. Each change lowers the similarity score.
        /// </summary>
        public void Create_Candidates(Scene scene)
        {
            // Percentage cost of each difference: difference_cost[0] per appearance trait,
            // difference_cost[1] per interest and difference_cost[2] per personality trait. A cost of
            // zero means that category is never varied at that level.
            int[] difference_cost = new int[3];

            // At each level the largest possible number of differences costs exactly 100. Deep
            // allows 5×4 + 4×10 + 4×10, Intermediate 5×8 + 4×15 and Shallow 5×20. So percent_sim
            // stays between 0 and 100.
            switch (Match_Level)
            {
                case MatchLevel.Deep:
                    difference_cost[0] = 4;
                    difference_cost[1] = 10;
                    difference_cost[2] = 10;
                    break;
                case MatchLevel.Intermediate:
                    difference_cost[0] = 8;
                    difference_cost[1] = 15;
                    difference_cost[2] = 0;
                    break;
                case MatchLevel.Shallow:
                    difference_cost[0] = 20;
                    difference_cost[1] = 0;
                    difference_cost[2] = 0;
                    break;
            }
            // Chosen per candidate from the slots not yet in candidate_index.
            int slot;
            // One candidate is built per slot, so candidate_count is 20.
            int candidate_count = Candidates.Length;
            // Slots already filled. The slot draw excludes them, so no slot is overwritten and all
            // twenty are used.
            List<int> candidate_index = new List<int>();
            // Name, gender, number and pitch are reassigned on every pass before they are used.
            int name_num = 0;
            string name = " ";
            string gender = " ";
            int number = 0;
            float pitch = 0;

            // Contestant values are kept in a fixed order: 0 to 4 are appearance (in the order of
            // the switch cases below), 5 to 8 are interests and 9 to 12 are personality. The
            // personality step reads them at d + 9.
            int[] cont_pers_index = new int[13];
            // Cast to int so a trait's value can be passed to Get_NonRepeatedNum as the value to
            // exclude.
            cont_pers_index[0] = (int)Contestant.Personal_Info.Appearance.Physique;
            cont_pers_index[1] = (int)Contestant.Personal_Info.Appearance.Face_Shape;
            cont_pers_index[2] = (int)Contestant.Personal_Info.Appearance.Skin_Color;
            cont_pers_index[3] = (int)Contestant.Personal_Info.Appearance.Hair_Color;
            cont_pers_index[4] = (int)Contestant.Personal_Info.Appearance.Eye_Color;
            cont_pers_index[5] = (int)Contestant.Personal_Info.Interest.Subject[0];
            cont_pers_index[6] = (int)Contestant.Personal_Info.Interest.Subject[1];
            cont_pers_index[7] = (int)Contestant.Personal_Info.Interest.Subject[2];
            cont_pers_index[8] = (int)Contestant.Personal_Info.Interest.Subject[3];
            cont_pers_index[9] = (int)Contestant.Personal_Info.Personality.Outgoing;
            cont_pers_index[10] = (int)Contestant.Personal_Info.Personality.Sociable;
            cont_pers_index[11] = (int)Contestant.Personal_Info.Personality.Perceptive;
            cont_pers_index[12] = (int)Contestant.Personal_Info.Personality.Attentive;

            int n;
            // Both lists live outside the loop, so their exclusions add up across all twenty
            // candidates.
            List<int> name_index = new List<int>();
            List<int> number_index = new List<int>();
            // n is the build order. The locks below key on it, while the slot each candidate lands
            // in is random.
            for (n = 0; n < candidate_count; n++)
            {
                if(Contestant_Gender == ContestantGender.Female)
                {
                    // The Female branch builds male candidates and the else branch builds female
                    // ones.
                    gender = "Male";
                    // Past picks are excluded, so no two candidates share a name or a number.
                    name_num = Tool.Get_NonRepeatedNum(0, 180, name_index.ToArray());
                    name_index.Add(name_num);
                    name = ((NameList.Male)(name_num)).ToString();
                    pitch = Tool.TweenValues(-0.25f, 0.1f, Tool.Get_RandomNum(0, 100), 100);
                }
                else
                {
                    gender = "Female";
                    name_num = Tool.Get_NonRepeatedNum(0, 159, name_index.ToArray());
                    name_index.Add(name_num);
                    name = ((NameList.Female)(name_num)).ToString();
                    pitch = Tool.TweenValues(-0.1f, 0.25f, Tool.Get_RandomNum(0, 100), 100);
                }
                // Numbers are drawn from 1 to 26 with every earlier candidate's number excluded,
                // so the twenty candidates have distinct numbers.
                number = Tool.Get_NonRepeatedNum(1, 26, number_index.ToArray());
                number_index.Add(number);

                // The candidate starts identical to the contestant, and only the differences
                // applied below move it away.
                PersonalInfo cand_info = new PersonalInfo();
                // Appearance is copied field by field from the contestant.
                cand_info.Appearance.Physique = Contestant.Personal_Info.Appearance.Physique;
                cand_info.Appearance.Face_Shape = Contestant.Personal_Info.Appearance.Face_Shape;
                cand_info.Appearance.Skin_Color = Contestant.Personal_Info.Appearance.Skin_Color;
                cand_info.Appearance.Hair_Color = Contestant.Personal_Info.Appearance.Hair_Color;
                cand_info.Appearance.Eye_Color = Contestant.Personal_Info.Appearance.Eye_Color;

                // The slot positions 0 to 3 already used, so each contestant subject is copied
                // exactly once.
                List<int> subject_index = new List<int>();
                // The contestant's four subjects are copied in shuffled order, so order alone
                // never counts as a difference.
                for (int i = 0; i < 4; i++)
                {
                    // Draws a contestant subject position not yet taken. Over four passes this
                    // gives a reordering of all four.
                    int subject_num = Tool.Get_NonRepeatedNum(0, 3, subject_index.ToArray());
                    subject_index.Add(subject_num);
                    cand_info.Interest.Subject[i] = Contestant.Personal_Info.Interest.Subject[subject_num];
                }
                // Personality starts as an exact copy and only changes at Deep level.
                cand_info.Personality.Outgoing = Contestant.Personal_Info.Personality.Outgoing;
                cand_info.Personality.Sociable = Contestant.Personal_Info.Personality.Sociable;
                cand_info.Personality.Perceptive = Contestant.Personal_Info.Personality.Perceptive;
                cand_info.Personality.Attentive = Contestant.Personal_Info.Personality.Attentive;

                // Every difference applied below subtracts its category cost from this starting
                // score of 100.
                float percent_sim = 100;
                // Each candidate goes into a free random slot, so the build order (n) does not
                // reveal which slot holds which candidate.
                slot = Tool.Get_NonRepeatedNum(0, candidate_count - 1, candidate_index.ToArray());

                // Shared by all three trait loops and cleared between them, so each category
                // starts with no exclusions.
                List<int> changed_traits = new List<int>();
                // Reset and reused for each category's range of change counts.
                int high = 0;
                int low = 0;
                int total = 0;
                // A true flag forces zero changes in that category for this candidate, whatever
                // low would require.
                bool zero_appearance = false;
                bool zero_interests = false;
                bool zero_personality = false;

                // The first candidates built get certain categories locked to zero differences. At
                // every level, n == 0 ends up with no differences and a score of 100, so each show
                // has at least one exact match.
                switch(Match_Level)
                {
                    // At Deep, builds 1 to 3 each lock two categories, so each one differs in a
                    // single category. For example n == 1 only changes 1 to 4 personality traits.
                    // Builds 4 to 7 use coin tosses, and from n == 8 on nothing is locked.
                    case MatchLevel.Deep:
                        if(n == 0)
                        {
                            zero_appearance = true;
                            zero_interests = true;
                            zero_personality = true;
                        }
                        if (n == 1)
                        {
                            zero_appearance = true;
                            zero_interests = true;
                        }
                        if (n == 2)
                        {
                            zero_appearance = true;
                            zero_personality = true;
                        }
                        if (n == 3)
                        {
                            zero_interests = true;
                            zero_personality = true;
                        }
                        if (n == 4)
                        {
                            // Case 1 keeps personality free and the default keeps interests free.
                            // Appearance is locked either way.
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_appearance = true;
                                    zero_interests = true;
                                    break;
                                default:
                                    zero_appearance = true;
                                    zero_personality = true;
                                    break;
                            }
                        }
                        // Only a toss of 1 sets a lock. Any other result leaves this candidate
                        // with no locks.
                        if (n == 5)
                        {
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_appearance = true;
                                    break;
                            }
                        }
                        if (n == 6)
                        {
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_interests = true;
                                    break;
                            }
                        }
                        if (n == 7)
                        {
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_personality = true;
                                    break;
                            }
                        }
                        break;
                    case MatchLevel.Intermediate:
                        // Personality never varies at Intermediate, so locking appearance and
                        // interests here gives the exact match.
                        if(n == 0)
                        {
                            zero_appearance = true;
                            zero_interests = true;
                        }
                        // Builds 1 and 2 can only differ in interests, and builds 3 and 4 only in
                        // appearance.
                        if(n == 1 || n == 2)
                        {
                            zero_appearance = true;
                        }
                        if (n == 3 || n == 4)
                        {
                            zero_interests = true;
                        }
                        if (n == 5)
                        {
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_appearance = true;
                                    break;
                            }
                        }
                        if (n == 6)
                        {
                            int coin_toss = Tool.Get_RandomNum(1, 2);

                            switch (coin_toss)
                            {
                                case 1:
                                    zero_interests = true;
                                    break;
                            }
                        }
                        break;
                    case MatchLevel.Shallow:
                        // Shallow varies appearance alone, so this one lock is enough for the
                        // exact match. Every other Shallow candidate gets at least one appearance
                        // change.
                        if(n == 0)
                        {
                            zero_appearance = true;
                        }
                        break;
                }

                // Appearance always varies, with a higher minimum number of changes at deeper
                // levels (3, 2 or 1).
                high = 5;
                // low is set by the level switch below, which covers all three levels.
                low = 0;
                total = 0;

                switch (Match_Level)
                {
                    case MatchLevel.Deep:
                        low = 3;
                        break;
                    case MatchLevel.Intermediate:
                        low = 2;
                        break;
                    case MatchLevel.Shallow:
                        low = 1;
                        break;
                }
                
                if(zero_appearance == false)
                {
                    // Draws a count between the level's minimum and 5 for this candidate.
                    total = Tool.Get_RandomNum(low, high);
                }
                else
                {
                    total = 0;
                }

                // At most five draws are made and there are five appearance traits, so the
                // exclusion list always leaves a trait to pick.
                for(int a = 0; a < total; a++)
                {
                    // Each trait is changed at most once, and its new value excludes the
                    // contestant's, so every change is a real difference.
                    int d = Tool.Get_NonRepeatedNum(0, 4, changed_traits.ToArray());
                    switch (d)
                    {
                        case 0:
                            // Passing the contestant's value as the exclusion means the new value
                            // always differs from it.
                            cand_info.Appearance.Physique = (Appearances.PhysiqueType)(Tool.Get_NonRepeatedNum(0, 2, cont_pers_index[d]));
                            break;
                        case 1:
                            cand_info.Appearance.Face_Shape = (Appearances.FaceShape)(Tool.Get_NonRepeatedNum(0, 2, cont_pers_index[d]));
                            break;
                        case 2:
                            cand_info.Appearance.Skin_Color = (Appearances.SkinColor)(Tool.Get_NonRepeatedNum(0, 2, cont_pers_index[d]));
                            break;
                        case 3:
                            // Hair colour has a wider range than the other appearance traits,
                            // matching the range used when the contestant was built.
                            cand_info.Appearance.Hair_Color = (Appearances.HairColor)(Tool.Get_NonRepeatedNum(0, 3, cont_pers_index[d]));
                            break;
                        case 4:
                            cand_info.Appearance.Eye_Color = (Appearances.EyeColor)(Tool.Get_NonRepeatedNum(0, 2, cont_pers_index[d]));
                            break;
                    }
                    // At Shallow, two appearance changes give 100 − 2×20 = 60.
                    percent_sim -= difference_cost[0];
                    changed_traits.Add(d);
                }

                changed_traits.Clear();
                // Interests are set up from here. There are four interest slots, so 4 is the upper
                // bound on changes.
                high = 4;
                low = 0;
                total = 0;

                // Shallow has no case and keeps low at 0, but the guard below skips interests at
                // Shallow anyway.
                switch (Match_Level)
                {
                    case MatchLevel.Intermediate:
                        low = 2;
                        break;
                    case MatchLevel.Deep:
                        low = 3;
                        break;
                }
                // Interests only vary at Intermediate and Deep levels.
                if (Match_Level == MatchLevel.Intermediate || Match_Level == MatchLevel.Deep)
                {
                    if (zero_interests == false)
                    {
                        total = Tool.Get_RandomNum(low, high);
                    }
                    else
                    {
                        total = 0;
                    }

                    // Built once per candidate, so subjects placed by earlier replacements stay
                    // excluded from later ones.
                    List<int> candidate_subjects = new List<int>();
                    for (int o = 0; o < total; o++)
                    {
                        // d is a slot position 0 to 3, and slots already replaced are excluded, so
                        // no slot changes twice.
                        int d = Tool.Get_NonRepeatedNum(0, 3, changed_traits.ToArray());
                        // The current four subjects are appended on every pass, so the list can
                        // hold repeats. Repeats only duplicate exclusions.
                        candidate_subjects.Add((int)cand_info.Interest.Subject[0]);
                        candidate_subjects.Add((int)cand_info.Interest.Subject[1]);
                        candidate_subjects.Add((int)cand_info.Interest.Subject[2]);
                        candidate_subjects.Add((int)cand_info.Interest.Subject[3]);
                        switch (d)
                        {
                            case 0:
                                // The replacement subject excludes all four subjects the candidate
                                // currently holds and every subject replaced before it, so it can
                                // never duplicate one or bring a replaced one back.
                                cand_info.Interest.Subject[0] = (Interests.Subjects)(Tool.Get_NonRepeatedNum(0, 9, candidate_subjects.ToArray()));
                                candidate_subjects.Add((int)cand_info.Interest.Subject[0]);
                                break;
                            case 1:
                                cand_info.Interest.Subject[1] = (Interests.Subjects)(Tool.Get_NonRepeatedNum(0, 9, candidate_subjects.ToArray()));
                                candidate_subjects.Add((int)cand_info.Interest.Subject[1]);
                                break;
                            case 2:
                                cand_info.Interest.Subject[2] = (Interests.Subjects)(Tool.Get_NonRepeatedNum(0, 9, candidate_subjects.ToArray()));
                                candidate_subjects.Add((int)cand_info.Interest.Subject[2]);
                                break;
                            case 3:
                                cand_info.Interest.Subject[3] = (Interests.Subjects)(Tool.Get_NonRepeatedNum(0, 9, candidate_subjects.ToArray()));
                                candidate_subjects.Add((int)cand_info.Interest.Subject[3]);
                                break;
                        }
                        // At Intermediate, three appearance and two interest changes give 100 −
                        // 3×8 − 2×15 = 46.
                        percent_sim -= difference_cost[1];
                        changed_traits.Add(d);
                    }
                    // Clearing here leaves the personality loop with an empty exclusion list.
                    changed_traits.Clear();
                }

                high = 4;
                low = 0;
                total = 0;

                // Personality only varies at Deep level.
                if(Match_Level == MatchLevel.Deep)
                {
                    // At Deep, an unlocked candidate differs in at least one personality trait.
                    low = 1;
                    if (zero_personality == false)
                    {
                        total = Tool.Get_RandomNum(low, high);
                    }
                    else
                    {
                        total = 0;
                    }
                    for (int i = 0; i < total; i++)
                    {
                        // d picks one of the four traits, and cont_pers_index[d + 9] is that
                        // trait's contestant value.
                        int d = Tool.Get_NonRepeatedNum(0, 3, changed_traits.ToArray());
                        switch (d)
                        {
                            case 0:
                                // The range 0 to 1 minus the contestant's value leaves only the
                                // opposite value, so the trait always flips.
                                cand_info.Personality.Outgoing = (PersonalityTraits.HasTrait)(Tool.Get_NonRepeatedNum(0, 1, cont_pers_index[d + 9]));
                                break;
                            case 1:
                                cand_info.Personality.Sociable = (PersonalityTraits.HasTrait)(Tool.Get_NonRepeatedNum(0, 1, cont_pers_index[d + 9]));
                                break;
                            case 2:
                                cand_info.Personality.Perceptive = (PersonalityTraits.HasTrait)(Tool.Get_NonRepeatedNum(0, 1, cont_pers_index[d + 9]));
                                break;
                            case 3:
                                cand_info.Personality.Attentive = (PersonalityTraits.HasTrait)(Tool.Get_NonRepeatedNum(0, 1, cont_pers_index[d + 9]));
                                break;
                        }
                        // At Deep, each flipped trait costs 10 points.
                        percent_sim -= difference_cost[2];
                        changed_traits.Add(d);
                    }
                    changed_traits.Clear();
                }
                

                // Passed as a 0 to 1 fraction. For example, Deep with 3 appearance, 2 interest and
                // 1 personality changes gives 100 - 12 - 20 - 10 = 58, so 0.58.
                Candidates[slot] = new Participant(Settings, scene, name, gender, number, pitch, cand_info, (percent_sim * 0.01f));
                // Recorded after the assignment, so the next candidate's slot draw skips this
                // slot.
                candidate_index.Add(slot);
            }

            // Slot 0 is only the starting selection. It is not necessarily the best match.
            Selected_Candidate = Candidates[0];
        }

        /// <summary>
        /// Requires Create_Candidates to have run, because an empty slot would be null here.
        /// </summary>
        public void Take_All_Candidates_Picture(Graphics2DRenderer renderer)
        {
            // Walks all twenty slots in slot order, not in build order.
            foreach(Participant candidate in Candidates)
            {
                // Each candidate takes its own picture with the shared renderer.
                candidate.Take_Picture(renderer);
            }
        }

        /// <summary>
        /// Also true when there are no active match makers.
        /// </summary>
        public bool No_Turns_Left()
        {
            // Returns false as soon as any active match maker has not taken its turn.
            foreach(MatchMaker match_maker in Active_MatchMakers)
            {
                if(match_maker.TakenTurn == false)
                {
                    return false;
                }
            }

            return true;
        }

        public int Get_CurrentRound()
        {
            return CurrentRound;
        }

        public int Get_TotalRounds()
        {
            return TotalRounds;
        }

        public void Increment_Round()
        {
            // No upper bound is applied here.
            CurrentRound += 1;
        }

        //----------------------------------------------------------------------
        public void Fill_MatchPot()
        {
            // Refills to the full starting amount, throwing away any earlier deductions.
            CurrentMatchPot = StartingMatchPot;
        }

        public int Get_MatchPot()
        {
            return CurrentMatchPot;
        }

        public void Deduct_MatchPot()
        {
            // No floor is applied. With the fixed deduction, TotalRounds calls bring the pot from
            // StartingMatchPot to exactly 0, for example 1800 − 8×225. Any further call makes it
            // negative.
            CurrentMatchPot -= MatchPot_Deduction;
        }
        //----------------------------------------------------------------------
        public void Give_MatchPoints()
        {
            foreach(MatchMaker match_maker in Active_MatchMakers)
            {
                // Assigns rather than adds, so any points left from before are overwritten.
                match_maker.MatchPoints = StartingMatchPoints;
            }
        }

        /// <summary>
        /// Doubling affects only active match makers and compounds with any earlier doubling.
        /// </summary>
        public void Double_MatchPoints()
        {
            foreach(MatchMaker match_maker in Active_MatchMakers)
            {
                match_maker.MatchPoints *= 2;
            }
        }

        public void Add_MatchPoints()
        {
            foreach (MatchMaker match_maker in Active_MatchMakers)
            {
                // Adds the level's starting amount again on top of whatever each active match
                // maker holds.
                match_maker.MatchPoints += StartingMatchPoints;
            }
        }
        //-----------------------------------------------------------------------
        public void Determine_MatchPotWinnings(MatchMaker match_maker)
        {
            // The pot is split into a share for the match maker and a remainder, both taken from
            // the current pot.
            int user_winnings = Tool.OfPercent_Int(match_maker.MatchResult, CurrentMatchPot);
            int cpu_winnings = CurrentMatchPot - user_winnings;
            // This works out to twice the share minus the pot. With a pot of 1000 and a share of
            // 700, the winnings are 700 − 300 = 400. A share under half the pot gives a negative
            // result.
            match_maker.Winnings = user_winnings - cpu_winnings;
        }
        //----------------------------------------------------------------------
        public void Determine_Winners()
        {
            List<string> gamers = new List<string>();

            // Starts at 0, so a match maker with a result of 0 still qualifies. If every result is
            // 0, every name is listed, and a negative result is never listed.
            float closeness = 0;

            foreach (MatchMaker match_maker in Total_MatchMakers)
            {
                // Results 0.4, 0.7, 0.7 for A, B, C give [A], then [B] after the list is cleared,
                // then [B, C] on the tie. Names stay in the order of Total_MatchMakers.
                if(match_maker.MatchResult >= closeness)
                {
                    if(match_maker.MatchResult == closeness)
                    {
                        gamers.Add(match_maker.Name);
                    }
                    else
                    {
                        gamers.Clear();
                        gamers.Add(match_maker.Name);
                    }
                    closeness = match_maker.MatchResult;
                }
            }
            
            // This replaces the list rather than filling the old one, so earlier references to
            // Winners keep the old names.
            Winners = gamers;
        }
        //-----------------------------------------------------------------------

        public void Found_PerfectMatch()
        {
            // Only sets the flag. Rounds, pot and match makers are left unchanged.
            PerfectMatchFound = true;
        }

        /// <summary>
        /// Every active match maker is closed out with a result of 0, a payout computed on the
        /// current pot, and a saved rating. They stay in Active_MatchMakers.
        /// </summary>
        public void Invoke_Premature_End()
        {
            // Set before the loop, so the flag is on even when there are no active match makers.
            PrematureEnd = true;

            foreach (MatchMaker match_maker in Active_MatchMakers)
            {
                // MatchResult is zeroed before the winnings are computed, so the payout comes from
                // a 0 result on the current pot.
                match_maker.MatchMade = true;
                match_maker.MatchResult = 0;
                Decided_MatchMakers.Add(match_maker);
                Determine_MatchPotWinnings(match_maker);
                // Nothing is written unless the show is rated, and Game_Scene must already be set
                // by Set_GameShow.
                Save_Match_Data(match_maker);
            }
        }

        //---------------------------------------------------------------------

        public void Save_Match_Data(MatchMaker match_maker)
        {
            // Ratings are kept only for rated shows. They are stored per match maker name in the
            // "Ratings" container.
            if(Rated == RatedState.Yes)
            {
                // The container must be selected before the existence check and the load, because
                // both act on the current container.
                Game_Scene.Storage_Manager.Set_Container("Ratings");
                // ranking holds the stored record, while user_data is the new record that gets
                // written back.
                RatingsData ranking;
                RatingsData user_data = new RatingsData();
                object load_data;
                if(Game_Scene.Storage_Manager.File_Exists(match_maker.Name))
                {
                    // The stored record is found by the match maker's name in the current
                    // container.
                    load_data = Game_Scene.Storage_Manager.Load(user_data.GetType(), match_maker.Name);
                }
                else
                {
                    load_data = null;
                }

                // A null load stays null through the cast, and the branch below then treats the
                // name as new.
                ranking = (RatingsData)load_data;

                if(load_data != null)
                {
                    user_data.GamerTag = match_maker.Name;
                    // Winnings add up across matches, so negative winnings lower the running
                    // total.
                    user_data.Winnings = ranking.Winnings + match_maker.Winnings;
                    user_data.MatchesMade = ranking.MatchesMade + 1;
                    // Running average. A prior 0.5 over 2 matches plus a new 0.8 gives (1.0 + 0.8)
                    // / 3 = 0.6.
                    user_data.MatchSuccess = ((ranking.MatchSuccess * ranking.MatchesMade) + match_maker.MatchResult) / (user_data.MatchesMade);
                    // Only an exact result of 1 counts as a perfect match.
                    if(match_maker.MatchResult == 1)
                    {
                        // The perfect count goes up only for a result of exactly 1 and otherwise
                        // carries over unchanged.
                        user_data.PerfectMatches = ranking.PerfectMatches + 1;
                    }
                    else
                    {
                        user_data.PerfectMatches = ranking.PerfectMatches;
                    }
                }
                else
                {
                    // A first record starts from this match alone.
                    user_data.GamerTag = match_maker.Name;
                    user_data.Winnings = match_maker.Winnings;
                    user_data.MatchSuccess = match_maker.MatchResult;
                    if (match_maker.MatchResult == 1)
                    {
                        user_data.PerfectMatches = 1;
                    }
                    else
                    {
                        user_data.PerfectMatches = 0;
                    }
                    user_data.MatchesMade = 1;
                }

                // Saved under GamerTag, which is set to the match maker's name on both branches.
                // The record for that name is always written back with the updated totals.
                Game_Scene.Storage_Manager.Save(user_data, user_data.GetType(), user_data.GamerTag);
            }
        }
    }
}
