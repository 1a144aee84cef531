using GameFrame;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using System;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

/// <summary>
/// The saved ratings of the signed-in players: one column per player that has a rated show
/// saved, under their gamertag, with cash earned, match average, matches made and perfect
/// matches down the rows.
/// </summary>
internal class RatingsMenu : Menu
{
    // Node Vars
    private GuiAction Ratings_List, Help, Overall, CashEarned, MatchAverage, MatchesMade, PerfectMatches;
    private Timer Scene_Timer;

    public RatingsMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }

    /// <summary>
    /// Reads each signed-in player's record from the "Ratings" container, where
    /// GameShow.Save_Match_Data keeps it under the gamertag, then selects "Saved Data" again.
    /// The labels sit down the left of the list and the values in columns 200 apart.
    /// </summary>
    public override void Load()
    {
        base.Load();

        Ratings_List = Create_Gui(Scene_Layer, "Game/Menus/Ratings/Ratings_List", 640, 330);
        Ratings_List.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        Overall = Create_Gui(null, "Game/Menus/Ratings/Desc_Overall", -400, -220);
        CashEarned = Create_Gui(null, "Game/Menus/Ratings/Desc_CashEarned", -400, -110);
        MatchAverage = Create_Gui(null, "Game/Menus/Ratings/Desc_MatchAverage", -400, 0);
        MatchesMade = Create_Gui(null, "Game/Menus/Ratings/Desc_MatchesMade", -400, 110);
        PerfectMatches = Create_Gui(null, "Game/Menus/Ratings/Desc_PerfectMatches", -400, 220);
        foreach (GuiAction label in new GuiAction[] { Overall, CashEarned, MatchAverage, MatchesMade, PerfectMatches })
        {
            label.General_Frame.Pos.Z = 1;
            Ratings_List.Img.Add_Frame(label.General_Frame);
        }

        Storage_Manager.Set_Container("Ratings");
        int column = 0;
        // Every signed-in profile, also those whose players left when the show ended.
        foreach (SignedInGamer gamer in Gamer.SignedInGamers)
        {
            if (Storage_Manager.File_Exists(gamer.Gamertag))
            {
                RatingsData ratings = (RatingsData)Storage_Manager.Load(typeof(RatingsData), gamer.Gamertag);
                string[] values = { ratings.GamerTag, "$" + ratings.Winnings, ((int)(ratings.MatchSuccess * 100)) + "%", ratings.MatchesMade.ToString(), ratings.PerfectMatches.ToString() };
                for (int row = 0; row < values.Length; row++)
                {
                    Text value = Create_Text(values[row]);
                    // Glyphs are 32 high and hang from the text's top left.
                    value.Body.Pos = new Vector3(-150 + column * 200, -236 + row * 110, 1);
                    Ratings_List.Img.Add_Frame(value.Body);
                }
                column++;
            }
        }
        Storage_Manager.Set_Container("Saved Data");

        // The help tells where B goes back to: the main menu, or the pause menu during a show.
        if (MainGameScene.InGameShow)
        {
            Help = Create_Gui(Scene_Layer, "Game/Menus/Ratings/Help_Ratings_2", 640, 670);
        }
        else Help = Create_Gui(Scene_Layer, "Game/Menus/Ratings/Help_Ratings_1", 640, 670);
        Help.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        Scene_Timer.OnLimitReach = LimitAction.Hold;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void Enter()
    {
        if (Init)
        {
            Scene_Layer.IsActive = true;
            Scene_Timer.Play();
            Init = false;
        }

        // Pop in the list
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            Ratings_List.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.Resume();
        }
        // Pop in Help button
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
        {
            Help.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.Resume();
        }
        Ratings_List.Pop_In();
        Help.Pop_In();

        // End Entering State
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
        {
            Entered = true;
        }
        base.Enter();
    }

    public override void Run()
    {
        if (Init)
        {
            Init = false;
        }
        base.Run();
    }

    public override void Exit()
    {
        if (Init)
        {
            Init = false;
        }
        // Nothing pops out: the fade covers the screen.
        Exited = true;
        base.Exit();
    }

    // Controller inputs
    public override void Controller_Input()
    {
        // Exit Menu
        if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0) && Controller_in_Use.B_Down())
        {
            // During a show, B returns to Pause; otherwise it returns to Main.
            if (MainGameScene.InGameShow)
            {
                Fade_to_GameMode(GameScene.GameModes.Pause);
            }
            else Fade_to_GameMode(GameScene.GameModes.Main);

            Delay_Timer.Play();
            Sound_Pop2.Play(Settings.EffectLevel);
        }
    }
}
