/*
 * Checks game pieces outside the menu flow, using a ShowRunner that has only got as far as
 * creating its game scene. A selector is stepped in a scene of its own. A show is built at
 * Intermediate level and its candidates' textures, pictures, voices and compatibilities are
 * checked against their appearance. A host cue is played at a given volume.
 */
using System.Linq;
using GameFrame;
using GameFrame.Nodes;
using ThePerfectMatch.Objects;
using Xunit;

namespace Tests.Game;

public class PiecesTests
{
    static ShowRunner Started()
    {
        // Unlike At_Main, this only waits until Game_Scene exists, without going to any menu.
        ShowRunner show = new ShowRunner();
        show.Until(() => show.Game_Scene != null, 400, "game scene");
        return show;
    }

    [Fact]
    public void Selector_steps_once_per_delay_and_lays_entries_along_its_path()
    {
        using ShowRunner show = Started();
        Scene scene = new Scene(show.Scene_Manager, "Selectors");
        scene.Add_to_Manager(show.Scene_Manager);
        // Five entries are built on the same asset, so only their place in the list tells them
        // apart.
        Selection[] entries = Enumerable.Range(0, 5).Select(i => new Selection(new GuiAction(show.Game_Scene.Options_Settings, scene, "Game/Menus/Main/Desc_MatchUp"))).ToArray();
        Selector selector = new Selector(show.Game_Scene.Options_Settings, scene, new Layer(), new Selectables(scene, entries));
        show.Frames(2);

        // The second Move_Plus comes only two frames after the first and falls within the step
        // delay, so the selection has moved by one, not two.
        selector.Move_Plus();
        show.Frames(2);
        selector.Move_Plus();
        Assert.Equal(1, selector.Selection_List.CurrentSelection);

        // After 40 frames the entries have settled: the current one sits at x 0 and is scaled
        // larger than the next one at x 200. A later Move_Plus then steps at once.
        show.Frames(40);
        Assert.Equal(0f, entries[1].Title.General_Frame.Pos.X, 1);
        Assert.Equal(200f, entries[2].Title.General_Frame.Pos.X, 1);
        Assert.True(entries[1].Title.General_Frame.Scl.X > entries[2].Title.General_Frame.Scl.X);
        selector.Move_Plus();
        Assert.Equal(2, selector.Selection_List.CurrentSelection);
    }

    [Fact]
    public void A_show_builds_participants_from_their_appearance_with_pictures()
    {
        using ShowRunner show = Started();
        GameShow game_show = show.Game_Scene.Game_Show;
        // Match_Level is set before Set_GameShow, so the candidates are built for Intermediate.
        game_show.Match_Level = GameShow.MatchLevel.Intermediate;
        game_show.Set_GameShow(show.Game_Scene, new[] { new MatchMaker(show.Scene_Manager.Player_Manager.Players.FirstOrDefault()) });
        game_show.Take_All_Candidates_Picture(show.Scene_Manager.Graphics_2D);

        Participant candidate = game_show.Candidates[7];
        Appearances looks = candidate.Personal_Info.Appearance;
        string folder = "Game/Characters/Participants/" + candidate.Gender + "/";
        // Assert.Same relies on Load_Texture2D returning the instance already loaded for a path.
        // Asset names count from 1, so a Physique value of 0 loads Body_1.
        Assert.Same(show.Game_Scene.Load_Texture2D(folder + "Body_" + ((int)looks.Physique + 1)), candidate.Physique.Txtr);
        Assert.Same(show.Game_Scene.Load_Texture2D(folder + "Face_" + ((int)looks.Face_Shape + 1)), candidate.Face.Txtr);
        Assert.Contains(candidate.Physique, candidate.Body.Images);
        Assert.Contains(candidate.Picture, candidate.Picture_Frame.Images);
        Assert.NotNull(candidate.Picture.Txtr);
        Assert.Equal("Participants/" + candidate.Gender + "/1/", candidate.Voice.Path);

        // Intermediate: each changed look costs 8 %, each changed interest 15 %, so a candidate's
        // compatibility tells how many of the contestant's interests it still shares.
        PersonalInfo contestant = game_show.Contestant.Personal_Info;
        foreach (Participant each in game_show.Candidates)
        {
            Appearances a = each.Personal_Info.Appearance, c = contestant.Appearance;
            // For example, 2 changed looks and 3 shared interests give 100 - 16 - 15 = 69, so
            // Compatibility is expected to be 0.69. The 4 is the contestant's interest count this
            // formula assumes.
            int looks_changed = new[] { a.Physique != c.Physique, a.Face_Shape != c.Face_Shape, a.Skin_Color != c.Skin_Color, a.Hair_Color != c.Hair_Color, a.Eye_Color != c.Eye_Color }.Count(changed => changed);
            int shared = each.Personal_Info.Interest.Subject.Intersect(contestant.Interest.Subject).Count();
            Assert.Equal(100 - 8 * looks_changed - 15 * (4 - shared), each.Compatibility * 100, 1);
        }
    }

    [Fact]
    public void HostCue_plays_a_host_line_at_the_voice_level()
    {
        using ShowRunner show = Started();
        HostCue cue = show.Game_Scene.Host_Cue;
        // The volume passed in is carried onto the line that was spoken. The last line used is
        // counted from 1 up to the number of MainChitChat lines.
        cue.Say_Next(show.Game_Scene, 0.5f, HostScript.Line.MainChitChat);
        Assert.Equal(0.5f, cue.SpokeLast.Line.Volume);
        Assert.InRange(cue.Get_LastLineUsed(), 1, HostScript.LineCount[(int)HostScript.Line.MainChitChat]);
    }
}
