using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace GameFrame
{
    /// <summary>
    /// Asks player 1 for the general storage device and, unless NoProfileStorage is set, each
    /// signed-in player for a profile device. Saves go to the current container of the general
    /// device as XML. NoGeneralStorage stops the general device from being asked for again.
    /// </summary>
    public class StorageManager
    {
        public bool IsActive;

        public StorageDevice General_Storage;
        public bool NoGeneralStorage;
        public bool NoProfileStorage;

        PlayerManager Player_Manager;

        string Container = "";

        public StorageManager(ControllerManager controller_manager, PlayerManager player_manager)
        {
            IsActive = true;
            Player_Manager = player_manager;
        }

        /// <summary>
        /// A device that is pulled out is dropped, so it is asked for again.
        /// </summary>
        public void Update()
        {
            if (IsActive)
            {
                if (General_Storage != null && !General_Storage.IsConnected)
                {
                    General_Storage = null;
                }

                if (General_Storage == null && !NoGeneralStorage && Player_Manager.Player_1 != null)
                {
                    Guide.BeginShowStorageDeviceSelector(Player_Manager.Player_1.Controller.Index, General_Selected, null);
                }

                if (!NoProfileStorage)
                {
                    foreach (Player player in Player_Manager.Players)
                    {
                        if (player.SignedIn && player.Profile_Storage == null && !player.NoStorage)
                        {
                            Guide.BeginShowStorageDeviceSelector(player.Controller.Index, Profile_Selected, player);
                        }
                    }
                }
            }
        }

        void General_Selected(IAsyncResult result)
        {
            General_Storage = Guide.EndShowStorageDeviceSelector(result);
            NoGeneralStorage = General_Storage == null;
        }

        void Profile_Selected(IAsyncResult result)
        {
            Player player = (Player)result.AsyncState;
            player.Profile_Storage = Guide.EndShowStorageDeviceSelector(result);
            player.NoStorage = player.Profile_Storage == null;
        }

        public void Set_Container(string name)
        {
            Container = name;
        }

        string Get_Path(string name)
        {
            using (StorageContainer container = General_Storage.OpenContainer(Container))
            {
                return Path.Combine(container.Path, name);
            }
        }

        public bool File_Exists(string name)
        {
            return General_Storage != null && File.Exists(Get_Path(name));
        }

        /// <summary>
        /// Null when there is no device or no such file.
        /// </summary>
        public object Load(Type type, string name)
        {
            if (!File_Exists(name))
            {
                return null;
            }
            using (FileStream stream = File.OpenRead(Get_Path(name)))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        /// <summary>
        /// Nothing is written when there is no device.
        /// </summary>
        public void Save(SavedData data, Type type, string name)
        {
            if (General_Storage != null)
            {
                using (FileStream stream = File.Create(Get_Path(name)))
                {
                    new XmlSerializer(type).Serialize(stream, data);
                }
            }
        }
    }
}
