// Namespaces of the game framework, SunBurn and BEPUphysics that the game's files import and call nothing from: each holds an internal marker, as a namespace exists in a library only with a type in it.

namespace Indiefreaks.Xna.Logic
{
	internal class NamespaceMarker
	{
	}
}

namespace Indiefreaks.Xna.Physics.Entities
{
	internal class NamespaceMarker
	{
	}
}

namespace Indiefreaks.Xna.Rendering.Gui.Panels
{
	internal class NamespaceMarker
	{
	}
}

namespace Indiefreaks.Xna.Rendering.Gui.Controls
{
	internal class NamespaceMarker
	{
	}
}

namespace SynapseGaming.LightingSystem.Effects
{
	internal class NamespaceMarker
	{
	}
}

namespace SynapseGaming.LightingSystem.Lights
{
	internal class NamespaceMarker
	{
	}
}

namespace SynapseGaming.LightingSystem.Shadows
{
	internal class NamespaceMarker
	{
	}
}

namespace SynapseGaming.LightingSystem.Utility
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.BroadPhaseEntries
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.Collidables
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.Entities.Prefabs
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.EntityStateManagement
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.PhysicsDrawing
{
	internal class NamespaceMarker
	{
	}
}

namespace BEPUphysics.CollisionShapes
{
	internal class NamespaceMarker
	{
	}
}
