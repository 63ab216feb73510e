/*
 * Adds the SunBurn splash screen as a layer when the state initializes. Each update then checks
 * SplashScreen.DisplayComplete, and once it is true hides the splash layer and loads the main menu
 * state with the same application.
 */
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Rendering;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Core;

namespace TheTraverse.Intro
{
    class IntroGameState : GameState
    {
        SunBurnSplashScreen SunburnSplash;
        
        public IntroGameState(Application application)
            : base("Introduction", application)
        {
        }

        public override void Initialize()
        {
            this.SunburnSplash = new SunBurnSplashScreen(this, true);
            this.AddLayer(SunburnSplash);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (SplashScreen.DisplayComplete == true)
            {
                this.SunburnSplash.IsVisible = false;
                Application.LoadGameState(new TheTraverse.MainMenu.MainMenuState(Application));
            }
        }
    }
}
