/*
 * Models a ship as a physics scene object steered by a throttle and a rudder, with an engine trail
 * at each model bone whose name starts with Engine. Each update clears forces, then applies thrust
 * along Z scaled by the throttle and a drag force scaled from the velocity. It then sets the yaw
 * rate directly from the rudder and updates the trails, which the custom render pass draws.
 * StarshipData supplies the model, mass and motion limits.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Physics;
using Indiefreaks.Xna.Physics.Entities;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Indiefreaks.Xna.Input;
using BEPUphysics;
using BEPUphysics.BroadPhaseEntries;
using BEPUphysics.Collidables;
using BEPUphysics.Entities;
using BEPUphysics.Entities.Prefabs;
using BEPUphysics.EntityStateManagement;
using BEPUphysics.PhysicsDrawing;
using BEPUphysics.CollisionShapes;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Collision;
using SynapseGaming.LightingSystem.Lights;
using SynapseGaming.LightingSystem.Shadows;

namespace TheTraverse.Entities
{
    class Starship : SceneObject
    {
        private StarshipData baseData;
        private EngineTrail[] trails; //There should be one trail per engine in the model's engine set

        private float throttle;
        /// <summary>
        /// Fraction of MaxThrust, kept between full reverse (-1) and full ahead (1).
        /// </summary>
        public float Throttle{
            get { return throttle; }
            set { throttle = MathHelper.Clamp(value, -1f, 1f); }
        }

        private float rudder;
        /// <summary>
        /// Unlike Throttle, not clamped: Update multiplies it by MaxYaw as it stands, so 2 gives
        /// twice the maximum yaw rate.
        /// </summary>
        public float Rudder{
            get { return rudder; }
            set { rudder = value; }
        }

        //Constructors
        public Starship(StarshipData data) : base(data.renderModel, "PlayerShip"){
            // Counted with the same filter as the loop below, so the array exactly fits the trails
            // created there.
            trails = new EngineTrail[data.renderModel.Bones.Count(bone => bone.Name.StartsWith("Engine"))];
            Int32 i = 0;

            //For Lightning Engine
            this.Mass = data.Mass;
            this.UpdateType = UpdateType.Automatic;
            this.CollisionMove = new BoxCollisionMove(this);

            foreach (var bone in data.renderModel.Bones.Where(bone => bone.Name.StartsWith("Engine")))
            {
                // Each trail starts at the bone's Transform translation, which EngineTrail treats
                // as an offset carried through the ship's World matrix; the arguments give a
                // 0.25-wide, one-second trail of 32 links.
                trails[i] = new EngineTrail(this, bone.Transform.Translation, Color.CadetBlue, 0.25f, 1.0f, 32, false);
                i++;
            }

            baseData = data; //IMPORTANT LINE, DO NOT REMOVE
        }

        //Methods
        public override void Update(GameTime time)
        {
            base.Update(time);

            CollisionMove.RemoveForces();
            // Example: MaxThrust 100 at Throttle -0.5 gives (0, 0, -50).
            this.CollisionMove.ApplyObjectForce(new Vector3(0.0f,0.0f,(baseData.MaxThrust * throttle) ));
            // Drag is the entity's linear velocity scaled by -BaseDrag, so velocity (0, 0, 10)
            // with BaseDrag 0.5 gives (0, 0, -5). The next line then sets the spin outright to
            // MaxYaw times Rudder about Y, replacing any other angular velocity.
            this.CollisionMove.ApplyObjectForce( ((BoxCollisionMove)this.CollisionMove).Entity.LinearVelocity * -baseData.BaseDrag);
            ((BoxCollisionMove)this.CollisionMove).Entity.AngularVelocity = new Vector3(0, baseData.MaxYaw * rudder, 0);

            // Trails are moved after the physics update above, so each head reads the ship's World
            // matrix for this frame.
            foreach (EngineTrail trail in trails) trail.Update(time);
        }

        public override void RenderCustomPass(ISceneState scenestate)
        {
            base.RenderCustomPass(scenestate);

            // Drawing with the scene's game time is what ages and trims each trail's points.
            foreach (EngineTrail trail in trails) trail.Draw(scenestate.GameTime);
        }
    }

    /// <summary>
    /// Settings record for one ship type; Starship reads renderModel and Mass when it is built and
    /// MaxThrust, BaseDrag and MaxYaw on every update.
    /// </summary>
    class StarshipData
    {
        private StringBuilder _name;
        public StringBuilder name
        {
            get { return _name; }
            set { _name = value; }
        }

        private Model _renderModel;
        public Model renderModel{
            get { return _renderModel; }
            set { _renderModel = value; }
        }

        private List<Hardpoint> _hardpoints;
        public List<Hardpoint> HardPoints{
            get { return _hardpoints; } 
            set { _hardpoints = value; }
        }

        private float _mass;
        public float Mass{ 
            get { return _mass; }
            set { _mass = value; }
        }

        private float _maxthrust;
        public float MaxThrust{
            get { return _maxthrust; }
            set { _maxthrust = value; }
        }

        private float _maxyaw;
        public float MaxYaw{
            get { return _maxyaw; }
            set { _maxyaw = value; }
        }

        private float _basedrag;
        public float BaseDrag{
            get { return _basedrag; }
            set { _basedrag = value; }
        }
    }
}
