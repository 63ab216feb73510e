/*
 * Drives the ship through the real game loop with keys held for whole frames. The tests check that
 * throttle and rudder reach their limits, that Escape exits, and that each engine trail's private
 * segment count stays between 1 and 32 while updates run late. Gameplay is started through a
 * session in each test.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Sessions;
using Microsoft.Xna.Framework.Input;
using TheTraverse.Entities;
using TheTraverse.Gameplay;
using Xunit;

namespace TheTraverse.Tests
{
	public class GameplayTests
	{
		/// <summary>
		/// Logs player one in with Enter, creates the session and loads gameplay, as Play does.
		/// </summary>
		private static Starship StartGameplay(GameRun run)
		{
			// Enter is held for exactly one frame during identification, so player one is signed
			// in before the session exists.
			ISessionManager sessions = Application.SunBurn.GetManager<ISessionManager>();
			sessions.BeginPlayerIdentification();
			run.Keys.Add(Keys.Enter);
			run.Frames(1);
			run.Keys.Clear();
			sessions.EndPlayerIdentification();
			sessions.CreateSinglePlayerSession();
			run.App.LoadGameState(new GameplayState(run.App));
			// One frame lets the loaded state submit its objects; Single fails the test on zero or
			// several Starships.
			run.Frames(1);
			return Application.SunBurn.ObjectManager.Objects.OfType<Starship>().Single();
		}

		[Fact]
		public void HoldingWThrottlesUpToFullAndMovesTheShipAlongItsZ()
		{
			using (GameRun run = new GameRun())
			{
				Starship ship = StartGameplay(run);
				run.Keys.Add(Keys.W);
				run.Frames(60);
				// Sixty frames of W saturate the throttle, and the ship moves along +Z with no X
				// drift.
				Assert.Equal(1f, ship.Throttle);
				Assert.True(ship.World.Translation.Z > 0.1f);
				Assert.Equal(0f, ship.World.Translation.X, 4);
				// S throttles down no further than full reverse.
				run.Keys.Clear();
				run.Keys.Add(Keys.S);
				run.Frames(30);
				Assert.Equal(-1f, ship.Throttle);
			}
		}

		[Fact]
		public void HoldingDTurnsTheShip()
		{
			using (GameRun run = new GameRun())
			{
				Starship ship = StartGameplay(run);
				run.Keys.Add(Keys.D);
				run.Frames(30);
				Assert.Equal(1f, ship.Rudder);
				// Backward is the world matrix's Z row, so a positive X shows the ship's Z axis
				// has swung towards +X.
				Assert.True(ship.World.Backward.X > 0.3f);
			}
		}

		[Fact]
		public void EscapeEndsTheGame()
		{
			using (GameRun run = new GameRun())
			{
				StartGameplay(run);
				run.Keys.Add(Keys.Escape);
				run.Frames(2);
				Assert.True(run.Exited);
			}
		}

		[Fact]
		public void TrailsStayWithinTheirSegmentsThroughSlowFrames()
		{
			using (GameRun run = new GameRun())
			{
				Starship ship = StartGameplay(run);
				// Private fields are read by reflection, so renaming trails or segments breaks
				// this test only at run time.
				EngineTrail[] trails = (EngineTrail[])typeof(Starship).GetField("trails", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ship);
				FieldInfo segments = typeof(EngineTrail).GetField("segments", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(2, trails.Length);
				run.Keys.Add(Keys.W);
				run.Frames(60);
				// A stall, then frames that each take two updates, for longer than a trail's lifetime.
				Thread.Sleep(500);
				for (int i = 0; i < 60; i++)
				{
					Thread.Sleep(30);
					run.Frames(1);
					foreach (EngineTrail trail in trails)
						Assert.InRange((int)segments.GetValue(trail), 1, 32);
				}
			}
		}
	}
}
