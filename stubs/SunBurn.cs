// Stand-in for the SunBurn engine (SynapseGaming.LightingSystem): managers, scene objects and their components, scene state; it renders no scene of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Collision;
using SynapseGaming.LightingSystem.Components;
using SynapseGaming.LightingSystem.Rendering;


namespace SynapseGaming.LightingSystem.Core
{
	public enum DetailPreference { High }

	public enum UpdateType { None, Automatic }

	public static class SunBurnSystemPreferences
	{
		public static DetailPreference EffectDetail { get; set; }
		public static DetailPreference LightingDetail { get; set; }
		public static DetailPreference ShadowDetail { get; set; }
	}

	/// <summary>
	/// Plain stand-in for a scene's environment settings.
	/// </summary>
	public class SceneEnvironment
	{
	}

	public interface ISceneState
	{
		Matrix View { get; }
		Matrix Projection { get; }
		Matrix ViewToWorld { get; }
		GameTime GameTime { get; }
	}

	/// <summary>
	/// A camera's view of the scene for the frame being drawn.
	/// </summary>
	public class SceneState : ISceneState
	{
		public Matrix View { get; internal set; }
		public Matrix Projection { get; internal set; }
		public Matrix ViewToWorld { get; internal set; }
		public GameTime GameTime { get; internal set; }
	}

	/// <summary>
	/// A manager of the application, updated and drawn each frame.
	/// </summary>
	public abstract class Manager
	{
		protected Manager(SunBurnSystem sunBurn)
		{
			SunBurn = sunBurn;
		}

		protected SunBurnSystem SunBurn { get; private set; }

		public virtual void Update(GameTime gameTime)
		{
		}

		public virtual void Draw(GameTime gameTime)
		{
		}
	}

	/// <summary>
	/// Holds the submitted scene objects and updates them and their components every frame.
	/// </summary>
	public class ObjectManager : Manager
	{
		internal readonly List<SceneObject> Objects = new List<SceneObject>();

		public ObjectManager(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public void Submit(SceneObject sceneObject)
		{
			Objects.Add(sceneObject);
		}

		public void Unload()
		{
			Objects.Clear();
		}

		public override void Update(GameTime gameTime)
		{
			foreach (SceneObject sceneObject in Objects.ToArray())
			{
				if (sceneObject.UpdateType == UpdateType.Automatic)
					sceneObject.Update(gameTime);
				foreach (BaseComponent component in sceneObject.Components)
					component.OnUpdate(gameTime);
			}
		}
	}

	/// <summary>
	/// Plain stand-in: the game submits no lights.
	/// </summary>
	public class LightManager : Manager
	{
		public LightManager(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public void Unload()
		{
		}
	}
}

namespace SynapseGaming.LightingSystem.Editor
{
	/// <summary>
	/// Plain stand-in for the engine's in-game editor.
	/// </summary>
	public class SunBurnEditor : Core.Manager
	{
		public SunBurnEditor(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}
	}
}

namespace SynapseGaming.LightingSystem.Collision
{
	/// <summary>
	/// Moves a scene object by forces.
	/// </summary>
	public interface ICollisionMove
	{
		void RemoveForces();
		void ApplyObjectForce(Vector3 objectForce);
	}
}

namespace SynapseGaming.LightingSystem.Serialization
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeMemberAttribute : Attribute
	{
	}
}

namespace SynapseGaming.LightingSystem.Components
{
	/// <summary>
	/// A component attached to a scene entity, updated every frame.
	/// </summary>
	public abstract class BaseComponent
	{
		internal abstract void Attach(ISceneEntity parent);

		public virtual void OnUpdate(GameTime gameTime)
		{
		}
	}

	public abstract class BaseComponentAutoSerialization<T> : BaseComponent where T : class, ISceneEntity
	{
		public T ParentObject { get; private set; }

		internal override void Attach(ISceneEntity parent)
		{
			ParentObject = (T)parent;
		}
	}

	/// <summary>
	/// The components of a scene entity; adding one attaches it to the entity.
	/// </summary>
	public class ComponentCollection : Collection<BaseComponent>
	{
		private readonly ISceneEntity owner;

		public ComponentCollection(ISceneEntity owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, BaseComponent item)
		{
			item.Attach(owner);
			base.InsertItem(index, item);
		}
	}
}

namespace SynapseGaming.LightingSystem.Rendering
{
	using SynapseGaming.LightingSystem.Core;

	public static class SplashScreen
	{
		public static bool DisplayComplete { get; internal set; }
	}

	public interface ISceneEntity
	{
		Matrix World { get; set; }
		ComponentCollection Components { get; }
	}

	/// <summary>
	/// A mesh of a scene object, placed in the object by MeshToObject.
	/// </summary>
	public class RenderableMesh
	{
		internal RenderableMesh(Matrix meshToObject)
		{
			MeshToObject = meshToObject;
		}

		public Matrix MeshToObject { get; set; }
	}

	/// <summary>
	/// An object of the scene made of its model's meshes.
	/// </summary>
	public class SceneObject : ISceneEntity
	{
		public SceneObject(Model model, string name)
		{
			World = Matrix.Identity;
			Components = new ComponentCollection(this);
			RenderableMeshes = new List<RenderableMesh>();
			Matrix[] bones = new Matrix[model.Bones.Count];
			model.CopyAbsoluteBoneTransformsTo(bones);
			foreach (ModelMesh mesh in model.Meshes)
				RenderableMeshes.Add(new RenderableMesh(bones[mesh.ParentBone.Index]));
		}

		public Matrix World { get; set; }
		public float Mass { get; set; }
		public UpdateType UpdateType { get; set; }
		public ICollisionMove CollisionMove { get; set; }
		public List<RenderableMesh> RenderableMeshes { get; private set; }
		public ComponentCollection Components { get; private set; }
		/// <summary>
		/// Plain stand-in: the engine culls by these bounds, and this stand-in renders and culls no meshes.
		/// </summary>
		public void CalculateBounds()
		{
		}

		public virtual void Update(GameTime gameTime)
		{
		}

		public virtual void RenderCustomPass(ISceneState sceneState)
		{
		}
	}
}
