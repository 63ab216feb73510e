// Stand-in for the game framework's SunBurn layers and cameras (Indiefreaks.Xna.Rendering): a plain splash, a scene layer without scene files, target and chase cameras.
using System.Linq;
using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Indiefreaks.Xna.Rendering
{
	/// <summary>
	/// Plain stand-in for the engine's splash: a grey screen for two seconds, then SplashScreen.DisplayComplete.
	/// </summary>
	public class SunBurnSplashScreen : Layer
	{
		private float seconds;

		public SunBurnSplashScreen(GameState gameState, bool displayFullScreen)
			: base(gameState)
		{
			SplashScreen.DisplayComplete = false;
		}

		public override void Draw(GameTime gameTime)
		{
			Application.Instance.GraphicsDevice.Clear(Color.DimGray);
			seconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (seconds >= 2f)
				SplashScreen.DisplayComplete = true;
		}
	}

	/// <summary>
	/// Draws the submitted scene objects' custom pass through the active camera; it loads no scene file.
	/// </summary>
	public class SunBurnLayer : Layer
	{
		public SunBurnLayer(GameState gameState, string contentRoot, string sceneName)
			: base(gameState)
		{
		}

		public override void Draw(GameTime gameTime)
		{
			Camera.TargetCamera3D camera = Application.SunBurn.GetManager<Camera.ICameraManager>(true).ActiveCamera;
			if (camera == null)
				return;
			camera.SceneState.GameTime = gameTime;
			foreach (SceneObject sceneObject in Application.SunBurn.ObjectManager.Objects)
				sceneObject.RenderCustomPass(camera.SceneState);
		}
	}
}

namespace Indiefreaks.Xna.Rendering.Camera
{
	public interface ICameraManager
	{
		TargetCamera3D ActiveCamera { get; }
		void Submit(TargetCamera3D camera);
	}

	/// <summary>
	/// The last submitted camera is the active one; it is updated every frame.
	/// </summary>
	public class CameraManager : Manager, ICameraManager
	{
		public CameraManager(SunBurnSystem sunBurn)
			: base(sunBurn)
		{
		}

		public TargetCamera3D ActiveCamera { get; private set; }

		public void Submit(TargetCamera3D camera)
		{
			ActiveCamera = camera;
		}

		public override void Update(GameTime gameTime)
		{
			if (ActiveCamera != null)
				ActiveCamera.Update();
		}
	}

	/// <summary>
	/// A camera at Position looking at TargetPosition.
	/// </summary>
	public class TargetCamera3D
	{
		private readonly float aspectRatio, fieldOfView, nearPlane, farPlane;

		public TargetCamera3D(float aspectRatio, float fieldOfView, float nearPlane, float farPlane)
		{
			this.aspectRatio = aspectRatio;
			this.fieldOfView = fieldOfView;
			this.nearPlane = nearPlane;
			this.farPlane = farPlane;
			SceneState = new SceneState();
		}

		public Vector3 Position { get; set; }
		public Vector3 TargetPosition { get; set; }
		public SceneEnvironment SceneEnvironment { get; set; }
		public SceneState SceneState { get; private set; }

		internal virtual void Update()
		{
			Update(Vector3.Up);
		}

		protected void Update(Vector3 up)
		{
			SceneState.View = Matrix.CreateLookAt(Position, TargetPosition, up);
			SceneState.Projection = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlane, farPlane);
			SceneState.ViewToWorld = Matrix.Invert(SceneState.View);
		}
	}

	/// <summary>
	/// A camera that sits and looks at offsets in its target entity's frame.
	/// </summary>
	public class ChaseCamera3D : TargetCamera3D
	{
		public ChaseCamera3D(float aspectRatio, float fieldOfView, float nearPlane, float farPlane)
			: base(aspectRatio, fieldOfView, nearPlane, farPlane)
		{
		}

		public ISceneEntity TargetEntity { get; set; }
		public Vector3 DesiredPositionOffset { get; set; }
		public Vector3 TargetPositionOffset { get; set; }

		public void Reset()
		{
			Position = Vector3.Transform(DesiredPositionOffset, TargetEntity.World);
			TargetPosition = Vector3.Transform(TargetPositionOffset, TargetEntity.World);
			Update(TargetEntity.World.Up);
		}

		internal override void Update()
		{
			Reset();
		}
	}
}
