/*
 * Builds and caches meshes that hold one quad per cell of a totalWidth×totalHeight grid, split
 * across as many meshes as the per-mesh quad cap needs. GetMeshes returns the cached array while
 * the cell count matches and every mesh is alive. Otherwise it destroys the old meshes through
 * Cleanup and rebuilds them. The four vertices of each quad share the cell's position in -1..1
 * space, so the quad has no area of its own; uv carries the corner and uv2 the cell position. The
 * cache is static and shared by all callers.
 */
using UnityEngine;

namespace RALNEVAN.LowPolyCharacterPack
{
    internal class RALNEVANQuads
    {
		/// <summary>
		/// The cell count the cached meshes were built for.
		/// </summary>
		static int currentQuads;

        static Mesh[] meshes = null;

        /// <summary>
        /// Unity's == null is also true for destroyed meshes, so destroyed meshes force a rebuild
        /// too.
        /// </summary>
        static bool HasMeshes()
        {
            if (meshes == null)
            {
                return false;
            }
			
			foreach (Mesh m in meshes) 
			{
				if (m == null) 
				{
					return false;
				}
			}
			
            return true;
        }
		
		
		/// <summary>
		/// Null-safe; nulls each slot and then the array, so HasMeshes reports false afterwards.
		/// </summary>
		public static void Cleanup()
		{
			if (meshes == null) 
			{
				return;
			}
			
			for (int mID = 0; mID < meshes.Length; ++mID)
			{
				if (meshes[mID] != null) 
				{
					GameObject.DestroyImmediate(meshes[mID]);
					meshes[mID] = null;
				}
			}
			
			meshes = null;
		}

        public static Mesh[] GetMeshes(int totalWidth, int totalHeight)
        {
            if (HasMeshes() && currentQuads == totalWidth * totalHeight)
            {
                return meshes;
            }

			// Integer division gives 10833 quads per mesh, which is 43332 vertices and 64998
			// indices.
			int maxTrisPerMesh = 64998 / 6;
			
			int tris = totalWidth * totalHeight;
			
			currentQuads = tris;
			
			// For example 200×100 = 20000 cells gives ceil(20000/10833) = 2 meshes holding 10833
			// and 9167 quads; 0 cells gives an empty array.
			int meshCount = Mathf.CeilToInt(1f * tris / (1f * maxTrisPerMesh));

            Cleanup();
            meshes = new Mesh[meshCount];

			int i = 0;
            int currentMesh = 0;
			
			for (i = 0; i < tris; i += maxTrisPerMesh)
            {
                // Only the last chunk comes out shorter than maxTrisPerMesh.
                int triCount = Mathf.FloorToInt(Mathf.Clamp(tris - i, 0, maxTrisPerMesh));
                meshes[currentMesh] = GetMesh(triCount, i, totalWidth, totalHeight);
                currentMesh++;

            }

            return meshes;
        }

        static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight)
        {
            Mesh m = new Mesh();
            // DontSave keeps these meshes out of the scene; Cleanup, which GetMeshes also runs
            // before a rebuild, is the only place that destroys them.
            m.hideFlags = HideFlags.DontSave;
            Vector3[] v = new Vector3[triCount * 4];
			Vector2[] uv = new Vector2[triCount * 4];
			Vector2[] uv2 = new Vector2[triCount * 4];
            int[] tri = new int[triCount * 6];

            for (int i = 0; i < triCount; ++i)
            {
                // Relevant vertex data
                int i4 = i * 4;
                int i6 = i * 6;

                // The global cell index gives the column and row; with width 100, index 250 is x
                // 50, y 2.
                float x = ((triOffset + i) % totalWidth);
                float y = ((triOffset + i) / totalWidth);
				
                float posX = Mathf.Floor(x) / totalWidth;
                float posY = Mathf.Floor(y) / totalHeight;

                // Maps 0..1 to -1..1, so posX 0.5 becomes 0.
                Vector3 centerPos = new Vector3(posX * 2f - 1f, posY * 2f - 1f, 1f);
                v[i4 + 0] = centerPos;
                v[i4 + 1] = centerPos;
                v[i4 + 2] = centerPos;
                v[i4 + 3] = centerPos;

                uv[i4 + 0] = new Vector2(0f, 0f);
                uv[i4 + 1] = new Vector2(1f, 0f);
                uv[i4 + 2] = new Vector2(0f, 1f);
                uv[i4 + 3] = new Vector2(1f, 1f);
				
				uv2[i4 + 0] = new Vector2(posX, posY);
                uv2[i4 + 1] = new Vector2(posX, posY);
                uv2[i4 + 2] = new Vector2(posX, posY);
                uv2[i4 + 3] = new Vector2(posX, posY);
				
                // Two triangles, 0-1-2 and 1-2-3, cover the quad's four corners.
                tri[i6 + 0] = i4 + 0;
                tri[i6 + 1] = i4 + 1;
                tri[i6 + 2] = i4 + 2;
                tri[i6 + 3] = i4 + 1;
                tri[i6 + 4] = i4 + 2;
                tri[i6 + 5] = i4 + 3;
            }

            m.vertices = v;
            m.triangles = tri;
            m.uv = uv;
			m.uv2 = uv2;

            return m;
        }
    }
}
