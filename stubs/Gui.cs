// Stand-in for the game framework's GUI (Indiefreaks.Xna.Rendering.Gui): screens of labels and buttons drawn with sprite fonts.
using System;
using System.Collections.Generic;
using System.Linq;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Core;

namespace Indiefreaks.Xna.Rendering.Gui
{
	public interface IGuiManager
	{
		void AddScreen(Screen screen);
		void Clear();
	}

	/// <summary>
	/// Draws the visible screens and raises Clicked on the buttons of the focused ones.
	/// </summary>
	public class GuiManager : Manager, IGuiManager
	{
		internal readonly List<Screen> Screens = new List<Screen>();
		private SpriteBatch spriteBatch;

		public GuiManager(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public void AddScreen(Screen screen)
		{
			Screens.Add(screen);
		}

		public void Clear()
		{
			Screens.Clear();
		}

		public override void Update(GameTime gameTime)
		{
			foreach (Screen screen in Screens.Where(s => s.IsVisible && s.HasFocus).ToArray())
			{
				MouseState mouse = screen.Input.KeyboardMouseState.MouseState;
				bool clicked = mouse.LeftButton == ButtonState.Pressed && !screen.MouseWasDown;
				screen.MouseWasDown = mouse.LeftButton == ButtonState.Pressed;
				if (clicked)
					foreach (Button button in screen.Controls.OfType<Button>())
						if (new Rectangle(button.X, button.Y, button.Width, button.Height).Contains(mouse.X, mouse.Y))
							button.OnClicked();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			if (spriteBatch == null)
				spriteBatch = new SpriteBatch(Application.Instance.GraphicsDevice);
			spriteBatch.Begin();
			foreach (Screen screen in Screens.Where(s => s.IsVisible))
				foreach (Control control in screen.Controls)
					spriteBatch.DrawString(control.Font, control.Text, new Vector2(control.X, control.Y), control.TextColor);
			spriteBatch.End();
		}
	}

	/// <summary>
	/// A set of controls; a focusable screen takes clicks from its player's mouse once it has the focus.
	/// </summary>
	public class Screen
	{
		internal readonly List<Control> Controls = new List<Control>();
		internal readonly PlayerInput Input;
		internal bool HasFocus, MouseWasDown;
		private readonly bool focusable;

		public Screen(bool isVisible, bool focusable)
			: this(isVisible, focusable, null)
		{
		}

		public Screen(bool isVisible, bool focusable, PlayerInput input)
		{
			IsVisible = isVisible;
			this.focusable = focusable;
			Input = input;
		}

		public bool IsVisible { get; set; }

		public void Add(Control control)
		{
			Controls.Add(control);
		}

		public void SetFocus()
		{
			HasFocus = focusable;
		}
	}

	/// <summary>
	/// A text in a font; loading the font gives it its size.
	/// </summary>
	public abstract class Control : IContentHost
	{
		internal readonly string Text;
		internal SpriteFont Font;
		private readonly string fontName;

		protected Control(string font, string text)
		{
			fontName = font;
			Text = text;
			TextColor = Color.White;
		}

		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public Color TextColor { get; set; }

		public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
		{
			Font = manager.Load<SpriteFont>(fontName);
			Vector2 size = Font.MeasureString(Text);
			Width = (int)size.X;
			Height = (int)size.Y;
		}

		public void UnloadContent(IContentCatalogue catalogue)
		{
		}
	}

	public class Label : Control
	{
		public Label(string font, string text)
			: base(font, text)
		{
		}
	}

	public class Button : Control
	{
		public Button(string font, string text)
			: base(font, text)
		{
		}

		public event EventHandler Clicked;

		internal void OnClicked()
		{
			if (Clicked != null)
				Clicked(this, EventArgs.Empty);
		}
	}
}
