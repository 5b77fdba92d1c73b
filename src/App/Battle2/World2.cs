/*
 * Holds the battle's shared services as settable properties, the list of selectable targets and a
 * draw-order index of screen elements. Register files each element under its RenderingLayer and
 * then its RenderingOrder, creating buckets on demand and storing the list node on the element;
 * Unregister uses that node and drops buckets that become empty. EnumerateRenderables walks layers
 * and orders in ascending key order, and elements within a bucket in registration order.
 * FindBestTarget is the nearest-presentable search used for level objects.
 */
using System.Collections.Generic;

namespace App.Battle2
{
    public sealed class World2
    {
        /// <summary>
        /// The index runs from layer to order to elements; SortedDictionary keeps both key levels
        /// ascending, and that gives EnumerateRenderables its draw order.
        /// </summary>
        readonly SortedDictionary<int, SortedDictionary<int, LinkedList<ScreenElement>>> rendering = new SortedDictionary<int, SortedDictionary<int, LinkedList<ScreenElement>>>();

        public World2()
        {
            AllSelectables = new LinkedList<Target>();
        }


        /// <summary>
        /// LevelObjectManager adds its objects here and removes them again when they are
        /// unregistered.
        /// </summary>
        public LinkedList<Target> AllSelectables { get; private set; }
        public Deity God { get; set; }
        public BattleCamera ActiveCamera { get; set; }
        public WarriorManager DeadWarriorSoulsManager { get; set; }
        public SpellGlowController SpellGlowManager { get; set; }
        public RectangleLayer Rectangles { get; set; }
        public SpriteLayer Sprites { get; set; }
        public TextLayer Texts { get; set; }
        public FlyingTextManager FlyingResourcesTexts { get; set; }
        public ModelLayer Models { get; set; }
        public UnitManager Warriors { get; set; }
        public LevelObjectManager LevelObjs { get; set; }


        public void Register(ScreenElement e)
        {
            SortedDictionary<int, LinkedList<ScreenElement>> renderingDicetionaty;
            if (rendering.ContainsKey(e.RenderingLayer))
            {
                renderingDicetionaty = rendering[e.RenderingLayer];
            }
            else
            {
                renderingDicetionaty = new SortedDictionary<int, LinkedList<ScreenElement>>();
                rendering.Add(e.RenderingLayer, renderingDicetionaty);
            }

            LinkedList<ScreenElement> renderingOrderList;
            if (renderingDicetionaty.ContainsKey(e.RenderingOrder))
            {
                renderingOrderList = renderingDicetionaty[e.RenderingOrder];
            }
            else
            {
                renderingOrderList = new LinkedList<ScreenElement>();
                renderingDicetionaty.Add(e.RenderingOrder, renderingOrderList);
            }

            // The stored node lets Unregister remove the element without searching the list.
            e.RenderingNode = renderingOrderList.AddLast(e);
        }

        /// <summary>
        /// RenderingLayer and RenderingOrder must still hold the values used at Register; otherwise
        /// a lookup throws KeyNotFoundException, or Remove throws because the node belongs to
        /// another list.
        /// </summary>
        public void Unregister(ScreenElement e)
        {
            var renderingDicetionaty = rendering[e.RenderingLayer];
            var renderingOrderList = renderingDicetionaty[e.RenderingOrder];
            renderingOrderList.Remove(e.RenderingNode);
            // Empty buckets are pruned so that enumeration never visits them; a later Register
            // rebuilds them on demand.
            if (renderingOrderList.Count == 0)
            {
                renderingDicetionaty.Remove(e.RenderingOrder);
                if (renderingDicetionaty.Count == 0)
                {
                    rendering.Remove(e.RenderingLayer);
                }
            }
            e.RenderingNode = null;
        }

        public IEnumerable<ScreenElement> EnumerateRenderables()
        {
            // The walk is lazy, so registering or unregistering during enumeration changes the
            // collections under it, and the next step throws InvalidOperationException.
            foreach (var renderingDicetionaty in rendering.Values)
            {
                foreach (var renderingOrderList in renderingDicetionaty.Values)
                {
                    foreach (var e in renderingOrderList)
                    {
                        yield return e;
                    }
                }
            }
        }

        public IEnumerable<ScreenElement> C()
        {
            return EnumerateRenderables();
        }

        public T FindBestTarget<T>(Point refPos, LinkedList<T> linkedList) where T : Target
        {
            // Comparing squared distances avoids a square root. The strict less-than keeps the
            // earliest of equally close targets, and null comes back when none is presentable; for
            // example, squared distances 9, 4 and 4 pick the second target.
            FixedNumber minDist = FixedNumber.MaxValue;

            T closest = null;
            foreach (T l in linkedList)
            {
                if (l.Presentable)
                {
                    FixedNumber dist = ((Point)l.Position - refPos).LengthSq();
                    if (dist < minDist)
                    {
                        minDist = dist;
                        closest = l;
                    }
                }
            }
            return closest;
        }
    }
}
