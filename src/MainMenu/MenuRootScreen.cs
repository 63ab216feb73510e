/*
 * Builds the title menu's Play, Settings and Exit buttons, stores them by key and adds each one to
 * the screen. Play creates a single-player session and Exit quits the application. Settings has no
 * click handler. LoadContent registers the buttons with the content catalogue and stacks them in a
 * column.
 */
using System.Collections.Generic;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Logic;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Sessions;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Content;

namespace TheTraverse.MainMenu
{
    /// <summary>
    /// This is the GUI class used to construct and manage the title screen. 
    /// </summary>
    class MenuRootScreen : Screen, IContentHost
    {
        #region Constructor and members

        /// <summary>
        /// Keys are "play", "settings" and "exit". GetButton and LoadContent look buttons up by
        /// these keys, so renaming one means updating every lookup.
        /// </summary>
        private Dictionary<string, Button> menu;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MenuRootScreen()
            : base(true, true, SessionManager.GetIdentifiedPlayer(LogicalPlayerIndex.One).Input)
        {
            // 'Main Menu' options
            menu = new Dictionary<string, Button>();
            menu.Add("play", new Button("Fonts/TitleFontSmall", "Play"));
            menu.Add("settings", new Button("Fonts/TitleFontSmall", "Settings"));
            menu.Add("exit", new Button("Fonts/TitleFontSmall", "Exit"));
            foreach (Button b in menu.Values)
                Add(b);

            // 'Main Menu' events
            menu["play"].Clicked += new System.EventHandler(this.playButton_OnClicked);

            // 'Exit' event
            // Quits out of the game
            menu["exit"].Clicked += delegate { Indiefreaks.Xna.Core.Application.Instance.Exit(); };
        }
        #endregion

        public Button GetButton(string name)
        {
            // Indexing throws KeyNotFoundException for any name other than the three keys added in
            // the constructor.
            return menu[name];
        }

        
        #region Events

        /// <summary>
        /// When clicked, create a single-player session
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playButton_OnClicked(object sender, System.EventArgs e)
        {
            // Only creates the session; subscribers to the session manager's SessionCreated event
            // handle what follows.
            Application.SunBurn.GetManager<ISessionManager>().CreateSinglePlayerSession();
        }
        #endregion

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            foreach (Button b in menu.Values)
                catalogue.Add(b);

            // X is the viewport width plus 10, which puts every button just past the right edge of
            // the viewport.
            menu["play"].X = Application.Graphics.GraphicsDevice.Viewport.Width + 10;
            menu["play"].Y = Application.Graphics.GraphicsDevice.Viewport.Height / 2;

            menu["settings"].X = Application.Graphics.GraphicsDevice.Viewport.Width + 10;
            menu["settings"].Y = Application.Graphics.GraphicsDevice.Viewport.Height / 2 + menu["play"].Height + 10;

            menu["exit"].X = Application.Graphics.GraphicsDevice.Viewport.Width + 10;
            // Exit sits below Play and Settings with 10 pixels between each button. For example,
            // with a 720-pixel viewport and 40-pixel buttons, the buttons land at Y = 360, 410 and
            // 460.
            menu["exit"].Y = Application.Graphics.GraphicsDevice.Viewport.Height / 2 + menu["play"].Height + menu["settings"].Height + 20;
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
