/*
 * Adds the root menu screen to the GUI manager when the layer is built. On StartTrigger, it slides
 * the play, settings and exit buttons to the left edge of the title-safe area one after another.
 * Each button moves over two seconds on a quadratic curve, and the starts are half a second apart.
 */
using System;

using Indiefreaks.Xna;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Input;
using Indiefreaks.Xna.Logic;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Gui;
using Indiefreaks.Xna.Rendering.Gui.Panels;
using Indiefreaks.Xna.Rendering.Gui.Controls;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace TheTraverse.MainMenu
{
    class MainMenuLayer : Layer
    {
        private MenuRootScreen menuScreen;

        public MainMenuLayer(GameState state) : base(state)
        {
            menuScreen = new MenuRootScreen();
            Application.SunBurn.GetManager<IGuiManager>(true).AddScreen(menuScreen);
            menuScreen.LoadContent(state.Content, Application.ContentManager);
            // Focus is given only after the screen is registered and its content loaded.
            menuScreen.SetFocus();
        }

        public void StartTrigger()
        {
            // Each step writes the interpolated value back to the button's X, cut to an integer.
            // Buttons are looked up by name on every step, so buttons named play, settings and
            // exit must exist on the screen.
            Interpolator.Create(
                menuScreen.GetButton("play").X,
                Application.Graphics.GraphicsDevice.Viewport.TitleSafeArea.Left,
                2f, InterpolatorScales.Quadratic,
                step => menuScreen.GetButton("play").X = (Int32)step.Value,
                completed => { }
            );
            // The timers delay the second and third slides by 0.5 and 1 seconds, so the exit
            // button arrives about three seconds after the call. Each start X is read when its
            // timer fires.
            Timer.Create(0.5f, false, tick =>
            {
                Interpolator.Create(
                    menuScreen.GetButton("settings").X,
                    Application.Graphics.GraphicsDevice.Viewport.TitleSafeArea.Left,
                    2f, InterpolatorScales.Quadratic,
                    step => menuScreen.GetButton("settings").X = (Int32)step.Value,
                    completed => { }
                );
            });
            Timer.Create(1f, false, tick =>
            {
                Interpolator.Create(
                    menuScreen.GetButton("exit").X,
                    Application.Graphics.GraphicsDevice.Viewport.TitleSafeArea.Left,
                    2f, InterpolatorScales.Quadratic,
                    step => menuScreen.GetButton("exit").X = (Int32)step.Value,
                    completed => { }
                );
            });
        }
    }
}
