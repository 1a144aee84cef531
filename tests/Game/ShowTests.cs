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
    static readonly Buttons[] Slot_Buttons = { Buttons.X, Buttons.A, Buttons.B, Buttons.Y };

    static void Wait_Running(ShowRunner show, GameScene.GameModes mode, string menu)
    {
        show.Until_Mode(mode, 3000);
        show.Until(() => ShowSetup.Running(show, menu), 1500, menu + " running");
    }

    /// <summary>
    /// Ends the current match maker's turn on the candidate select screen.
    /// </summary>
    static void End_Turn(ShowRunner show, VirtualPad pad)
    {
        Wait_Running(show, GameScene.GameModes.CandidateSelect, "CandidateSelectMenu");
        show.Frames(120);
        show.Press(pad, Buttons.Start);
    }

    /// <summary>
    /// On the make match screen, pages to the candidate's group of four and picks it.
    /// </summary>
    static void Pick(ShowRunner show, VirtualPad pad, int candidate)
    {
        Wait_Running(show, GameScene.GameModes.MakeMatch, "MakeMatchMenu");
        object menu = show.Scene_Manager.Find_Scene("MakeMatchMenu");
        for (int group = 1; group <= candidate / 4; group++)
        {
            for (int tries = 0; (int)Private(menu, "Previous_CandidateGroup") != group; tries++)
            {
                Assert.True(tries < 10, "paging to group " + group);
                show.Press(pad, Buttons.DPadRight);
                show.Frames(40);
            }
        }
        GuiAction info = (GuiAction)Private(menu, "Info");
        show.Until(() => info.PopIn_Timer.Get_Time() == info.PopIn_Timer.Get_Limit(), 300, "group shown");
        show.Press(pad, Slot_Buttons[candidate % 4]);
        show.Until(() => show.Game_Scene.Game_Show.Candidates[candidate].AlreadyChosen, 100, "candidate picked");
    }

    static object Private(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static int Candidate_Where(GameShow game_show, Func<Participant, bool> condition)
    {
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
        End_Turn(show, pad);
        MatchMaker maker = game_show.Total_MatchMakers.Single();
        Assert.Equal(600, game_show.Get_MatchPot());
        Assert.True(maker.TakenTurn);

        Wait_Running(show, GameScene.GameModes.RoundEnd, "RoundEndMenu");
        show.Press(pad, Buttons.A);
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

    static int Tool_Winnings(float result, int pot)
    {
        int won = GameFrame.Tool.OfPercent_Int(result, pot);
        return won - (pot - won);
    }
}
