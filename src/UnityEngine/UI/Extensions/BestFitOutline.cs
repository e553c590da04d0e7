/*
 * Draws an outline around UI text by adding four shadow passes offset diagonally, with the offset
 * shrunk in proportion to the font size that best fit picked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Effects/Extensions/BestFit Outline")]
    public class BestFitOutline : Shadow
    {
        protected BestFitOutline()
        { }

        public override void ModifyMesh(Mesh mesh)
        {
            if (!IsActive())
                return;

            List<UIVertex> verts = new List<UIVertex>();
            using (VertexHelper vHob = new VertexHelper(mesh))
                vHob.GetUIVertexStream(verts);

            Vector2 effectDist = effectDistance;

            var text = GetComponent<Text>();
            float scaleFactor = 1;
            if (text && text.resizeTextForBestFit)
            {
                // For example, best fit picking size 20 with a max size of 41 gives 20 / 40 = 0.5,
                // so an effect distance of (2, 2) becomes 1 each way.
                scaleFactor = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }
            var start = 0;
            var end = verts.Count;

            // Each pass starts where the previous range ended, so it works on the vertices the
            // previous call appended; the four passes cover the four sign combinations of the
            // offset.
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDist.x * scaleFactor, effectDist.y * scaleFactor);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDist.x * scaleFactor, -effectDist.y * scaleFactor);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDist.x * scaleFactor, effectDist.y * scaleFactor);

            start = end;
            end = verts.Count;
            ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDist.x * scaleFactor, -effectDist.y * scaleFactor);            

            // The final vertex list is written back into the mesh as triangles.
            using (VertexHelper vHob = new VertexHelper())
            {
                vHob.AddUIVertexTriangleStream(verts);
                vHob.FillMesh(mesh);
            }
        }
    }
}
