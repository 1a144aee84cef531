/*
 * Walks the tutorial and ratings screens from the main menu, reading their private selector and
 * list fields by reflection to check the selection and what the ratings list draws. The ratings
 * test writes a RatingsData record for Player 1 into a fresh temporary root before the game
 * starts, so the screen has that record to show.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Menus;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class TutorialRatingsTests
{
    /// <summary>
    /// Presses the button the given number of times, one selector step (0.5 s) apart.
    /// </summary>
    static void Step(ShowRunner show, VirtualPad pad, Buttons button, int times)
    {
        // Forty frames between presses keep each press outside the selector's step delay, so each
        // one moves a single entry.
        for (int i = 0; i < times; i++)
        {
            show.Press(pad, button);
            show.Frames(40);
        }
    }

    static T Field<T>(object menu, string name)
    {
        // Only non-public instance fields are searched; an unknown name makes GetField return null
        // and this call throw.
        return (T)menu.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
    }

    [Fact]
    public void Tutorial_pages_through_its_topics_and_B_returns_to_main()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        // Three steps right select the tutorial entry.
        Step(show, pad, Buttons.DPadRight, 3);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.Tutorial);
        show.Frames(220);
        Selectables topics = Field<Selector>(show.Scene_Manager.Find_Scene("TutorialMenu"), "Main_Selector").Selection_List;
        Assert.Equal(0, topics.CurrentSelection);

        Step(show, pad, Buttons.DPadRight, 1);
        Assert.Equal(1, topics.CurrentSelection);
        Step(show, pad, Buttons.DPadLeft, 2);
        // From topic 1, two steps left go to 0 and then wrap around to the last topic, 9, so there
        // are ten topics.
        Assert.Equal(9, topics.CurrentSelection);
        show.Screenshot("tutorial");

        show.Press(pad, Buttons.B);
        show.Until_Mode(GameScene.GameModes.Main);
    }

    [Fact]
    public void Ratings_shows_the_signed_in_players_saved_record_and_B_returns_to_main()
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "Ratings"));
        using (FileStream file = File.Create(Path.Combine(root, "Ratings", "Player 1")))
        {
            // The record is written as XML under Ratings, with the signed-in player's name as the
            // file name.
            new XmlSerializer(typeof(RatingsData)).Serialize(file, new RatingsData { GamerTag = "Player 1", Winnings = 1250, MatchSuccess = 0.75f, MatchesMade = 4, PerfectMatches = 1 });
        }

        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad, root);
        // Two steps right select the ratings entry.
        Step(show, pad, Buttons.DPadRight, 2);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.Ratings);
        show.Frames(160);
        show.Screenshot("ratings");

        // After the five labels: "Player 1", "$1250", "75%", "4", "1", one glyph per character.
        GuiAction list = Field<GuiAction>(show.Scene_Manager.Find_Scene("RatingsMenu"), "Ratings_List");
        Assert.Equal(new[] { 8, 5, 3, 1, 1 }, list.Img.Frames.Skip(5).Select(text => text.Images.Count));
        // PoppedIn confirms the list has finished animating in.
        Assert.True(list.PoppedIn);
        // The container is back on "Saved Data", where the settings are.
        Assert.True(show.Scene_Manager.Storage_Manager.File_Exists("Settings"));

        show.Press(pad, Buttons.B);
        show.Until_Mode(GameScene.GameModes.Main);
    }
}
