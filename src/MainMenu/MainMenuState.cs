using System;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Physics;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Sessions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;
using TheTraverse.Entities;
using TheTraverse.LoadingScreen;

namespace TheTraverse.MainMenu
{
    /// <summary>
    /// This gamestate represents the title/menu screen, it handles transitioning
    /// to the rest of the game when the user presses the start button
    /// </summary>
    internal class MainMenuState : GameState
    {
        PressStartLayer startLayer;
        MainMenuLayer menuLayer;
        private Skybox skybox;
        /// <summary>
        /// Title camera sits at the origin and slowly swings its target around, giving a drifting
        /// view of the scene.
        /// </summary>
        private TargetCamera3D camera;

        public MainMenuState(Application application)
            : base("Main Menu", application)
        {
        }
        
        /// <summary>
        /// Called once when state is loaded.
        /// </summary>
        public override void Initialize()
        {
            // Create 'Press Start' Layer
            startLayer = new PressStartLayer(this);

            // Create 'Background' Layer
            skybox = new Skybox(this, "Stars01");

            // Add layers to state
            this.AddLayer(skybox);
            // Title scene is added between the skybox and the press-start layer, so layer order
            // sets draw order.
            this.AddLayer(new SunBurnLayer(this, "Content", "Scenes/TitleScene"));
            this.AddLayer(startLayer);

            // Create and submit a camera
            camera = new TargetCamera3D(Application.GraphicsDevice.Viewport.AspectRatio, 1f, 0.1f, 10000f);
            camera.Position = Vector3.Zero;
            // The target starts 1000 units ahead on +Z; Update rotates this point instead of
            // moving the camera.
            camera.TargetPosition = new Vector3(0, 0, 1000f);
            camera.SceneEnvironment = Application.Content.Load<SceneEnvironment>("Environments/TitleSceneEnv");
            // The camera must be submitted to the camera manager, or the scene has nothing to
            // render through.
            SunBurn.GetManager<ICameraManager>().Submit(camera);

            // Sets up an event handler for when the loading of this state has been completed
            LoadingCompleted += delegate { Application.FadeIn(Color.Black, 1.0f); };

            // Sets the event handler for when the session is created
            SunBurn.GetManager<ISessionManager>().SessionCreated += OnSessionCreated;
        }

        /// <summary>
        /// Called once after the main 'Press Start' or 'Press A' appears. 
        /// (Menu layer of Main Menu only, since pressing start takes you
        /// to this point)
        /// </summary>
        public void OnStartPressed()
        {
            // Built only once start is pressed, so the menu does not appear under the press-start
            // prompt.
            menuLayer = new MainMenuLayer(this);
            this.AddLayer(menuLayer);
            menuLayer.StartTrigger();
        }

        /// <summary>
        /// Called once after current session is created. (After user presses start)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSessionCreated(object sender, System.EventArgs e)
        {
            // The fade takes one second, matching the one-second timer below, so the state change
            // happens on a black screen.
            Application.FadeOut(Color.Black, 1.0f);
            Timer.Create(1, false, delegate
            // OnSessionCreated happens as soon as you hit start, this makes sure 
            // the transition has time to complete before jumping to the next state
            {
                // GUI, objects and lights are cleared before the switch so title content does not
                // carry into gameplay.
                SunBurn.GetManager<IGuiManager>().Clear();
                SunBurn.ObjectManager.Unload();
                SunBurn.LightManager.Unload();
                // Gameplay is loaded through LoadingState, which shows a progress screen while
                // gameplay content loads.
                Application.LoadGameState(new Gameplay.GameplayState(this.Application), new LoadingState(Application));
            });
            // Unsubscribed so a later session creation cannot start a second transition.
            SunBurn.GetManager<ISessionManager>().SessionCreated -= OnSessionCreated;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The layer's own Update is called here, so the press-start fade only runs while this
            // state updates it.
            startLayer.Update(gameTime);
            // Rotates the target about an axis tilted about 10 degrees off +Y, at 0.01*pi rad per
            // second, so one turn takes about 200 seconds.
            camera.TargetPosition = Vector3.Transform(camera.TargetPosition, Quaternion.CreateFromAxisAngle(new Vector3(0.17365f, 0.98481f, 0), (float)(Math.PI * 0.01f * gameTime.ElapsedGameTime.TotalSeconds)));
        }
    }
}
