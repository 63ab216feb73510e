// Stand-in for the game framework's local sessions (Indiefreaks.Xna.Sessions): player identification and a single-player session.
using System;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Indiefreaks.Xna.Sessions.Local;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;

namespace Indiefreaks.Xna.Sessions
{
	public enum LogicalPlayerIndex { One }

	/// <summary>
	/// A player who logged in, with the input it logged in from.
	/// </summary>
	public class IdentifiedPlayer
	{
		internal IdentifiedPlayer(PlayerInput input)
		{
			Input = input;
		}

		public PlayerInput Input { get; private set; }
	}

	public class IdentifiedPlayerEventArgs : EventArgs
	{
		internal IdentifiedPlayerEventArgs(IdentifiedPlayer player)
		{
			IdentifiedPlayer = player;
		}

		public IdentifiedPlayer IdentifiedPlayer { get; private set; }
	}

	public class Session
	{
		internal Session(IdentifiedPlayer playerOne)
		{
			PlayerOne = playerOne;
		}

		public IdentifiedPlayer PlayerOne { get; private set; }
	}

	public interface ISessionManager
	{
		event EventHandler<IdentifiedPlayerEventArgs> PlayerLogin;
		event EventHandler SessionCreated;
		void BeginPlayerIdentification();
		void EndPlayerIdentification();
		void CreateSinglePlayerSession();
	}

	/// <summary>
	/// The identified players and the current session of the application's session manager.
	/// </summary>
	public static class SessionManager
	{
		private static LocalSessionManager Manager
		{
			get { return Application.SunBurn.GetManager<LocalSessionManager>(true); }
		}

		public static Session CurrentSession
		{
			get { return Manager.CurrentSession; }
		}

		public static IdentifiedPlayer GetIdentifiedPlayer(LogicalPlayerIndex index)
		{
			return Manager.PlayerOne;
		}
	}
}

namespace Indiefreaks.Xna.Sessions.Local
{
	/// <summary>
	/// While it identifies players, the first to press Enter or Start logs in as player one.
	/// </summary>
	public class LocalSessionManager : Manager, ISessionManager
	{
		internal IdentifiedPlayer PlayerOne;
		internal Session CurrentSession;
		private bool identifying;

		public LocalSessionManager(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public event EventHandler<IdentifiedPlayerEventArgs> PlayerLogin;
		public event EventHandler SessionCreated;

		public void BeginPlayerIdentification()
		{
			identifying = true;
		}

		public void EndPlayerIdentification()
		{
			identifying = false;
		}

		public void CreateSinglePlayerSession()
		{
			CurrentSession = new Session(PlayerOne);
			if (SessionCreated != null)
				SessionCreated(this, EventArgs.Empty);
		}

		public override void Update(GameTime gameTime)
		{
			for (PlayerIndex index = PlayerIndex.One; identifying && index <= PlayerIndex.Four; index++)
			{
				PlayerInput input = Application.Instance.Input.GetPlayerInput(index);
				if (input.KeyboardMouseState.KeyboardState.IsKeyDown(Keys.Enter) || input.Buttons.Start.IsPressed)
				{
					PlayerOne = new IdentifiedPlayer(input);
					if (PlayerLogin != null)
						PlayerLogin(this, new IdentifiedPlayerEventArgs(PlayerOne));
				}
			}
		}
	}
}
