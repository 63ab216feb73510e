// Stand-in for the game framework's game states, layers and content hosts (Indiefreaks.Xna.Core).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Indiefreaks.Xna.Core
{
	/// <summary>
	/// An object whose content is loaded through a catalogue.
	/// </summary>
	public interface IContentHost
	{
		void LoadContent(IContentCatalogue catalogue, ContentManager manager);
		void UnloadContent(IContentCatalogue catalogue);
	}

	/// <summary>
	/// Loads the content of the hosts added to it.
	/// </summary>
	public interface IContentCatalogue
	{
		void Add(IContentHost host);
	}

	internal class ContentCatalogue : IContentCatalogue
	{
		private readonly ContentManager manager;

		public ContentCatalogue(ContentManager manager)
		{
			this.manager = manager;
		}

		public void Add(IContentHost host)
		{
			host.LoadContent(this, manager);
		}
	}

	/// <summary>
	/// A drawable part of a game state.
	/// </summary>
	public class Layer
	{
		public Layer(GameState gameState)
		{
			GameState = gameState;
			IsVisible = true;
		}

		public GameState GameState { get; private set; }
		public bool IsVisible { get; set; }

		public virtual void Draw(GameTime gameTime)
		{
		}
	}

	/// <summary>
	/// A screen of the game with its layers and the content it loads.
	/// </summary>
	public class GameState
	{
		private readonly List<Layer> layers = new List<Layer>();
		private readonly List<IContentHost> preloads = new List<IContentHost>();
		private bool initialized;

		public GameState(string name, Application application)
		{
			Application = application;
			Content = new ContentCatalogue(Application.ContentManager);
		}

		public event EventHandler LoadingCompleted;

		public Application Application { get; private set; }
		public IContentCatalogue Content { get; private set; }

		public SunBurnSystem SunBurn
		{
			get { return Application.SunBurn; }
		}

		public virtual void Initialize()
		{
		}

		public virtual void Load()
		{
		}

		public virtual void Update(GameTime gameTime)
		{
		}

		public virtual void Draw(GameTime gameTime)
		{
			foreach (Layer layer in layers)
				if (layer.IsVisible)
					layer.Draw(gameTime);
		}

		public void AddLayer(Layer layer)
		{
			layers.Add(layer);
		}

		public void PreLoad(IContentHost host)
		{
			preloads.Add(host);
		}

		/// <summary>
		/// Initializes the state the first time, loads it and its content, then raises LoadingCompleted.
		/// </summary>
		internal void Prepare()
		{
			if (!initialized)
			{
				initialized = true;
				Initialize();
			}
			Load();
			foreach (IContentHost host in preloads.Concat(layers.OfType<IContentHost>()).ToArray())
				Content.Add(host);
			if (LoadingCompleted != null)
				LoadingCompleted(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A state shown while another one loads; the other becomes current once its loading completes.
	/// </summary>
	public class LoadingGameState : GameState
	{
		internal GameState Target;
		private bool drawn;

		public LoadingGameState(string name, Application application)
			: base(name, application)
		{
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// The target loads once this state has been on screen.
			if (Target != null && drawn)
			{
				GameState target = Target;
				Target = null;
				target.LoadingCompleted += OnGameStateLoadingCompleted;
				target.Prepare();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			drawn = true;
		}

		protected virtual void OnGameStateLoadingCompleted(object sender, EventArgs e)
		{
			GameState target = (GameState)sender;
			target.LoadingCompleted -= OnGameStateLoadingCompleted;
			Application.CurrentState = target;
		}
	}
}
