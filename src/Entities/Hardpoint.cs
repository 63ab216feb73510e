using Microsoft.Xna.Framework;

namespace TheTraverse.Entities
{
    /// <summary>
    /// Attachment point on a starship for engines, weapons and effects.
    /// </summary>
    internal class Hardpoint
    {
        /// <summary>
        /// Hardpoint kinds; the type field holds one of these, and nothing shown reads or writes
        /// these members yet.
        /// </summary>
        private enum HardpointType
        {
            Engine,
            Weapon,
            Effect
        }

        private Vector3 offset { get; set; }
        private int id { get; set; }
        private HardpointType type { get; set; }
    }
}
