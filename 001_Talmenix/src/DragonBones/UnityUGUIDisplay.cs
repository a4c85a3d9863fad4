/*
 * Draws a mesh built elsewhere on a UI canvas: the graphic makes no vertices of its own, and both
 * the PreRender rebuild and each Update hand sharedMesh to the CanvasRenderer.
 */
using UnityEngine;
using UnityEngine.UI;
using Mesh = UnityEngine.Mesh;

namespace DragonBones
{
    [DisallowMultipleComponent, RequireComponent(typeof(CanvasRenderer), typeof(RectTransform)), ExecuteInEditMode]
    public class UnityUGUIDisplay : MaskableGraphic
    {

        [HideInInspector]
        public Mesh sharedMesh;

        public override Texture mainTexture
        {
            get
            {
                // With no texture assigned, the material's main texture is used.
                return _texture == null ? material.mainTexture : _texture;
            }
        }
        
        private Texture _texture;

        public Texture texture
        {
            get
            {
                return _texture;
            }
            set
            {
                if (_texture == value)
                {
                    return;
                }

                _texture = value;
                // Marking the material dirty makes the canvas apply the new mainTexture; an equal
                // value returns early and skips this.
                SetMaterialDirty();
            }
        }
        
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // The generated geometry stays empty because the drawn mesh comes from sharedMesh.
            vh.Clear();
        }
            
        public override void Rebuild(CanvasUpdate update)
        {
            base.Rebuild(update);
            // A culled renderer gets no mesh here, but Update still sets it every frame.
            if (canvasRenderer.cull)
            {
                return;
            }

            switch (update)
            {
                case CanvasUpdate.PreRender:
                    canvasRenderer.SetMesh(sharedMesh);
                    break;
            }
        }

        private void Update()
        {
            canvasRenderer.SetMesh(sharedMesh);
        }
    }
}
