// Stand-in for the Unity UI package (Image, Text, Shadow and their mesh types) and its pointer-event
// interfaces: plain state for the scripts to set and read, and the vertex work that Shadow does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Holds the UI vertices that a text or image would draw.
    public class Mesh : Object
    {
        public List<UIVertex> vertices = new List<UIVertex>();
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float _fillAmount = 1;

        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool raycastTarget { get; set; } = true;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Math.Clamp(value, 0, 1); }
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; set; }
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> stream = new List<UIVertex>();

        public VertexHelper()
        {
        }

        public VertexHelper(Mesh mesh)
        {
            stream.AddRange(mesh.vertices);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(this.stream);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            stream.AddRange(verts);
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.vertices = new List<UIVertex>(stream);
        }

        public void Dispose()
        {
        }
    }

    public class Shadow : MonoBehaviour
    {
        protected Shadow()
        {
        }

        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);

        public bool IsActive()
        {
            return isActiveAndEnabled;
        }

        public virtual void ModifyMesh(Mesh mesh)
        {
        }

        // Moves the vertices from start to end by x, y in the shadow colour, and appends an unchanged
        // copy of them after the list, so that what they shadow draws over them.
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                v.position = v.position + new Vector3(x, y, 0);
                v.color = color;
                verts[i] = v;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
