/*
 * Checks that AxisRotation turns its owner half a turn about Y after half a second of elapsed
 * time. For a submitted SceneObject the turn lands in the first mesh's MeshToObject while World
 * stays identity; for any other ISceneEntity it lands in World itself.
 */
using System;
using System.Collections.Generic;
using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Components;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using TheTraverse.GameComponents.Objects;
using Xunit;

namespace TheTraverse.Tests
{
	public class AxisRotationTests
	{
		/// <summary>
		/// Zero total time and 1/60 s elapsed, so thirty updates add up to 0.5 s.
		/// </summary>
		private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));

		/// <summary>
		/// An entity that is not a scene object.
		/// </summary>
		private class Marker : ISceneEntity
		{
			public Marker()
			{
				World = Matrix.Identity;
				Components = new ComponentCollection(this);
			}

			public Matrix World { get; set; }
			public ComponentCollection Components { get; private set; }
		}

		/// <summary>
		/// A half turn about Y maps UnitX to -UnitX, so X must be -1 and Z 0 to three places.
		/// </summary>
		private static void AssertTurnedHalfAboutY(Matrix turned)
		{
			Vector3 x = Vector3.Transform(Vector3.UnitX, turned);
			Assert.Equal(-1f, x.X, 3);
			Assert.Equal(0f, x.Z, 3);
		}

		[Fact]
		public void SubmittedSceneObjectsMeshTurnsHalfATurnInHalfASecond()
		{
			using (GameRun run = new GameRun())
			{
				ModelBone bone = new ModelBone();
				bone.Transform = Matrix.Identity;
				ModelMesh mesh = new ModelMesh(run.App.GraphicsDevice, new List<ModelMeshPart>());
				mesh.ParentBone = bone;
				SceneObject box = new SceneObject(new Model(run.App.GraphicsDevice, new List<ModelBone> { bone }, new List<ModelMesh> { mesh }), "box");
				box.Components.Add(new AxisRotation());
				ObjectManager objects = Application.SunBurn.ObjectManager;
				objects.Submit(box);
				// 30 × 1/60 s = 0.5 s, the same span as the single update in the other test.
				for (int i = 0; i < 30; i++)
					objects.Update(Frame);
				AssertTurnedHalfAboutY(box.RenderableMeshes[0].MeshToObject);
				Assert.Equal(Matrix.Identity, box.World);
			}
		}

		[Fact]
		public void OtherEntitiesHaveTheirWorldTurned()
		{
			Marker marker = new Marker();
			AxisRotation rotation = new AxisRotation();
			marker.Components.Add(rotation);
			// Calls OnUpdate directly with one 0.5 s step, so no game or object manager is
			// involved.
			rotation.OnUpdate(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));
			AssertTurnedHalfAboutY(marker.World);
		}
	}
}
