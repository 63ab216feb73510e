using System;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Serialization;
using SynapseGaming.LightingSystem.Utility;
using SynapseGaming.LightingSystem.Components;

namespace TheTraverse.GameComponents.Objects
{
    /// <summary>
    /// Simple component that rotates an entity at a specified speed around a specified axis
    /// </summary>
    public class AxisRotation : BaseComponentAutoSerialization<ISceneEntity>
    {       
        /// <summary>
        /// Backing field kept so the setter can store a normalised copy of the axis.
        /// </summary>
        private Vector3 axis;

        [SerializeMember]
        public float RotationSpeed { get; set; }

        [SerializeMember]
        public Vector3 RotationAxis
        {
            get
            {
                return axis;
            }

            set
            {
                axis = value;
                // The axis must be unit length for CreateFromAxisAngle; a zero vector cannot be
                // normalised and gives NaN components.
                axis.Normalize();
            }
        }

        public AxisRotation()
        {
            this.RotationSpeed = 1.0f;
            this.RotationAxis = new Vector3(0.0f, 1.0f, 0.0f);
        }

        public override void OnUpdate(GameTime gametime)
        {
            base.OnUpdate(gametime);

            // Rotate around axis for elapsed time
            float amountToRotate = (float)gametime.ElapsedGameTime.TotalSeconds * RotationSpeed;
            // RotationSpeed is in turns per second: speed 1 for 0.5 s gives 0.5 * 2pi = pi
            // radians.
            float angle = amountToRotate * MathHelper.TwoPi;

            // Create transform matrix
            Matrix matrix = Matrix.CreateFromAxisAngle(RotationAxis, angle);

            // Apply to world of a movable scene object
            ISceneEntity ent = ParentObject;
            // Scene objects are rotated through their meshes; any other entity has its world
            // matrix rotated.
            SceneObject sceneObject = ent as SceneObject;
            if (sceneObject == null)
            {
                // The rotation matrix multiplies on the left, so the turn is applied in the
                // entity's local space before its existing world transform.
                ent.World = matrix * ent.World;
            }

            // If a scene object with render meshes, apply separately
            else
            {
                // Count is cached before the loop because each mesh is changed in place.
                var renderMeshes = sceneObject.RenderableMeshes;
                int count = renderMeshes.Count;
                for (int i = 0; i < count; i++)
                {
                    RenderableMesh rm = renderMeshes[i];
                    rm.MeshToObject = matrix * rm.MeshToObject;
                }
                // Mesh transforms changed, so the bounds must be recalculated or culling uses
                // stale bounds.
                sceneObject.CalculateBounds();
            }
        }
    }
}
