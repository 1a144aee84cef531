/*
 * Owns the game-wide services and the list of running scenes. The constructor creates the shared
 * managers, game data, system camera and renderers that each Scene picks up. Update stores the
 * frame's GameTime and updates controllers. Unless the Guide overlay is showing, it then updates
 * players, storage and every scene before applying queued scene additions and removals. Its own
 * event manager runs every frame regardless. Render advances 2D animations only when the Guide is
 * hidden but always draws graphics and runs audio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using GameFrame;
using GameFrame.Nodes.Devices;
using GameFrame.Renderers;
using GameFrame.Nodes.Elements;

namespace GameFrame
{
    public class SceneManager
    {
        public delegate void ExitGame();

        public ControllerManager Controller_Manager;
        public PlayerManager Player_Manager;
        public StorageManager Storage_Manager;
        public EventManager Event_Manager;

        public GameData Game_Data;

        public List<SceneData> Scene_Data;
        public List<Scene> Scenes_to_Add;
        public List<Scene> Scenes_to_Remove;
        public List<Scene> Scenes;
        public List<Type> SceneTypes;

        public Camera SystemScreen;

        public Animations2DRenderer Animations_2D;
        public Graphics2DRenderer Graphics_2D;
        public AudioRenderer Audio;

        public ExitGame Exit_Game;

        public float[] BlmSettings;

        public SceneManager(Game game)
        {
            this.Controller_Manager = new ControllerManager();
            this.Player_Manager = new PlayerManager();
            this.Event_Manager = new EventManager();
            this.Scene_Data = new List<SceneData>();
            this.Scenes_to_Add = new List<Scene>();
            this.Scenes_to_Remove = new List<Scene>();
            this.Scenes = new List<Scene>();
            this.SceneTypes = new List<Type>();
            this.SystemScreen = new Camera();
            this.BlmSettings = new float[6];

            // Built after the controller and player managers, which it takes as arguments.
            this.Storage_Manager = new StorageManager(this.Controller_Manager, this.Player_Manager);
            this.Game_Data = new GameData(game);
            // Bound to Game.Exit so code holding the manager can quit the game.
            this.Exit_Game = game.Exit;

            // The renderers receive this only after every other field has been assigned.
            this.Animations_2D = new Animations2DRenderer(this);
            this.Graphics_2D = new Graphics2DRenderer(this);
            this.Audio = new AudioRenderer(this);
        }
        /// <summary>
        /// Copies the system camera's screen size into the back buffer and applies it. Call this
        /// after changing SystemScreen.Screen.
        /// </summary>
        public void Update_Settings()
        {
            this.Game_Data.GraphDev_Manager.PreferredBackBufferWidth = this.SystemScreen.Screen.Width;
            this.Game_Data.GraphDev_Manager.PreferredBackBufferHeight = this.SystemScreen.Screen.Height;
            this.Game_Data.GraphDev_Manager.ApplyChanges();
        }
        /// <summary>
        /// Returns the first match in Scenes, or null. Scenes still waiting in Scenes_to_Add are
        /// not found.
        /// </summary>
        public Scene Find_Scene(string id)
        {
            foreach (Scene scene in this.Scenes)
            {
                if (scene.ID == id)
                {
                    return scene;
                }
            }
            return null;
        }
        public void Add_Scene(Scene scene)
        {
            // Queued without a duplicate check. The scene joins Scenes at the end of the next
            // unpaused Update.
            this.Scenes_to_Add.Add(scene);
        }
        /// <summary>
        /// Disposes the scene through Tool, which queues it in Scenes_to_Remove.
        /// </summary>
        public void Remove_Scene(Scene scene)
        {
            Tool.Dispose(scene);
        }
        /// <summary>
        /// Disposes every scene with this ID, not just the first.
        /// </summary>
        public void Remove_Scene(string id)
        {
            foreach (Scene scene in this.Scenes)
            {
                if (scene.ID == id)
                {
                    Tool.Dispose(scene);
                }
            }
        }
        /// <summary>
        /// Affects every scene with the ID in Scenes. Scenes still queued for adding are not
        /// reached.
        /// </summary>
        public void Play_Scene(string id)
        {
            foreach (Scene scene in this.Scenes)
            {
                if (scene.ID == id)
                {
                    scene.IsActive = true;
                }
            }
        }
        /// <summary>
        /// Only a scene already in Scenes is changed.
        /// </summary>
        public void Play_Scene(Scene scene)
        {
            if (this.Scenes.Contains(scene))
            {
                scene.IsActive = true;
            }
        }
        public void Pause_Scene(string id)
        {
            foreach (Scene scene in this.Scenes)
            {
                if (scene.ID == id)
                {
                    scene.IsActive = false;
                }
            }
        }
        public void Pause_Scene(Scene scene)
        {
            if (this.Scenes.Contains(scene))
            {
                scene.IsActive = false;
            }
        }

        public void Update(GameTime game_time)
        {
            // Stored in the shared time data that each scene's TimeManager was built with.
            this.Game_Data.Time.Game_Time = game_time;
            this.Controller_Manager.Update();
            // While the Guide is visible, scene updates and scene queue changes are suspended, but
            // controllers and the global event manager still update.
            if (!Guide.IsVisible)
            {
                this.Player_Manager.Update();
                this.Storage_Manager.Update();

                foreach (Scene scene in this.Scenes)
                {
                    scene.Update();
                }

                // Additions are applied after all current scenes update, then removals, so a scene
                // added and removed in the same frame ends up absent.
                foreach (Scene scene in this.Scenes_to_Add)
                {
                    this.Scenes.Add(scene);
                }
                this.Scenes_to_Add.Clear();

                foreach (Scene scene in this.Scenes_to_Remove)
                {
                    this.Scenes.Remove(scene);
                }
                this.Scenes_to_Remove.Clear();
            }
            this.Event_Manager.Update();
        }
        public void Render()
        {
            if (!Guide.IsVisible)
            {
                this.Animations_2D.Render(this);
            }
            this.Graphics_2D.Render(this);
            this.Audio.Render(this);
        }
    }
}
