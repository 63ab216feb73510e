/*
 * Draws a camera-facing ribbon behind a point fixed to a parent scene object, fading to black and
 * optionally narrowing with age. Update keeps the newest point on the parent's current world
 * position. Once the head has aged by interval seconds, Update pushes a fresh head so the old one
 * stays behind in world space. Draw ages each linked point by the frame time, cuts points older
 * than the lifetime, rebuilds two vertices per point and one quad per link, and renders them
 * additively. Ages grow only in Draw, so both Update and Draw must run for the trail to extend.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Indiefreaks.Xna.Core;

namespace TheTraverse.Entities
{
    public class EngineTrail
    {
        private SceneObject parent;
        private Vector3 localPosition;
        /// <summary>
        /// Half the ribbon width: each vertex is offset this far to one side of its point.
        /// </summary>
        private float width;
        private Color srcColor;
        private float lifetime;
        /// <summary>
        /// Seconds of age between new points; a lifetime of 1 with 32 segments gives 0.03125.
        /// </summary>
        private float interval;
        /// <summary>
        /// Number of links between points, one fewer than the points in the list, and the number of
        /// quads drawn.
        /// </summary>
        private Int32 segments;
        private Boolean tapered;
        private BasicEffect effect;

        private VertexPositionColor[] vertices;
        private Int32[] indices;

        /// <summary>
        /// Newest point of the list; prev leads toward newer points (null at the head) and next
        /// toward older ones.
        /// </summary>
        TrailPoint points;

        public EngineTrail(SceneObject Parent, Vector3 Position, Color Color, float Width, float Lifetime, Int32 Segments, Boolean Tapered = false)
        {
            this.parent = Parent;
            this.localPosition = Position;
            this.width = Width / 2.0f;
            this.srcColor = Color;
            this.lifetime = Lifetime;
            this.segments = 0;
            this.interval = Lifetime / Segments;
            this.tapered = Tapered;

            this.vertices = new VertexPositionColor[Segments * 2];
            this.indices = new Int32[Segments * 6];

            points = new TrailPoint();
            points.position = Vector3.Transform(Position, parent.World);
            // Starting the age at interval makes the first Update push a new head at once, leaving
            // this point as the trail's far end.
            points.time = interval;

            effect = new BasicEffect(Application.Graphics.GraphicsDevice);
            effect.World = Matrix.Identity;
            effect.VertexColorEnabled = true;
            effect.TextureEnabled = false;
        }

        public void Update(GameTime time)
        {
            if (points.time >= interval)
            {
                TrailPoint newpoint = new TrailPoint();
                // Carrying the time past the interval over to the new head keeps spacing steady
                // when a frame overshoots it.
                newpoint.time = points.time - interval;
                newpoint.next = points;
                points.prev = newpoint;
                points = newpoint;

                segments++;
            }
            // Only the head follows the parent; older points keep the position they had when they
            // were replaced.
            points.position = Vector3.Transform(localPosition, parent.World);
        }

        public void Draw(GameTime time)
        {
            if (segments > 0)
            {
                // Camera position in world space, found by moving the view-space origin into world
                // space.
                Vector3 Origin = Vector3.Transform(Vector3.Zero, Application.SunBurn.GetManager<ICameraManager>(true).ActiveCamera.SceneState.ViewToWorld);
                Int32 v = 0;
                Int32 i = 0;
                TrailPoint p = points;
                // Walks from newest to oldest; a lone point with no links is skipped.
                while (p != null && (p.prev != null || p.next != null))
                {
                    p.time += (float)time.ElapsedGameTime.TotalSeconds;
                    // Ageing happens here in Draw, so a trail that is updated but never drawn
                    // never trims. Once a point reaches lifetime it is cut with every older point.
                    if (p.time >= lifetime) { TrimTrail(p); break; }

                    Vector3 forward;
                    // All three cases give a direction from newer toward older points, so side
                    // vectors keep one orientation along the ribbon.
                    if (p.prev == null) forward = p.next.position - p.position;
                    else if (p.next == null) forward = p.position - p.prev.position;
                    else forward = p.next.position - p.prev.position;
                    Vector3 up = Origin - p.position;
                    // Perpendicular to both the trail and the line to the camera, so the ribbon
                    // turns its face toward the viewer.
                    Vector3 side = Vector3.Cross(forward, up);
                    side.Normalize();
                    // Example: half-width 0.125 at half the lifetime tapers to 0.0625.
                    if (tapered) side *= MathHelper.Lerp(width, 0f, p.time / lifetime);
                    else side *= width;

                    // Under the additive blend set below, black adds nothing, so fading toward
                    // black fades the point out.
                    vertices[v] = new VertexPositionColor(p.position + side, Color.Lerp(srcColor, Color.Black, p.time / lifetime));
                    vertices[v + 1] = new VertexPositionColor(p.position - side, Color.Lerp(srcColor, Color.Black, p.time / lifetime));

                    if (p.prev != null)
                    {
                        // i2 is the previous point's first vertex; the two triangles join that
                        // pair to this pair as one quad.
                        Int32 i2 = v - 2;
                        indices[i * 6 + 0] = i2;
                        indices[i * 6 + 1] = i2 + 1;
                        indices[i * 6 + 2] = i2 + 2;
                        indices[i * 6 + 3] = i2 + 2;
                        indices[i * 6 + 4] = i2 + 1;
                        indices[i * 6 + 5] = i2 + 3;
                        i++;
                    }

                    v += 2;
                    p = p.next;
                }

                // Saved and restored so the additive blend does not carry over into later draws.
                BlendState oblend = Application.Graphics.GraphicsDevice.BlendState;
                Application.Graphics.GraphicsDevice.BlendState = BlendState.Additive;

                effect.View = Application.SunBurn.GetManager<ICameraManager>(true).ActiveCamera.SceneState.View;
                effect.Projection = Application.SunBurn.GetManager<ICameraManager>(true).ActiveCamera.SceneState.Projection;
                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    // The primitive count is in triangles: two per segment.
                    Application.Graphics.GraphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList,
                        vertices, 0, vertices.Length,
                        indices, 0, segments * 2
                    );
                }

                Application.Graphics.GraphicsDevice.BlendState = oblend;
            }
            else
            {
                TrailPoint p = points;
                while (p != null && (p.prev != null || p.next != null))
                {
                    p.time += (float)time.ElapsedGameTime.TotalSeconds;
                    p = p.next;
                }
            }
        }

        /// <summary>
        /// Unlinks the point and, by recursing first, every older one, removing one segment each.
        /// </summary>
        private void TrimTrail(TrailPoint p)
        {
            if (p.next != null) TrimTrail(p.next);
            p.prev.next = null;
            p.prev = null;
            segments--;
        }
    }

    /// <summary>
    /// One node of the trail list; time is its age in seconds since it became the head, plus any
    /// carried excess.
    /// </summary>
    public class TrailPoint
    {
        public TrailPoint prev;
        public TrailPoint next;
        public Vector3 position;
        public float time;
    }
}
