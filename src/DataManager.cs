using Microsoft.Xna.Framework.Graphics;
using TheTraverse.Entities;

namespace TheTraverse
{
    /// <summary>
    /// This class handles the constant game data such as starship definitions, sounds, 
    /// music and in general everything that is loaded at game startup and will be needed
    /// constantly during play.
    /// </summary>
    class DataManager
    {
        /// <summary>
        /// Nothing in the code shown ever sets or reads this array, and the constructor ignores
        /// manifestFile.
        /// </summary>
        private StarshipData[] starships;

        public DataManager(string manifestFile)
        {
        }
    }
}
