using System;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using Indiefreaks.Xna.Sessions.Local;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Physics;
using SynapseGaming.LightingSystem.Effects;
using Microsoft.Xna.Framework.Content;
using TheTraverse.Intro;
using TheTraverse.MainMenu;

namespace TheTraverse
{
	/// <summary>
	/// Bootstrap class used for initiating the core game engine and required
	/// services.
	/// </summary>
	public class Boot
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			// Disposing the application releases graphics and content when Run returns.
			using (TraverseApplication app = new TraverseApplication())
			{
				app.Run();
			}
		}
	}
}
