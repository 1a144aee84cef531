/*
 * Tracks up to four local players by controller and drives the gamer-services sign-in flow for
 * them. Update runs its steps in a fixed order: warn about an unplugged controller, finish a
 * sign-in the Guide has just closed, refresh each player's signed-in profile, then open sign-in
 * for the next player who still wants a profile. Every step that opens a Guide dialog checks
 * Guide.IsVisible first and otherwise waits for a later Update. PlayerSigningIn, LastPlayerCount
 * and GettingProfile carry one sign-in attempt from Load_Profile to Check_New_SignIns and
 * No_Profile_Warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace GameFrame
{
    public class PlayerManager
    {
        public bool IsActive;
        
        /// <summary>
        /// Count of signed-in gamers taken when the sign-in panel opens; an unchanged count after
        /// the panel closes means no one signed in.
        /// </summary>
        public int LastPlayerCount;
        public Player Player_1;
        public Player Player_2;
        public Player Player_3;
        public Player Player_4;
        /// <summary>
        /// Player for whom the latest sign-in panel was opened; set by Load_Profile and read by the
        /// completion check and the no-profile callback.
        /// </summary>
        public Player PlayerSigningIn;
        public Player SignedIn;

        public bool NewSignIn;
        /// <summary>
        /// True from when the sign-in panel opens until Check_New_SignIns sees that the Guide has
        /// closed.
        /// </summary>
        public bool GettingProfile;

        /// <summary>
        /// Players in join order. A player who takes a freed slot goes to the end, so list position
        /// need not match slot number.
        /// </summary>
        public List<Player> Players = new List<Player>();


        public PlayerManager()
        {
            IsActive = true;
            LastPlayerCount = 0;
            Player_1 = null;
            Player_2 = null;
            Player_3 = null;
            Player_4 = null;
            NewSignIn = false;
            GettingProfile = false;
        }

        public void Update()
        {
            if (IsActive)
            {
                Check_For_Controllers();
                Check_New_SignIns();
                foreach (Player player in Players)
                {
                    Get_Profile(player);
                }
                Load_Profile();
            }
        }

        public void Check_For_Controllers()
        {
            foreach (Player player in Players)
            {
                // Stops at the first player whose pad is unplugged, so at most one warning opens
                // per Update, shown on that player's controller.
                if (!GamePad.GetState(player.Controller.Index).IsConnected && !Guide.IsVisible)
                {
                    Guide.BeginShowMessageBox(
                        player.Controller.Index,
                        "Controller Disconnected",
                        "Please reconnect controller " + player.Controller.Index.ToString() + " to continue",
                        new string[] { "ok" },
                        0, MessageBoxIcon.Warning, Disconnect_Warning, null);
                    break;
                }
            }
        }

        public void Disconnect_Warning(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
        }

        public void Check_New_SignIns()
        {
            // Sign-in has ended when the Guide has closed. If the count of signed-in gamers is the
            // same as before the Guide opened and no storage was picked for the player, they are
            // asked whether to go on without a profile.
            if (GettingProfile && !Guide.IsVisible)
            {
                if (Gamer.SignedInGamers.Count == LastPlayerCount && PlayerSigningIn.Profile_Storage == null)
                {
                    Guide.BeginShowMessageBox(
                        PlayerSigningIn.Controller.Index,
                        "No Profile",
                        "Some features may be disabled for Controller " + PlayerSigningIn.Controller.Index.ToString() + " if a profile is not selected for it. Do you wish to continue?",
                        new string[] { "Yes", "No" },
                        1, MessageBoxIcon.Warning, No_Profile_Warning, null);
                }
                // Cleared whatever the outcome, so the completion check runs once per sign-in
                // attempt.
                GettingProfile = false;
            }
        }

        public void No_Profile_Warning(IAsyncResult result)
        {
            // Button indexes follow the array passed in: 0 is "Yes", 1 is "No", and the result is
            // null if the box is dismissed. Only "Yes" stops further prompts; any other answer
            // leaves WantsProfile true, so Load_Profile opens sign-in again for this player.
            int? input = Guide.EndShowMessageBox(result);
            if (input == 0)
            {
                PlayerSigningIn.WantsProfile = false;
            }
        }

        /// <summary>
        /// Matches the signed-in gamer whose PlayerIndex equals the player's controller index. A
        /// player who was signed in but no longer matches is treated as signed out: profile and
        /// storage are dropped and WantsProfile is set again, so Load_Profile will prompt them
        /// anew.
        /// </summary>
        public void Get_Profile(Player player)
        {
            bool exists = false;
            foreach (SignedInGamer profile in Gamer.SignedInGamers)
            {
                if (player.Controller.Index == profile.PlayerIndex)
                {
                    player.Profile = profile;
                    exists = true;
                    break;
                }
            }

            if (exists)
            {
                player.SignedIn = true;
            }
            else
            {
                if (player.SignedIn)
                {
                    player.WantsProfile = true;
                    player.Profile_Storage = null;
                    player.NoStorage = false;
                    player.Profile = null;
                }
                player.SignedIn = false;
            }
        }

        public void Load_Profile()
        {
            // Only the first player in list order who wants a profile and is not signed in is
            // chosen; the rest wait for later passes.
            bool is_next = false;
            foreach (Player player in Players)
            {
                if (player.WantsProfile && !player.SignedIn)
                {
                    is_next = true;
                    PlayerSigningIn = player;
                    LastPlayerCount = Gamer.SignedInGamers.Count;
                    break;
                }
            }

            // If the Guide is already showing, PlayerSigningIn is still recorded but the panel
            // opens on a later Update.
            if (is_next && !Guide.IsVisible)
            {
                // One sign-in pane, with local profiles accepted as well as online ones.
                Guide.ShowSignIn(1, false);
                GettingProfile = true;
            }
        }


        public void Add_Player(Controller controller)
        {
            bool is_already_in = false;
            foreach (Player player in Players)
            {
                if (player.Controller.Index == controller.Index)
                {
                    is_already_in = true;
                }
            }

            if (!is_already_in)
            {
                // Slots fill in order 1 to 4, taking the first empty one; when all four are taken
                // the call adds no one.
                if (Player_1 == null)
                {
                    Players.Add(new Player(controller));
                    Players[Players.Count - 1].WantsProfile = true;
                    Player_1 = Players[Players.Count - 1];
                    return;
                }
                if (Player_2 == null)
                {
                    Players.Add(new Player(controller));
                    Players[Players.Count - 1].WantsProfile = true;
                    Player_2 = Players[Players.Count - 1];
                    return;
                }
                if (Player_3 == null)
                {
                    Players.Add(new Player(controller));
                    Players[Players.Count - 1].WantsProfile = true;
                    Player_3 = Players[Players.Count - 1];
                    return;
                }
                if (Player_4 == null)
                {
                    Players.Add(new Player(controller));
                    Players[Players.Count - 1].WantsProfile = true;
                    Player_4 = Players[Players.Count - 1];
                    return;
                }
            }
        }

        /// <summary>
        /// Clears every slot that refers to this player, then drops it from the list; a player
        /// found in neither is ignored.
        /// </summary>
        public void Remove_Player(Player player)
        {
            if (player == Player_1)
            {
                Player_1 = null;
            }
            if (player == Player_2)
            {
                Player_2 = null;
            }
            if (player == Player_3)
            {
                Player_3 = null;
            }
            if (player == Player_4)
            {
                Player_4 = null;
            }
            if (Players.Contains(player))
            {
                Players.Remove(player);
            }
        }
    }

    public class Player
    {
        public Controller Controller;
        public SignedInGamer Profile;
        public StorageDevice Profile_Storage;
        public bool NoStorage;
        public bool SignedIn;
        /// <summary>
        /// While true and not signed in, Load_Profile will open sign-in for this player; set false
        /// when they choose to go on without a profile.
        /// </summary>
        public bool WantsProfile;

        public Player(Controller controller)
        {
            Controller = controller;
            SignedIn = false;
            WantsProfile = true;
            Profile_Storage = null;
            NoStorage = false;
        }
    }
}
