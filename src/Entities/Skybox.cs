/*
 * Renders a textured cube around the camera as a background layer, using six textures chosen by a
 * name. Setting Name, or the content host calling LoadContent, loads the six face textures from
 * paths built from that name. The constructor builds the 36 cube vertices once, in the same face
 * order as the textures. Draw disables depth and culling and keeps only the camera's rotation, so
 * the cube stays centered on the viewer. It then draws each face's two triangles with that face's
 * texture, and the layer is shown once its game state finishes loading.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Indiefreaks.Xna;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;

namespace TheTraverse.Entities
{
    class Skybox : Layer, IContentHost
    {
        /// <summary>
        /// The order matches both the texture slots and the six-vertex blocks, so Left (2) is
        /// texture 2 and vertices 12 to 17.
        /// </summary>
        public enum Faces : Int32 { Top, Bottom, Left, Right, Front, Back };
        private String name;
        private Texture2D[] textures;
        /// <summary>
        /// Six faces of two triangles of three vertices each; corners are repeated rather than
        /// shared.
        /// </summary>
        private VertexPositionTexture[] vertices;

        public String Name
        {
            get { return name; }
            // Setting the name loads all six textures at once through the application content
            // manager, so content for that name must exist at that moment.
            set
            {
                name = value;
                UpdateTextures(Application.ContentManager);
            }
        }

        private BasicEffect effect;

        public Skybox(GameState state)
            : base(state)
        {
            // allocate low-level assets
            textures = new Texture2D[6];
            vertices = new VertexPositionTexture[36];
            BuildGeometry();

            // allocate our effect (technically should be in a ContentHost subroutine)
            effect = new BasicEffect(Application.Graphics.GraphicsDevice);
            effect.TextureEnabled = true;
            effect.AmbientLightColor = new Vector3(1.0f, 1.0f, 1.0f);

            // subscribe to state events
            state.LoadingCompleted += OnLoadCompleted;
        }

        public Skybox(GameState state, String name)
            : this(state)
        {
            // Goes through the property so the textures load during construction.
            this.Name = name;
        }

        /// <summary>
        /// Each face is a quad on one side of a cube spanning -1 to 1 on every axis, stored as
        /// triangles (a, b, c) and (d, c, b). Vertices 4 and 5 of each block therefore repeat
        /// vertices 2 and 1. Texture corner (0,0) sits on each block's first vertex and (1,1) on
        /// its fourth. The blocks run y = 1, y = -1, x = -1, x = 1, z = 1, z = -1.
        /// </summary>
        private void BuildGeometry()
        {
            vertices[0].Position = new Vector3(-1, 1, -1); vertices[1].Position = new Vector3(1, 1, -1); vertices[2].Position = new Vector3(-1, 1, 1);
            vertices[3].Position = new Vector3(1, 1, 1); vertices[4].Position = new Vector3(-1, 1, 1); vertices[5].Position = new Vector3(1, 1, -1);

            vertices[0].TextureCoordinate = new Vector2(0, 0);
            vertices[1].TextureCoordinate = new Vector2(1, 0);
            vertices[2].TextureCoordinate = new Vector2(0, 1);
            vertices[3].TextureCoordinate = new Vector2(1, 1);
            vertices[4].TextureCoordinate = new Vector2(0, 1);
            vertices[5].TextureCoordinate = new Vector2(1, 0);

            vertices[6].Position = new Vector3(-1, -1, 1); vertices[7].Position = new Vector3(1, -1, 1); vertices[8].Position = new Vector3(-1, -1, -1);
            vertices[9].Position = new Vector3(1, -1, -1); vertices[10].Position = new Vector3(-1, -1, -1); vertices[11].Position = new Vector3(1, -1, 1);

            vertices[6].TextureCoordinate = new Vector2(0, 0);
            vertices[7].TextureCoordinate = new Vector2(1, 0);
            vertices[8].TextureCoordinate = new Vector2(0, 1);
            vertices[9].TextureCoordinate = new Vector2(1, 1);
            vertices[10].TextureCoordinate = new Vector2(0, 1);
            vertices[11].TextureCoordinate = new Vector2(1, 0);

            vertices[12].Position = new Vector3(-1, 1, -1); vertices[13].Position = new Vector3(-1, 1, 1); vertices[14].Position = new Vector3(-1, -1, -1);
            vertices[15].Position = new Vector3(-1, -1, 1); vertices[16].Position = new Vector3(-1, -1, -1); vertices[17].Position = new Vector3(-1, 1, 1);

            vertices[12].TextureCoordinate = new Vector2(0, 0);
            vertices[13].TextureCoordinate = new Vector2(1, 0);
            vertices[14].TextureCoordinate = new Vector2(0, 1);
            vertices[15].TextureCoordinate = new Vector2(1, 1);
            vertices[16].TextureCoordinate = new Vector2(0, 1);
            vertices[17].TextureCoordinate = new Vector2(1, 0);

            vertices[18].Position = new Vector3(1, 1, 1); vertices[19].Position = new Vector3(1, 1, -1); vertices[20].Position = new Vector3(1, -1, 1);
            vertices[21].Position = new Vector3(1, -1, -1); vertices[22].Position = new Vector3(1, -1, 1); vertices[23].Position = new Vector3(1, 1, -1);

            vertices[18].TextureCoordinate = new Vector2(0, 0);
            vertices[19].TextureCoordinate = new Vector2(1, 0);
            vertices[20].TextureCoordinate = new Vector2(0, 1);
            vertices[21].TextureCoordinate = new Vector2(1, 1);
            vertices[22].TextureCoordinate = new Vector2(0, 1);
            vertices[23].TextureCoordinate = new Vector2(1, 0);

            vertices[24].Position = new Vector3(-1, 1, 1); vertices[25].Position = new Vector3(1, 1, 1); vertices[26].Position = new Vector3(-1, -1, 1);
            vertices[27].Position = new Vector3(1, -1, 1); vertices[28].Position = new Vector3(-1, -1, 1); vertices[29].Position = new Vector3(1, 1, 1);

            vertices[24].TextureCoordinate = new Vector2(0, 0);
            vertices[25].TextureCoordinate = new Vector2(1, 0);
            vertices[26].TextureCoordinate = new Vector2(0, 1);
            vertices[27].TextureCoordinate = new Vector2(1, 1);
            vertices[28].TextureCoordinate = new Vector2(0, 1);
            vertices[29].TextureCoordinate = new Vector2(1, 0);

            vertices[30].Position = new Vector3(1, 1, -1); vertices[31].Position = new Vector3(-1, 1, -1); vertices[32].Position = new Vector3(1, -1, -1);
            vertices[33].Position = new Vector3(-1, -1, -1); vertices[34].Position = new Vector3(1, -1, -1); vertices[35].Position = new Vector3(-1, 1, -1);

            vertices[30].TextureCoordinate = new Vector2(0, 0);
            vertices[31].TextureCoordinate = new Vector2(1, 0);
            vertices[32].TextureCoordinate = new Vector2(0, 1);
            vertices[33].TextureCoordinate = new Vector2(1, 1);
            vertices[34].TextureCoordinate = new Vector2(0, 1);
            vertices[35].TextureCoordinate = new Vector2(1, 0);
        }

        private void UpdateTextures(ContentManager content)
        {
            // Example: the name nebula gives Textures/Skyboxes/nebula_top for slot 0; the suffix
            // order decides which texture lands on which face.
            textures[0] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_top");
            textures[1] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_bottom");
            textures[2] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_left");
            textures[3] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_right");
            textures[4] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_front");
            textures[5] = content.Load<Texture2D>("Textures/Skyboxes/" + Name + "_back");
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // set sampler object of device so the faces tile properly
            SamplerState ss = new SamplerState();
            // Clamping keeps filtering at a face's edge from sampling the opposite edge of the
            // same texture, which would show as a seam.
            ss.AddressU = TextureAddressMode.Clamp;
            ss.AddressV = TextureAddressMode.Clamp;
            Application.Graphics.GraphicsDevice.SamplerStates[0] = ss;

            DepthStencilState dss = new DepthStencilState();
            // With the depth buffer off, the cube neither tests nor writes depth, so anything
            // drawn after it covers it. These states stay set on the device after Draw returns.
            dss.DepthBufferEnable = false;
            Application.Graphics.GraphicsDevice.DepthStencilState = dss;

            // change culling since we're drawing from the inside
            RasterizerState rs = new RasterizerState();
            // With culling off, the triangles' winding does not matter.
            rs.CullMode = CullMode.None;
            Application.Graphics.GraphicsDevice.RasterizerState = rs;

            // set spatial components 
            // project user transformations into clip-space
            Vector3 translation;
            Quaternion orientation;
            Vector3 scale;
            // Only the orientation of the view is kept; dropping the translation leaves the camera
            // at the cube's center wherever it moves.
            Application.SunBurn.GetManager<ICameraManager>(true).ActiveCamera.SceneState.View.Decompose(out translation, out orientation, out scale);
            effect.View = Matrix.CreateFromQuaternion(orientation);
            // The faces lie 1 to about 1.73 units from the camera, so they appear only where that
            // range falls between the projection's near and far planes.
            effect.Projection = Application.SunBurn.GetManager<ICameraManager>(true).ActiveCamera.SceneState.Projection;

            // spatialize the buffer
            effect.World = Matrix.Identity;

            // render skybox faces
            for (var i = 0; i < 6; ++i)
            {
                effect.Texture = this.textures[i];

                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    pass.Apply();
                    // Face i uses vertices i*6 to i*6+5 as two triangles; face 4, for instance,
                    // starts at vertex 24.
                    Application.Graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionTexture>(PrimitiveType.TriangleList, vertices, i * 6, 2);
                }
            }
        }

        private void OnLoadCompleted(object sender, EventArgs e)
        {
            // Shows the layer once the owning game state reports that loading is complete.
            IsVisible = true;
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            // Loads again from the current Name, using the manager the host supplies.
            UpdateTextures(manager);
        }

        public void UnloadContent(IContentCatalogue catalogue) { }
    }
}
