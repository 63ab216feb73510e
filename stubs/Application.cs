// Stand-in for the game framework's application core (Indiefreaks.Xna.Core) over MonoGame: game states, managers, timers and fades.
using System.Collections.Generic;
using System.Linq;
using Indiefreaks.Xna.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;

namespace Indiefreaks.Xna.Core
{
	/// <summary>
	/// The renderers the application can create.
	/// </summary>
	public enum Renderers { LightPrePass }

	/// <summary>
	/// Game that runs the current game state, the SunBurn managers, timers, interpolators and a screen fade.
	/// </summary>
	public class Application : Game
	{
		internal readonly List<Timer> Timers = new List<Timer>();
		internal readonly List<Interpolator> Interpolators = new List<Interpolator>();
		private GameState currentState;
		private SpriteBatch spriteBatch;
		private Texture2D blank;
		private Color fadeColor;
		private float fadeFrom, fadeTo, fadeSeconds, fadeTime;

		public Application(string title, string contentRoot)
		{
			Instance = this;
			Graphics = new GraphicsDeviceManager(this);
			Graphics.GraphicsProfile = GraphicsProfile.HiDef;
			Content = ContentManager = new SceneContentManager(Services, contentRoot);
			Window.Title = title;
			Input = new InputManager();
			SunBurn = new SunBurnSystem();
		}

		public static Application Instance { get; private set; }
		public static GraphicsDeviceManager Graphics { get; private set; }
		public static ContentManager ContentManager { get; private set; }
		public static SunBurnSystem SunBurn { get; private set; }
		public InputManager Input { get; private set; }

		/// <summary>
		/// The state that is updated and drawn each frame.
		/// </summary>
		internal GameState CurrentState
		{
			get { return currentState; }
			set
			{
				currentState = value;
				// A new state ends the fade of the one before it.
				fadeSeconds = 0;
			}
		}

		protected override void Initialize()
		{
			InitializeSunBurn();
			base.Initialize();
		}

		protected virtual void InitializeSunBurn()
		{
			CreateRenderer(Renderers.LightPrePass);
		}

		/// <summary>
		/// Registers the object, light and camera managers after the ones already added.
		/// </summary>
		protected void CreateRenderer(Renderers renderer)
		{
			SunBurn.ObjectManager = new ObjectManager(SunBurn);
			SunBurn.LightManager = new LightManager(SunBurn);
			SunBurn.AddManager(SunBurn.ObjectManager);
			SunBurn.AddManager(SunBurn.LightManager);
			SunBurn.AddManager(new Indiefreaks.Xna.Rendering.Camera.CameraManager(SunBurn));
		}

		public void LoadGameState(GameState gameState)
		{
			CurrentState = gameState;
			gameState.Prepare();
		}

		/// <summary>
		/// Shows the loading state, which loads the given state once it has been drawn.
		/// </summary>
		public void LoadGameState(GameState gameState, LoadingGameState loadingGameState)
		{
			LoadGameState(loadingGameState);
			loadingGameState.Target = gameState;
		}

		public void FadeIn(Color color, float seconds)
		{
			Fade(color, 1f, 0f, seconds);
		}

		public void FadeOut(Color color, float seconds)
		{
			Fade(color, 0f, 1f, seconds);
		}

		private void Fade(Color color, float from, float to, float seconds)
		{
			fadeColor = color;
			fadeFrom = from;
			fadeTo = to;
			fadeSeconds = seconds;
			fadeTime = 0;
		}

		protected override void Update(GameTime gameTime)
		{
			float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
			Input.Update();
			foreach (Timer timer in Timers.ToArray())
				timer.Update(seconds);
			foreach (Interpolator interpolator in Interpolators.ToArray())
				interpolator.Update(seconds);
			if (CurrentState != null)
				CurrentState.Update(gameTime);
			SunBurn.Update(gameTime);
			fadeTime += seconds;
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.Black);
			if (CurrentState != null)
				CurrentState.Draw(gameTime);
			SunBurn.Draw(gameTime);
			if (fadeSeconds > 0)
			{
				if (spriteBatch == null)
				{
					spriteBatch = new SpriteBatch(GraphicsDevice);
					blank = new Texture2D(GraphicsDevice, 1, 1);
					blank.SetData(new[] { Color.White });
				}
				float alpha = MathHelper.Lerp(fadeFrom, fadeTo, MathHelper.Clamp(fadeTime / fadeSeconds, 0, 1));
				spriteBatch.Begin();
				spriteBatch.Draw(blank, GraphicsDevice.Viewport.Bounds, fadeColor * alpha);
				spriteBatch.End();
			}
			base.Draw(gameTime);
		}
	}

	/// <summary>
	/// The managers of the application, updated and drawn in the order they were added.
	/// </summary>
	public class SunBurnSystem
	{
		private readonly List<Manager> managers = new List<Manager>();

		public ObjectManager ObjectManager { get; internal set; }
		public LightManager LightManager { get; internal set; }

		public void AddManager(Manager manager)
		{
			managers.Add(manager);
		}

		public T GetManager<T>() where T : class
		{
			return GetManager<T>(false);
		}

		public T GetManager<T>(bool required) where T : class
		{
			T manager = managers.OfType<T>().FirstOrDefault();
			if (manager == null && required)
				throw new KeyNotFoundException(typeof(T).Name + " is not registered");
			return manager;
		}

		internal void Update(GameTime gameTime)
		{
			foreach (Manager manager in managers)
				manager.Update(gameTime);
		}

		internal void Draw(GameTime gameTime)
		{
			foreach (Manager manager in managers)
				manager.Draw(gameTime);
		}
	}

	/// <summary>
	/// Content manager that answers engine scene environments, which are not built here, with a default one.
	/// </summary>
	internal class SceneContentManager : ContentManager
	{
		public SceneContentManager(GameServiceContainer services, string rootDirectory)
			: base(services, rootDirectory)
		{
		}

		public override T Load<T>(string assetName)
		{
			if (typeof(T) == typeof(SceneEnvironment))
				return (T)(object)new SceneEnvironment();
			return base.Load<T>(assetName);
		}
	}
}
