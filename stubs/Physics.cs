// Stand-in for the game framework's BEPUphysics manager (Indiefreaks.Xna.Physics) and BEPUphysics entities: forces and velocities integrated each frame.
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Collision;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;


namespace BEPUphysics.Entities
{
	/// <summary>
	/// A rigid body: mass, position, orientation and velocities.
	/// </summary>
	public class Entity
	{
		internal float Mass;
		internal Vector3 Position;
		internal Quaternion Orientation;

		public Vector3 LinearVelocity { get; set; }
		public Vector3 AngularVelocity { get; set; }
	}
}

namespace Indiefreaks.Xna.Physics
{
	using BEPUphysics.Entities;

	/// <summary>
	/// Integrates the entity of each submitted object that moves by physics, then sets the object's World.
	/// </summary>
	public class BEPUPhysicsManager : Manager
	{
		public BEPUPhysicsManager(Core.SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public override void Update(GameTime gameTime)
		{
			foreach (SceneObject sceneObject in SunBurn.ObjectManager.Objects)
			{
				BoxCollisionMove move = sceneObject.CollisionMove as BoxCollisionMove;
				if (move != null)
					move.Integrate((float)gameTime.ElapsedGameTime.TotalSeconds);
			}
		}
	}

	/// <summary>
	/// Moves a scene object by the forces applied to its entity.
	/// </summary>
	public class BoxCollisionMove : ICollisionMove
	{
		private readonly SceneObject owner;
		private Vector3 force;

		public BoxCollisionMove(SceneObject owner)
		{
			this.owner = owner;
			Entity = new Entity();
			Entity.Mass = owner.Mass;
			Entity.Position = owner.World.Translation;
			Entity.Orientation = Quaternion.CreateFromRotationMatrix(owner.World);
		}

		public Entity Entity { get; private set; }

		public void RemoveForces()
		{
			force = Vector3.Zero;
		}

		/// <summary>
		/// Adds a force given in the object's own frame.
		/// </summary>
		public void ApplyObjectForce(Vector3 objectForce)
		{
			force += Vector3.Transform(objectForce, Entity.Orientation);
		}

		internal void Integrate(float seconds)
		{
			Entity.LinearVelocity += force / Entity.Mass * seconds;
			Entity.Position += Entity.LinearVelocity * seconds;
			float angle = Entity.AngularVelocity.Length() * seconds;
			if (angle > 0)
				Entity.Orientation = Quaternion.Normalize(Quaternion.Concatenate(Entity.Orientation,
					Quaternion.CreateFromAxisAngle(Vector3.Normalize(Entity.AngularVelocity), angle)));
			owner.World = Matrix.CreateFromQuaternion(Entity.Orientation) * Matrix.CreateTranslation(Entity.Position);
		}
	}
}
