using System;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Sessions;
using Microsoft.Xna.Framework;

namespace TheTraverse.MainMenu
{
	/// <summary>
	/// Handles all objects needed for the "Press Start" title screen
	/// </summary>
	class PressStartLayer : Layer
	{
		/// <summary>
		/// true means colorAmount is rising toward 1, false means it is falling toward 0.
		/// </summary>
		private bool colorDir = true; // Boolean to drive the title color lerp
		private Screen startScreen; // Main screen object for starting GUI
		private Label startLabel, titleLabel; // Main labels for starting GUI (Press Start Label, Main Title)
		private bool started; // Flag for whether player has pressed start
		private Vector2 titleTarget, titleStart; // Vectors controlling the animation of title moving
		/// <summary>
		/// Fade amount, kept within 0..1, used as the Lerp weight toward transparent.
		/// </summary>
		private float colorAmount;

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="state"></param>
		public PressStartLayer(GameState state)
			: base(state)
		{	
			// Initializes members above
			startScreen = new Screen(true, false);
			startScreen.IsVisible = true;
			
			titleLabel = new Label("Fonts/TitleFont", "The Traverse");
			startLabel = new Label("Fonts/TitleFontSmall", "-Press Start-");

			// When passed in as a parameter to a LoadingState, the state will load
			// this content while its loading..provided this content host is implemented
			// correctly
			state.PreLoad(titleLabel);
			// Labels are preloaded so their fonts and sizes exist before OnLoadingCompleted
			// positions them.
			state.PreLoad(startLabel);
			
			// Attach labels to screen
			startScreen.Add(startLabel);
			startScreen.Add(titleLabel);

			// Event handler for when the loading is complete
			state.LoadingCompleted += OnLoadingCompleted;
		}

		/// <summary>
		/// Called when loading is complete. Adds the Start screen to the GUI for rendering purposes
		/// Necessary since we need the size of the current screen to determine
		/// where to place the labels.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoadingCompleted(object sender, EventArgs e)
		{
			// Center title
			titleLabel.X = Application.Graphics.GraphicsDevice.Viewport.Width / 2 - titleLabel.Width / 2;
			// Positioned only after loading because Width and Height need the loaded font.
			titleLabel.Y = Application.Graphics.GraphicsDevice.Viewport.Height / 2 - titleLabel.Height / 2;
			titleStart.Y = titleLabel.Y;
			titleTarget.Y = titleLabel.Y;

			// Title positioning for animation, target title height (this.y) - amount = starter y
			// titles will animate vertically, will depend on main title position
			// Place start label proportionally under title... my attempt at center
			startLabel.X = Application.Graphics.GraphicsDevice.Viewport.Width / 2 - startLabel.Width / 2;
			// Example: title at Y 300 with height 80 puts the start label at 300 + 40 + 20 = 360.
			startLabel.Y = titleLabel.Y + titleLabel.Height / 2 + 20;

			// Add to Gui
			Application.SunBurn.GetManager<IGuiManager>().AddScreen(startScreen);

			// Starts player identification; the first player to log in
			// moves the title screen on to the menu
			ISessionManager sessionManager = Application.SunBurn.GetManager<ISessionManager>();
			// Identification starts only once the title is laid out, so a login cannot arrive
			// before the screen is ready.
			sessionManager.BeginPlayerIdentification();
			sessionManager.PlayerLogin += delegate(object source, IdentifiedPlayerEventArgs p)
				{
					// Identification ends on the first login, so only one player moves the menu
					// on.
					sessionManager.EndPlayerIdentification();
					StartAction();
					((MainMenuState)GameState).OnStartPressed();
				};
			
		}

		/// <summary>
		/// This function oscillates colorAmount between 0 and 1 at rate 'speed'
		/// to give a smooth color fade effect.
		/// </summary>
		private void UpdateColorMod(GameTime time, float speed)
		{
			//If colorDir is set to true, raise the color blend up and turn it
			//off when its above the maximum value.
			if (colorDir)
			{
				colorAmount += speed * (float)time.ElapsedGameTime.TotalSeconds;
				if (colorAmount >= 1)
				{
					//Once we pass the boundary, we set the colorDir to false and remove some juice
					//to account for 'overflow'
					colorDir = false;
					// Same as setting it to 1: any excess past 1 is dropped, not reflected.
					colorAmount -= (colorAmount - 1);
				}
			}
			else
			{
				colorAmount -= speed * (float)time.ElapsedGameTime.TotalSeconds;
				if (colorAmount <= 0)
				{
					//Once we pass the boundary, we set the colorDir to true and remove some juice
					//to account for 'overdraw'+subtraction
					colorDir = true;
					// Reflects the undershoot: -0.05 becomes 0.05, so no part of the step is lost.
					colorAmount = -(colorAmount);
				}
			}
		}

		/// <summary>
		/// Removes press start, moves title to the top of the screen
		/// </summary>
		private void StartAction()
		{
			// Switches Update into fade-out mode; the fade starts from fully visible.
			started = true;
			colorAmount = 0;
			colorDir = true;

			// Ease in title to the top
			Interpolator.Create(titleLabel.Y, 50, 2.0f, InterpolatorScales.Quadratic, (step) => titleLabel.Y = (int)step.Value, (completed) => { });
		}

		/// <summary>
		/// Updated in MainMenuState
		/// </summary>
		/// <param name="gameTime"></param>
		public void Update(GameTime gameTime)
		{
			// Update labels for fade effect
			if (!started)
			{
				// Pulses at one cycle per second each way while waiting for start.
				UpdateColorMod(gameTime, 1.0f);
				startLabel.TextColor = Color.Lerp(Color.LightGray, Color.Transparent, colorAmount);
			}
			else
			{
				// After start the fade runs once at double speed; it stops when the rise reaches
				// 1, leaving the label transparent.
				if (colorDir)
				{
					UpdateColorMod(gameTime, 2.0f);
					startLabel.TextColor = Color.Lerp(Color.White, Color.Transparent, colorAmount);
				}
			}
		}
	}
}
