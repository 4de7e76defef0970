/*
 * Holds global hooks that replace how pooled GameObjects are created and destroyed.
 * InstantiatePrefab and DestroyInstance call the assigned delegate when one is set. Otherwise they
 * fall back to Unity's Object.Instantiate or Object.Destroy. The delegate fields are static, so
 * one assignment affects every caller.
 */
using UnityEngine;


namespace PathologicalGames
{
    /// <summary>
    /// A static class to store all instantiate/destroy delegates to hook into.
    /// </summary>
    public static class InstanceHandler
    {
        /// <summary>
        /// You can override how PoolManager creates (instantiates) new instances
        /// globally be setting this to a function that takes:
        ///
        /// <para>  --  A GameObject to instantiate</para>
        /// <para>  --  The position you want it spawned at</para>
        /// <para>  --  The rotation you want to spawn it with</para>
        /// <para>  --  And returns an instance of the type GameObject</para>
        ///
        /// This is global, it will affect all pools.  This is probably only
        /// of use to you if you are building a mod system that wraps
        /// Object.Instantiate().
        ///
        /// To disable simply set the delegate to null.
        /// </summary>
        public static InstantiateDelegate InstantiateDelegates;
        public delegate GameObject InstantiateDelegate(GameObject prefab,
            Vector3 pos, Quaternion rot);


        /// <summary>
        /// You can overriding how PoolManagers destroy or clean up instances they
        /// despawn globally by setting this to a function that takes:
        ///
        /// <para>  --  A GameObject to destroy.</para>
        ///
        /// This is global, it will affect all pools.  This is probably only
        /// of use to you if you are building a mod system that wraps
        /// Object.Destroy().
        ///
        /// To disable simply set the delegate to null.
        /// </summary>
        public static DestroyDelegate DestroyDelegates;
        public delegate void DestroyDelegate(GameObject instance);


        /// <summary>
        /// Creates (instantiates) a GameObject.  If InstantiateDelegate is set
        /// then that will be called instead.
        /// </summary>
        /// <param name="prefab">GameObject to create an instance of.</param>
        /// <param name="pos">New instance's starting position.</param>
        /// <param name="rot">New instance's starting rotation.</param>
        internal static GameObject InstantiatePrefab( GameObject prefab,
            Vector3 pos, Quaternion rot
        )
        {
            // The delegate's result is returned as is, with no fallback to Instantiate, even when
            // it returns null. If several methods were combined into the delegate, all of them run
            // and only the last one's result is returned.
            if (InstantiateDelegates != null)
                return InstantiateDelegates(prefab, pos, rot);

            return (GameObject) UnityEngine.Object.Instantiate(prefab, pos, rot);
        }

        /// <summary>
        /// Destroy or clean up an instance.  If DestroyDelegate is set
        /// then that will be called instead.
        /// </summary>
        /// <param name="instance">Instance to destroy/clean up.</param>
        internal static void DestroyInstance(GameObject instance)
        {
            // With a delegate set, Object.Destroy is never called here, so the delegate alone
            // decides what happens to the instance.
            if (DestroyDelegates != null)
                DestroyDelegates(instance);
            else
                UnityEngine.Object.Destroy(instance);
        }
    }
}
