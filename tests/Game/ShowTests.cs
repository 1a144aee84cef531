/*
 * Plays whole shows end to end with virtual pads. Helpers wait for a game mode and its menu to be
 * running, end turns, and page the make match screen to a candidate, reading private menu fields
 * by reflection to know when input will be taken. Candidates are chosen from the generated show by
 * compatibility so each test can steer the outcome: a non-perfect pick keeps the show going, while
 * a perfect one ends it early. Tests that clear Guide.IsTrialMode set it back in finally, since
 * the other tests start from trial mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

/// <summary>
/// Whole shows, set up and played with pads from the main menu back to it.
/// </summary>
public class ShowTests
{
    /// <summary>
    /// Maps a candidate's slot within its group of four to the button that picks it: slot 0 is X, 1
    /// is A, 2 is B and 3 is Y.
    /// </summary>
    static readonly Buttons[] Slot_Buttons = { Buttons.X, Buttons.A, Buttons.B, Buttons.Y };

    static void Wait_Running(ShowRunner show, GameScene.GameModes mode, string menu)
    {
        show.Until_Mode(mode, 3000);
        show.Until(() => ShowSetup.Running(show, menu), 1500, menu + " running");
    }

    /// <summary>
    /// The pad of the player in control: pads are added in player index order.
    /// </summary>
    static VirtualPad Pad_In_Control(ShowRunner show)
    {
        // Indexes Pads by the controlling player's controller index, so a pad added out of order
        // would press for the wrong player.
        return show.Pads[(int)show.Game_Scene.Player_in_Control.Controller.Index];
    }

    /// <summary>
    /// Ends the current match maker's turn on the candidate select screen.
    /// </summary>
    static void End_Turn(ShowRunner show)
    {
        Wait_Running(show, GameScene.GameModes.CandidateSelect, "CandidateSelectMenu");
        show.Frames(120);
        // The 120 frame wait lets the screen accept input before Start ends the turn.
        show.Press(Pad_In_Control(show), Buttons.Start);
    }

    /// <summary>
    /// Starts a two-player show with trial cleared and plays round 1: both turns, then the first
    /// match maker votes Yes and the second No, and the first picks the candidate.
    /// </summary>
    static void Two_Player_Round_1(ShowRunner show, bool rated, Func<GameShow, int> candidate)
    {
        ShowSetup.Start_Show(show, show.Pads[0], 0, rated, show.Pads[1]);
        show.Frames(60);
        show.Press(show.Pads[0], Buttons.A);
        End_Turn(show);
        show.Until_Mode(GameScene.GameModes.TurnStart);
        End_Turn(show);
        Wait_Running(show, GameScene.GameModes.RoundEnd, "RoundEndMenu");
        // Pad 0 votes Yes with A and pad 1 votes No with B, so the first match maker goes on to
        // pick at MatchUpStart.
        show.Press(show.Pads[0], Buttons.A);
        show.Press(show.Pads[1], Buttons.B);
        show.Until_Mode(GameScene.GameModes.MatchUpStart, 3000);
        // The candidate chooser runs only now, once the show's candidates exist.
        Pick(show, show.Pads[0], candidate(show.Game_Scene.Game_Show));
    }

    /// <summary>
    /// On the make match screen, pages to the candidate's group of four and picks it.
    /// </summary>
    static void Pick(ShowRunner show, VirtualPad pad, int candidate)
    {
        Wait_Running(show, GameScene.GameModes.MakeMatch, "MakeMatchMenu");
        object menu = show.Scene_Manager.Find_Scene("MakeMatchMenu");
        // Groups hold four candidates, so candidate / 4 is the last group to reach. For example,
        // candidate 9 pages through groups 1 and 2 and is then picked with slot 1, button A.
        for (int group = 1; group <= candidate / 4; group++)
        {
            // Each page move is confirmed through the menu's Previous_CandidateGroup field. At
            // most ten presses per group are allowed, so a stuck menu fails instead of looping.
            for (int tries = 0; (int)Private(menu, "Previous_CandidateGroup") != group; tries++)
            {
                Assert.True(tries < 10, "paging to group " + group);
                show.Press(pad, Buttons.DPadRight);
                show.Frames(40);
            }
        }
        GuiAction info = (GuiAction)Private(menu, "Info");
        // The press waits until the Info pop-in timer reaches its limit, so the group is fully
        // shown when the slot button arrives.
        show.Until(() => info.PopIn_Timer.Get_Time() == info.PopIn_Timer.Get_Limit(), 300, "group shown");
        show.Press(pad, Slot_Buttons[candidate % 4]);
        show.Until(() => show.Game_Scene.Game_Show.Candidates[candidate].AlreadyChosen, 100, "candidate picked");
    }

    static object Private(object owner, string name)
    {
        // GetField returns null for an unknown name, so a misspelt field fails with an exception
        // here.
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static int Candidate_Where(GameShow game_show, Func<Participant, bool> condition)
    {
        // Returns the first matching index, or -1 when no candidate matches.
        return Array.FindIndex(game_show.Candidates, c => condition(c));
    }

    [Fact]
    public void One_player_trial_show_plays_from_setup_to_the_main_menu()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        ShowSetup.Start_Show(show, pad);
        GameShow game_show = show.Game_Scene.Game_Show;
        show.Frames(60);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.RoundStart);
        End_Turn(show);
        MatchMaker maker = game_show.Total_MatchMakers.Single();
        // With a single match maker, the pot after the turn is 600, the figure Tool_Winnings is
        // given below.
        Assert.Equal(600, game_show.Get_MatchPot());
        Assert.True(maker.TakenTurn);

        Wait_Running(show, GameScene.GameModes.RoundEnd, "RoundEndMenu");
        show.Press(pad, Buttons.A);
        // A compatibility below 1 avoids a perfect match, which would end the show down a
        // different path.
        int candidate = Candidate_Where(game_show, c => c.Compatibility < 1);
        Pick(show, pad, candidate);
        show.Until_Mode(GameScene.GameModes.MatchResults, 3000);
        show.Until_Mode(GameScene.GameModes.MatchPotResults, 3000);
        show.Until_Mode(GameScene.GameModes.Outro, 3000);
        show.Until_Mode(GameScene.GameModes.Main, 3000);

        Assert.Same(game_show.Candidates[candidate], maker.ChosenMatch);
        Assert.True(game_show.Candidates[candidate].AlreadyChosen);
        Assert.Equal(Tool_Winnings(maker.MatchResult, 600), maker.Winnings);
        Assert.Empty(game_show.Active_MatchMakers);
    }

    [Fact]
    public void Two_player_rated_show_advances_a_round_names_the_best_and_both_ratings_show()
    {
        // Trial mode is static state shared with the other tests, so it is cleared only inside try
        // and restored in finally.
        Guide.IsTrialMode = false;
        try
        {
            using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
            show.Add_Pad();
            GameShow game_show = show.Game_Scene.Game_Show;
            int[] by_compatibility = null;
            // The chooser keeps every non-perfect candidate of the 20, sorted by rising
            // compatibility. The Yes voter takes the least compatible one, and the array is kept
            // for round 2.
            Two_Player_Round_1(show, true, shown => (by_compatibility = Enumerable.Range(0, 20).Where(c => shown.Candidates[c].Compatibility < 1).OrderBy(c => shown.Candidates[c].Compatibility).ToArray())[0]);
            MatchMaker yes = game_show.Total_MatchMakers[0], no = game_show.Total_MatchMakers[1];
            Assert.Equal(GameShow.RatedState.Yes, game_show.Rated);
            show.Until_Mode(GameScene.GameModes.MatchResults, 3000);
            show.Until_Mode(GameScene.GameModes.MatchPotResults, 3000);

            // The No voter plays round 2, the last, where a match must be made.
            show.Until_Mode(GameScene.GameModes.RoundStart, 3000);
            Assert.Equal(2, game_show.Get_CurrentRound());
            Assert.Equal(new[] { no }, game_show.Active_MatchMakers);
            End_Turn(show);
            // The No voter takes the most compatible non-perfect candidate, which makes them the
            // winner.
            Pick(show, show.Pads[1], by_compatibility[^1]);
            show.Until_Mode(GameScene.GameModes.Winner, 6000);
            Assert.Equal(new[] { no.Name }, game_show.Winners);
            show.Until_Mode(GameScene.GameModes.Main, 6000);

            foreach (MatchMaker maker in new[] { yes, no })
            {
                Assert.True(maker.MatchMade);
                // Each rating is saved as a file named after the match maker in the Ratings folder
                // under StorageDevice.Root.
                string saved = File.ReadAllText(Path.Combine(StorageDevice.Root, "Ratings", maker.Name));
                Assert.Contains("<Winnings>" + maker.Winnings + "</Winnings>", saved);
            }
            // Ratings is two steps right once the main menu's entries are in.
            show.Until(() => ShowSetup.Running(show, "MainMenu"), 400, "main menu running");
            show.Frames(280);
            ShowSetup.Tap(show, pad, Buttons.DPadRight, 2);
            show.Press(pad, Buttons.A);
            show.Until_Mode(GameScene.GameModes.Ratings);
            show.Frames(160);
            show.Screenshot("ratings_two");
            GuiAction list = (GuiAction)Private(show.Scene_Manager.Find_Scene("RatingsMenu"), "Ratings_List");
            // The list holds five labels plus five values for each of the two players.
            Assert.Equal(5 + 2 * 5, list.Img.Frames.Count);
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
    }

    [Fact]
    public void Early_perfect_match_ends_the_show_with_the_premature_end_screen()
    {
        Guide.IsTrialMode = false;
        try
        {
            using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
            show.Add_Pad();
            GameShow game_show = show.Game_Scene.Game_Show;
            // The first match maker picks the perfect candidate, with compatibility exactly 1, in
            // round 1.
            Two_Player_Round_1(show, false, shown => Candidate_Where(shown, c => c.Compatibility == 1));
            MatchMaker first = game_show.Total_MatchMakers[0], second = game_show.Total_MatchMakers[1];
            Assert.True(game_show.PerfectMatchFound);
            show.Until(() => show.Game_Scene.Next_GameMode == GameScene.GameModes.MatchPotResults, 3000, "result shown");
            Assert.Equal(10, show.Game_Scene.Host_Cue.Get_LastLineUsed());
            show.Until_Mode(GameScene.GameModes.Winner, 6000);
            Assert.Equal(new[] { first.Name }, game_show.Winners);

            show.Until_Mode(GameScene.GameModes.PrematureEnd, 3000);
            show.Until(() => ShowSetup.Running(show, "PrematureEndMenu"), 300, "notice in");
            show.Screenshot("premature_end");
            // The notice, then one line: the second match maker's name.
            GuiAction info = (GuiAction)Private(show.Scene_Manager.Find_Scene("PrematureEndMenu"), "Info");
            Assert.Equal(new[] { second.Name.Length }, info.Img.Frames.Skip(1).Select(text => text.Images.Count));
            // Only the pad of the player in control dismisses the notice.
            show.Press(Pad_In_Control(show), Buttons.A);
            show.Until_Mode(GameScene.GameModes.Outro, 150);
            show.Until_Mode(GameScene.GameModes.Main, 3000);
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
    }

    /// <summary>
    /// Expected winnings are the share of the pot won minus the share lost. If OfPercent_Int gives
    /// 450 of a 600 pot, the result is 450 - (600 - 450) = 300; below half the pot it goes
    /// negative.
    /// </summary>
    static int Tool_Winnings(float result, int pot)
    {
        int won = GameFrame.Tool.OfPercent_Int(result, pot);
        return won - (pot - won);
    }
}
