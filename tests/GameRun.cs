using System;
using System.Collections.Generic;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TheTraverse.Tests
{
	/// <summary>
	/// Runs the game frame by frame under the display, with the keys and mouse that a test sets.
	/// </summary>
	internal sealed class GameRun : IDisposable
	{
		public readonly TraverseApplication App = new TraverseApplication();
		public readonly List<Keys> Keys = new List<Keys>();
		public MouseState Mouse;
		public bool Exited;

		public GameRun()
		{
			InputManager.ReadKeyboard = () => new KeyboardState(Keys.ToArray());
			InputManager.ReadMouse = () => Mouse;
			App.Exiting += delegate { Exited = true; };
			App.RunOneFrame();
		}

		public GameState State
		{
			get { return App.CurrentState; }
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				App.RunOneFrame();
		}

		/// <summary>
		/// Runs frames until the condition holds; fails after ten seconds of game time.
		/// </summary>
		public void Until(Func<bool> condition)
		{
			for (int i = 0; i < 600 && !condition(); i++)
				App.RunOneFrame();
			Assert.True(condition());
		}

		/// <summary>
		/// Presses and releases the left mouse button over the button.
		/// </summary>
		public void Click(Indiefreaks.Xna.Rendering.Gui.Button button)
		{
			Mouse = new MouseState(button.X + 1, button.Y + 1, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
			Frames(1);
			Mouse = new MouseState(button.X + 1, button.Y + 1, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
			Frames(1);
		}

		public void Dispose()
		{
			App.Dispose();
			InputManager.ReadKeyboard = Keyboard.GetState;
			InputManager.ReadMouse = Microsoft.Xna.Framework.Input.Mouse.GetState;
		}
	}
}
