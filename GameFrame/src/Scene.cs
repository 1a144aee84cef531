/*
 * Base class for a game scene. The constructor takes the SceneManager's shared screen, controller,
 * player and storage managers, creates the scene's own camera, time manager and three event
 * managers, and then calls the overridable Load. Each frame, Update advances time and then runs
 * the input, collision and general event managers in that order. Scenes join and leave a
 * SceneManager through its queues, and assets load through the game's shared content manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements.Collisions;

namespace GameFrame
{
    public class Scene
    {
        public bool IsActive;

        public string ID;

        public SceneManager Scene_Manager;

        /// <summary>
        /// SystemScreen is the manager's shared camera, while SceneScreen is created for each
        /// scene.
        /// </summary>
        public Camera SystemScreen;
        public Camera SceneScreen;

        public PlayerManager Player_Manager;
        public ControllerManager Controller_Manager;
        /// <summary>
        /// The same list object as the player manager's, so changes made there show here.
        /// </summary>
        public List<Player> Players;

        public StorageManager Storage_Manager;

        /// <summary>
        /// Each scene has its own time manager built on the shared game time data, so dt() is per
        /// scene.
        /// </summary>
        public TimeManager Time_Manager;

        public Layer Scene_Layer = new Layer();

        public List<Camera> Cameras = new List<Camera>();
        public List<Layer> Layers = new List<Layer>();

        public EventManager Event_Manager;
        public EventManager Input_Manager;
        public EventManager Collision_Manager;

        public bool Input_Active;
        public bool AI_Active;
        public bool Logic_Active;

        public bool Collision_Active;

        public bool Animations_Active;
        public bool Graphics_2D_Active;
        public bool Graphics_3D_Active;

        public bool Sound_Active;
        public bool Music_Active;
        
        public bool ForceFeedback_Active;

        public Scene(SceneManager scene_manager, string id)
        {
            this.IsActive = true;
            this.ID = id;

            this.Scene_Manager = scene_manager;

            this.SystemScreen = scene_manager.SystemScreen;
            this.SceneScreen = new Camera();

            this.Controller_Manager = scene_manager.Controller_Manager;
            this.Player_Manager = scene_manager.Player_Manager;
            this.Players = scene_manager.Player_Manager.Players;

            this.Storage_Manager = scene_manager.Storage_Manager;
            this.Time_Manager = new TimeManager(scene_manager.Game_Data.Time);

            this.Event_Manager = new EventManager();
            this.Input_Manager = new EventManager();
            this.Collision_Manager = new EventManager();

            // All subsystem switches start on.
            this.Input_Active = true;
            this.AI_Active = true;
            this.Logic_Active = true;

            this.Collision_Active = true;

            this.Animations_Active = true;
            this.Graphics_2D_Active = true;
            this.Graphics_3D_Active = true;

            this.Sound_Active = true;
            this.Music_Active = true;
            
            this.ForceFeedback_Active = true;

            // Load is virtual and runs inside the base constructor, so a derived scene's override
            // runs before the derived constructor body. Fields set in that body are not yet
            // assigned, though field initializers have already run.
            this.Load();
        }
        /// <summary>
        /// The order is time first, then input, collision and general events. An override that
        /// skips base.Update stops all four.
        /// </summary>
        public virtual void Update()
        {
            this.Time_Manager.Update();
            this.Input_Manager.Update();
            this.Collision_Manager.Update();
            this.Event_Manager.Update();
        }
        public float dt()
        {
            return this.Time_Manager.DeltaTime;
        }
        public void Add_to_Manager(SceneManager manager)
        {
            // Only Scenes is checked for membership. The manager adds the scene in its Update,
            // after all current scenes have updated.
            if (!manager.Scenes.Contains(this))
            {
                manager.Scenes_to_Add.Add(this);
            }
        }
        public void Remove_From_Manager(SceneManager manager)
        {
            manager.Scenes_to_Remove.Add(this);
        }
        /// <summary>
        /// Play and Pause only set IsActive, and Update in this class does not read it.
        /// </summary>
        public void Play()
        {
            this.IsActive = true;
        }
        public void Pause()
        {
            this.IsActive = false;
        }
        public void Add_Camera(Camera camera)
        {
            if (!this.Cameras.Contains(camera))
            {
                this.Cameras.Add(camera);
            }
        }
        public void Remove_Camera(Camera camera)
        {
            this.Cameras.Remove(camera);
        }
        public void Add_Layer(Layer layer)
        {
            if (!this.Layers.Contains(layer))
            {
                this.Layers.Add(layer);
            }
        }
        public void Remove_Layer(Layer layer)
        {
            this.Layers.Remove(layer);
        }

        /// <summary>
        /// Content names go to the shared XNA ContentManager, which caches by asset name, so
        /// repeated loads return the same instance.
        /// </summary>
        public Texture2D Load_Texture2D(string content)
        {
            return this.Scene_Manager.Game_Data.Content_Manager.Load<Texture2D>(content);
        }
        public Model Load_Model(string content)
        {
            return this.Scene_Manager.Game_Data.Content_Manager.Load<Model>(content);
        }
        public SoundEffect Load_Sound(string content)
        {
            return this.Scene_Manager.Game_Data.Content_Manager.Load<SoundEffect>(content);
        }
        public Song Load_Song(string content)
        {
            return this.Scene_Manager.Game_Data.Content_Manager.Load<Song>(content);
        }

        public virtual void Load() { }
    }
}
