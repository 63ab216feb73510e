using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Sessions.Local;
using Indiefreaks.Xna.Physics;
using  TheTraverse.Intro;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Effects;
using Microsoft.Xna.Framework.Content;

namespace TheTraverse
{
	/// <summary>
	/// This application class represents the core game engine
	/// </summary>
	public class TraverseApplication : Application
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public TraverseApplication()
			: base("The Traverse", "Content")
		{
		}

		/// <summary>
		/// SunBurn offers the option to setup the engine management classes after invoking the Initialize
		/// method of the core, so we can add our own managers classes if we need to.
		/// </summary>
		protected override void InitializeSunBurn()
		{
			// Managers are added before CreateRenderer; code elsewhere reaches them through
			// GetManager.
			SunBurn.AddManager(new SunBurnEditor(SunBurn));
			SunBurn.AddManager(new LocalSessionManager(SunBurn));
			SunBurn.AddManager(new GuiManager(SunBurn));
			SunBurn.AddManager(new BEPUPhysicsManager(SunBurn));
			// Detail is set before the renderer is created so it can use these settings.
			SunBurnSystemPreferences.EffectDetail = DetailPreference.High;
			SunBurnSystemPreferences.LightingDetail = DetailPreference.High;
			SunBurnSystemPreferences.ShadowDetail = DetailPreference.High;
			
			// Create the lighting and rendering system
			CreateRenderer(Renderers.LightPrePass);
		}

		/// <summary>
		/// Called once when the application is first loaded. This is a good location to
		/// add any pertinent content like SunBurn LightingSystem managers an of their
		/// custom extended classes.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			//Inform the player manager which player we want to use
			PlayerInput playerInput = Input.GetPlayerInput(Microsoft.Xna.Framework.PlayerIndex.One);

			// Lets the game know that the player is using a keyboard and mouse.
			// For xbox controllers we'll have to change this to false
			playerInput.UseKeyboardMouseInput = true;
			// The keyboard and mouse scheme needs a visible cursor.
			IsMouseVisible = true;

			// The intro state is the first state; it moves on to the main menu.
			LoadGameState(new IntroGameState(this));
		}

		/// <summary>
		/// This custom event handler is called once, after the Initialize method returns,
		/// it gives you the facility to do any additional loading as needed after the
		/// game engine is done initializing.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();
		}
	}
}
