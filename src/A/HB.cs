/*
 * Draws a textured strip behind every live projectile, grouped by EProjectile type. The
 * constructor builds one GB, holding a mesh and a material, per enum value. Each call to C
 * rebuilds that type's mesh from its projectiles and draws it at once. For each projectile it
 * samples points along the path at times behind the current one. It puts a top and a bottom vertex
 * on either side of each point and joins neighbouring pairs with two triangles. Colour and alpha
 * come from the sample position, the post-flight fade and the brightness argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace A
{
    public sealed partial class HB
    {
        /// <summary>
        /// Holds one entry per EProjectile value, all added by the constructor, so the lookups in C
        /// never miss a type.
        /// </summary>
        protected System.Collections.Generic.Dictionary<EProjectile, HB.GB> tails = new System.Collections.Generic.Dictionary<EProjectile, HB.GB> ();
        public HB (Texture2D[] textures)
        {
            // The enum's integer value doubles as the index into textures. A value at or beyond
            // the array's length gets a null texture rather than failing.
            foreach (EProjectile projectileType in System.Enum.GetValues(typeof(EProjectile))) {
                int index = (int)projectileType;
                Texture2D texture = null;
                if (index < textures.Length) {
                    texture = textures[index];
                }
                var tail = new HB.GB (texture);
                tails.Add (projectileType, tail);
            }
        }

        /// <summary>
        /// Combines brightness with the configured BrightnessMin into a single factor that later
        /// scales every vertex colour of every tail.
        /// </summary>
        public void C (HK projectiles, CQ origin, ZP brightness)
        {
            var brightnessMin = Global.Consts.Battle.Particles.ProjectilesTail.BrightnessMin;
            var brightnessFactor = ZP.E (brightnessMin, ZP.C (ZP.F (ZP.D (1f), brightnessMin), brightness));
            foreach (EProjectile projectileType in System.Enum.GetValues(typeof(EProjectile))) {
                var list = projectiles.Projectiles[projectileType];
                var count = list.Count;
                // A type with no projectiles is skipped entirely, so its mesh is neither cleared
                // nor drawn this call.
                if (count == 0) {
                    continue;
                }
                var tail = tails[projectileType];
                // vertices
                UnityEngine.Vector3[] vertices = null;
                UnityEngine.Vector2[] uvs = null;
                int[] triangles = null;
                UnityEngine.Color[] colors = null;
                // Clearing first lets Unity accept vertex arrays of a different size from the
                // previous frame's without checking them against the old triangles.
                tail.Mesh.Clear ();
                vertices = new UnityEngine.Vector3[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
                uvs = new UnityEngine.Vector2[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
                triangles = new int[count * Global.Consts.Battle.Particles.ProjectilesTail.TrianglePoints];
                colors = new UnityEngine.Color[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
                // Top vertices take the even slots and bottom vertices the odd ones. Both advance
                // by 2 per sample and keep running across projectiles, so each projectile owns a
                // contiguous block of Vertices entries.
                var topIndex = 0;
                var projectileIndex = 0;
                var bottomIndex = 1;
                var triangleIndex = 0;
                foreach (var projectile in list) {
                    // The side direction comes from the projectile's horizontal vector and its
                    // offset from origin, normalized. Its Y and Z are then swapped, matching the
                    // swap applied to each sampled point.
                    var relative = CQ.Cross (projectile.Balistics.HorizontalVector, CQ.T (projectile.Balistics.Position, origin));
                    var side = relative.Normalized;
                    side = new CQ (side.X, side.Z, side.Y);
                    var progress = ZP.D (projectile.Balistics.Time, projectile.Balistics.ProjectileFlyTime);
                    // position
                    for (var i = 0; i < Global.Consts.Battle.Particles.ProjectilesTail.PathPositions; i += 2) {
                        var time = progress;
                        if (i == 0) {
                            time = ZP.F (time, ZP.D (ZP.D (Global.Consts.Battle.Particles.ProjectilesTail.TailStartDist, projectile.Balistics.HorizontalSpeed), projectile.Balistics.ProjectileFlyTime));
                        } else {
                            time = ZP.F (time, ZP.D (ZP.D (ZP.E (Global.Consts.Battle.Particles.ProjectilesTail.TailSecondDist, ZP.C (Global.Consts.Battle.Particles.ProjectilesTail.TailNextQuadsLen, ZP.D (i - 2))), projectile.Balistics.HorizontalSpeed), projectile.Balistics.ProjectileFlyTime));
                        }
                        // EQ.Clamp01 limits the time before sampling, since points behind the launch
                        // would fall outside the flight.
                        time = EQ.Clamp01 (time);
                        var point = projectile.Balistics.C (time);
                        point = new CQ (point.X, point.Z, point.Y);
                        // up down coordinates
                        var offset = ZP.D (-0.05f + 0.1f * i / Global.Consts.Battle.Particles.ProjectilesTail.PathPositions);
                        // Top and bottom both combine the point with side scaled by offset, via U
                        // for the top and T for the bottom.
                        vertices [topIndex] = CQ.U (point, CQ.J (side, offset)).C ();
                        vertices [bottomIndex] = CQ.T (point, CQ.J (side, offset)).C ();
                        var alphas = new ZP[]{ ZP.D (0.02f), ZP.D (0.03f), ZP.D (0.04f), ZP.D (0.05f), ZP.D (0.06f), ZP.D (0.07f) };
                        var alpha = alphas[i];
                        // Time is held at no less than ProjectileFlyTime, so fade depends only on
                        // how far Time has run past the flight, measured against TotalTime's span
                        // beyond ProjectileFlyTime.
                        var fade = ZP.F (ZP.D (1f), ZP.D (ZP.F (EQ.Max (projectile.Balistics.Time, projectile.Balistics.ProjectileFlyTime), projectile.Balistics.ProjectileFlyTime), ZP.F (projectile.Balistics.TotalTime, projectile.Balistics.ProjectileFlyTime)));
                        // RGB are all MaxAlpha and alpha comes from the per-sample alpha and fade.
                        // Multiplying a Unity Color by a float scales all four channels, so
                        // brightness dims opacity as well.
                        var color = new UnityEngine.Color (Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.ToFloat (), Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.ToFloat (), Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.ToFloat (), ZP.C (alpha, fade).ToFloat ());
                        color *= brightnessFactor.ToFloat ();
                        // Both edge vertices share one colour, so colour varies only along the
                        // strip, never across it.
                        colors [topIndex] = color;
                        colors [bottomIndex] = color;
                        // u follows the sample's time along the path so the texture runs
                        // lengthwise, while v is 0 on the top edge and 1 on the bottom edge.
                        var u = (ZP.C (ZP.C (time, projectile.Balistics.ProjectileFlyTime), projectile.Balistics.HorizontalSpeed)).ToFloat ();
                        uvs [topIndex] = new UnityEngine.Vector2 (u, 0);
                        uvs [bottomIndex] = new UnityEngine.Vector2 (u, 1);
                        topIndex += 2;
                        bottomIndex += 2;
                    }
                    // Each quad joins sample pairs quad and quad+1. For example, projectileIndex 0
                    // and quad 1 give baseVertex 2 and the triangles 2,3,4 and 3,4,5.
                    for (var quad = 0; quad < Global.Consts.Battle.Particles.ProjectilesTail.Quads; quad++) {
                        var baseVertex = projectileIndex * Global.Consts.Battle.Particles.ProjectilesTail.Vertices + quad * 2;
                        triangles [triangleIndex++] = baseVertex;
                        triangles [triangleIndex++] = baseVertex + 1;
                        triangles [triangleIndex++] = baseVertex + 2;
                        triangles [triangleIndex++] = baseVertex + 1;
                        triangles [triangleIndex++] = baseVertex + 2;
                        triangles [triangleIndex++] = baseVertex + 3;
                    }
                    projectileIndex += 1;
                }
                // Vertices are assigned before triangles because Unity checks triangle indices
                // against the current vertex count.
                tail.Mesh.vertices = vertices;
                tail.Mesh.uv = uvs;
                tail.Mesh.triangles = triangles;
                tail.Mesh.colors = colors;
                // DrawMeshNow renders immediately with whatever pass is active, so SetPass must
                // come first. Vertices are already world positions, hence the zero origin and
                // identity rotation.
                tail.Material.SetPass (0);
                UnityEngine.Graphics.DrawMeshNow (tail.Mesh, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            }
        }

        /// <summary>
        /// Per-type render state: one mesh, rebuilt on every draw, and a material whose texture may
        /// be null, tinted white.
        /// </summary>
        protected sealed class GB
        {
            public Mesh Mesh;
            public Material Material;
            public GB (Texture2D texture)
            {
                Mesh = new Mesh ();
                Material = new Material (UnityEngine.Shader.Find (WQ.C (6445)));
                Material.mainTexture = texture;
                Material.color = UnityEngine.Color.white;
            }
        }
    }
}
