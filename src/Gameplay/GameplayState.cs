using System;
using System.Text;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Sessions;
using Indiefreaks.Xna.Physics;
using Indiefreaks.Xna.Logic;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TheTraverse.Entities;
using Microsoft.Xna.Framework.Input;

namespace TheTraverse.Gameplay
{
    /// <summary>
    /// The state where the player flies the ship; it builds the scene and reads keyboard input.
    /// </summary>
    class GameplayState : GameState
    {
        private StarshipData playerShipData;
        private Starship playerShip;
        private Skybox skybox;
        private ChaseCamera3D playerCamera;

        public GameplayState(Application app)
            : base("Gameplay", app)
        {
        }

        /// <summary>
        /// Called once when state is loaded.
        /// </summary>
        public override void Initialize()
        {

        }

        /// <summary>
        /// Called every time a state is loaded.
        /// </summary>
        public override void Load()
        {
            // Load runs each time the state loads, so everything below is rebuilt every time.
            base.Load();

            // Create background layer
            skybox = new Skybox(this, "Stars01");

            // Create BackgroundScene Layer
            this.AddLayer(skybox);
            this.AddLayer(new SunBurnLayer(this, "Content", "Scenes/TitleScene"));

            // Create and initialize the player ship
            // This would normally be done by a data manager, not hardcoded
            playerShipData = new StarshipData();
            playerShipData.name = new System.Text.StringBuilder("Avatar-class Fighter");
            playerShipData.renderModel = Application.ContentManager.Load<Model>("Meshes/Starships/testship");
            // pi/2 radians is a 90 degree turn per second at full rudder.
            playerShipData.MaxYaw = MathHelper.PiOver2; // 90 degrees in radians per second
            playerShipData.MaxThrust = 20f;
            playerShipData.Mass = 20f;
            playerShipData.BaseDrag = 0.01f;
            
            // Create and submit the player ship
            playerShip = new Starship(playerShipData);
            // The ship is submitted before the camera that targets it.
            SunBurn.ObjectManager.Submit(playerShip);

            // Create and submit the player's camera
            playerCamera = new ChaseCamera3D(Application.GraphicsDevice.Viewport.AspectRatio, 1f, 0.01f, 10000f);
            playerCamera.TargetEntity = playerShip;
            playerCamera.DesiredPositionOffset = new Vector3(0.0f, 5.0f, -15.0f);
            // Camera sits 5 up and 15 behind the ship and looks at a point 100 ahead of it.
            playerCamera.TargetPositionOffset = new Vector3(0.0f, 0.0f, 100.0f);
            playerCamera.SceneEnvironment = Application.Content.Load<SceneEnvironment>("Environments/TitleSceneEnv");
            // Reset snaps the camera to its offset so the first frame does not swing in from the
            // origin.
            playerCamera.Reset();
            SunBurn.GetManager<ICameraManager>().Submit(playerCamera);
        }

        /// <summary>
        /// Fixed-timestep update function
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);



            // Handle player input
            PlayerInput input = SessionManager.CurrentSession.PlayerOne.Input;
            // Back button or Escape exits the whole application, not just this state.
            if (input.Buttons.Back.IsPressed || input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.Escape))
                Application.Exit();

            // Use W and S to throttle up/down
            // Thrust constantly updated with Newtonian physics
            if (input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.W))
                playerShip.Throttle += .1f;
            else if (input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.S))
                playerShip.Throttle -= .1f;

            // Use A and D to steer left/right
            if (input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.A))
                playerShip.Rudder = -1.0f;
            else if (input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.D))
                playerShip.Rudder = 1.0f;
            else if (input.KeyboardMouseState.KeyboardState.IsKeyUp(Keys.A) && input.KeyboardMouseState.KeyboardState.IsKeyUp(Keys.D))
                playerShip.Rudder = 0;
        }
    }
}
