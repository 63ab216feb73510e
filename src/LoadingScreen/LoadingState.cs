using System;
using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TheTraverse.LoadingScreen
{
	/// <summary>
	/// This gamestate will be used as the transition point between other game states.  When any
	/// GameState has a need of loading other content, this GameState will be pushed as the next
	/// state with the option to pass additional preload callbacks that will be executed by the
	/// LoadingGameState repeatedly until all the content and layers have been loaded.
	/// this is handled by jumping into the next state once the Loading is complete.
	/// </summary>
	internal class LoadingState : LoadingGameState
	{        
		/// <summary>
		/// Kept within 0..2pi by subtracting a full turn in Draw.
		/// </summary>
		private float swirlRotation; // The scalar used to represent rotation of the loading swirl
        private SpriteBatch spritebatch; // spritebatch required to draw to the screen
        private Texture2D swirlTex; // Swirl Texture
        private SpriteFont loadingFont; // Font from loading screen
        private Vector2 labelPosition; // Position on the screen
        public LoadingState(Application app)
            : base("Loading", app)
        {
        }

        public override void Initialize()
        {
            spritebatch = new SpriteBatch(Application.GraphicsDevice);
            swirlTex = Application.ContentManager.Load<Texture2D>("Textures/UI/LoadSwirl");
            loadingFont = Application.ContentManager.Load<SpriteFont>("Fonts/TitleFontSmall");

            // Center it on screen
            labelPosition = new Vector2(Application.GraphicsDevice.Viewport.TitleSafeArea.Left + swirlTex.Width / 2f,
                (Application.GraphicsDevice.Viewport.TitleSafeArea.Bottom - swirlTex.Height / 2f) * 2);
        }

        protected override void OnGameStateLoadingCompleted(object sender, System.EventArgs e)
        {
            base.OnGameStateLoadingCompleted(sender, e);
        }

        public override void Draw(GameTime gameTime)
        {
            // One full turn per second: 2pi radians times the elapsed seconds.
            swirlRotation += MathHelper.TwoPi * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Wrapping keeps the angle small so float precision does not drift over a long load.
            if (swirlRotation > MathHelper.TwoPi)
                swirlRotation -= MathHelper.TwoPi;
            Application.GraphicsDevice.Clear(Color.Black);
            // Y is halved for the whole batch, so positions and text scale are doubled on Y below
            // to compensate.
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null,
				Matrix.CreateScale(new Vector3(1,0.5f,1)));
            
            //Draw swirl, rotating, at position 1/2 (w/h) above text
            
            spritebatch.Draw(swirlTex, labelPosition, null, Color.White, swirlRotation,
                new Vector2(swirlTex.Width / 2f, swirlTex.Height / 2f), 1f, SpriteEffects.FlipHorizontally, 0);
            
            // "Loading" Label, same position, buffer of 10 px, static
            spritebatch.DrawString(loadingFont, "Loading...", 
                new Vector2(labelPosition.X + swirlTex.Width / 2f + 10, labelPosition.Y), 
                Color.White, 0, Vector2.Zero, new Vector2(1f,2f),
                SpriteEffects.None, 0);
            spritebatch.End();
            // Base draw is called last, after the loading graphics are drawn.
            base.Draw(gameTime);
        }
	}
}
