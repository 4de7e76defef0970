using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Manages multiple spawn Pools.
    /// </summary>
    public static class PoolManager
    {
        /// <summary>
        /// A dictionary containing all pool instances, accessible by their key names.
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
