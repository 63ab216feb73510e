// Stand-in for the game framework's player input (Indiefreaks.Xna.Input), read from MonoGame's keyboard, mouse and gamepads.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Indiefreaks.Xna.Input
{
	/// <summary>
	/// Holds the input of the four players and refreshes it once a frame.
	/// </summary>
	public class InputManager
	{
		internal static Func<KeyboardState> ReadKeyboard = Keyboard.GetState;
		internal static Func<MouseState> ReadMouse = Mouse.GetState;
		private readonly PlayerInput[] players =
		{
			new PlayerInput(PlayerIndex.One), new PlayerInput(PlayerIndex.Two),
			new PlayerInput(PlayerIndex.Three), new PlayerInput(PlayerIndex.Four)
		};

		public PlayerInput GetPlayerInput(PlayerIndex index)
		{
			return players[(int)index];
		}

		internal void Update()
		{
			foreach (PlayerInput player in players)
				player.Update();
		}
	}

	/// <summary>
	/// The input of one player: the keyboard and mouse when it uses them, and its gamepad.
	/// </summary>
	public class PlayerInput
	{
		private readonly PlayerIndex index;

		internal PlayerInput(PlayerIndex index)
		{
			this.index = index;
			KeyboardMouseState = new KeyboardMouseState();
			Buttons = new ControllerButtons();
		}

		public bool UseKeyboardMouseInput { get; set; }
		public KeyboardMouseState KeyboardMouseState { get; private set; }
		public ControllerButtons Buttons { get; private set; }

		internal void Update()
		{
			if (UseKeyboardMouseInput)
			{
				KeyboardMouseState.KeyboardState = InputManager.ReadKeyboard();
				KeyboardMouseState.MouseState = InputManager.ReadMouse();
			}
			Buttons.State = GamePad.GetState(index);
		}
	}

	public class KeyboardMouseState
	{
		public KeyboardState KeyboardState { get; internal set; }
		public MouseState MouseState { get; internal set; }
	}

	/// <summary>
	/// The buttons of a player's gamepad.
	/// </summary>
	public class ControllerButtons
	{
		internal GamePadState State;

		public ControllerButton Back
		{
			get { return new ControllerButton(State.Buttons.Back); }
		}

		public ControllerButton Start
		{
			get { return new ControllerButton(State.Buttons.Start); }
		}
	}

	public struct ControllerButton
	{
		private readonly ButtonState state;

		internal ControllerButton(ButtonState state)
		{
			this.state = state;
		}

		public bool IsPressed
		{
			get { return state == ButtonState.Pressed; }
		}
	}
}
