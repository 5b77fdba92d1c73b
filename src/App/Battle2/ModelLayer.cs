/*
 * Keeps one ModelPool per prefab, keyed by the hash of the prefab's name, and sends every take and
 * return to the matching pool.
 */
using System.Collections.Generic;

using UnityEngine;

namespace App.Battle2
{
    public sealed partial class ModelLayer
    {
        protected World2 world;

        /// <summary>
        /// Keys are string hashes, so two names that share a hash map to one key; Dictionary.Add in
        /// RegisterPool throws on a repeated key.
        /// </summary>
        protected Dictionary<int, ModelPool> poolsByNameHash = new Dictionary<int, ModelPool>();

        public ModelLayer(World2 gameAccess)
        {
            this.world = gameAccess;
        }

        public void RegisterPool(GameObject source, int poolCapacity)
        {
            var modelsPool = new ModelPool(world, source, poolCapacity);
            var key = source.name.GetHashCode();
            poolsByNameHash.Add(key, modelsPool);
        }

        public Target Take(GameObject source)
        {
            var key = source.name.GetHashCode();
            // Throws KeyNotFoundException when no pool was registered under this name.
            return poolsByNameHash[key].GetFree();
        }

        public void Return(Target model)
        {
            // The pool is found from the model's GameObject name, so that name must hash to the
            // key the pool was registered under.
            var key = model.GameObject.name.GetHashCode();
            poolsByNameHash[key].Release(model);
        }

        public void ClearAll()
        {
            // Each pool refills its free set up to capacity, while the registered pools themselves
            // remain.
            foreach (var item in poolsByNameHash.Values)
            {
                item.RestoreFreeUpToCapacity();
            }
        }
    }
}
