// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (Xbox Live sign-in, message boxes
// and the marketplace), which MonoGame does not have. Only the members the game calls. No screen
// is ever shown: IsVisible stays false, a message box completes at once with its default button,
// sign-in makes a local profile "Player N" for each connected pad, and nothing can be bought, so
// the game stays in trial mode unless a test sets IsTrialMode itself.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class Gamer
    {
        public string Gamertag;

        public static List<SignedInGamer> SignedInGamers = new List<SignedInGamer>();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent = true;
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex;
        public GamerPrivileges Privileges = new GamerPrivileges();
    }

    public static class Guide
    {
        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).IsConnected && !Gamer.SignedInGamers.Exists(g => g.PlayerIndex == index))
                {
                    Gamer.SignedInGamers.Add(new SignedInGamer { Gamertag = "Player " + ((int)index + 1), PlayerIndex = index });
                }
            }
        }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Complete(focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((GuideResult)result).Value;
        }

        /// <summary>
        /// Picks a storage device over a folder on disk (StorageDevice.Root).
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Value;
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult { Value = value, AsyncState = state };
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        class GuideResult : IAsyncResult
        {
            public object Value;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }
}
