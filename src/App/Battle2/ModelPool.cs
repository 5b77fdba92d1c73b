using System.Collections.Generic;

using UnityEngine;

namespace App.Battle2
{
    /// <summary>
    /// Marker models made from one source object. Taken models are shown, returned ones hidden and
    /// kept for reuse. Every instance keeps the source's name, which is how ModelLayer.Return finds
    /// the pool again.
    /// </summary>
    public sealed class ModelPool
    {
        private readonly World2 world;
        private readonly GameObject source;
        private readonly int capacity;
        private readonly Stack<Target> free = new Stack<Target>();

        public ModelPool(World2 world, GameObject source, int capacity)
        {
            this.world = world;
            this.source = source;
            this.capacity = capacity;
        }

        /// <summary>A free model, or a new one when none is left.</summary>
        public Target GetFree()
        {
            Target model = free.Count > 0 ? free.Pop() : Create();
            model.GameObject.SetActiveRecursively(true);
            return model;
        }

        public void Release(Target model)
        {
            model.GameObject.SetActiveRecursively(false);
            free.Push(model);
        }

        /// <summary>Makes new hidden models until capacity are free.</summary>
        public void RestoreFreeUpToCapacity()
        {
            while (free.Count < capacity)
            {
                Target model = Create();
                model.GameObject.SetActiveRecursively(false);
                free.Push(model);
            }
        }

        private Target Create()
        {
            Target model = new Target();
            model.GameObject = (GameObject)Object.Instantiate(source);
            model.GameObject.name = source.name;
            return model;
        }
    }
}
