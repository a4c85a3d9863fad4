/*
 * Rescales a texture on the GPU. It draws the source as a quad covering a new width×height render
 * target, then copies the pixels back into a readable Texture2D that the caller owns. The
 * temporary material and render target are destroyed before returning.
 */
using UnityEngine;

namespace Talmenix.Uno
{
    public static class ImageResizeHD
    {
        public static Texture2D Process(Texture tex, int width, int height)
        {
            var rtt = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
            rtt.Create();               
            Graphics.SetRenderTarget(rtt);
            GL.PushMatrix ();
            GL.Clear (true, true, Color.clear);
            GL.PopMatrix ();

            var m = new Material (Shader.Find("Unlit/Transparent"));
            m.mainTexture = tex;
            Graphics.SetRenderTarget (rtt);
            GL.PushMatrix ();
            // With the orthographic matrix the 0..1 quad fills the whole target, so the image is
            // stretched to the requested size whatever its aspect ratio.
            GL.LoadOrtho ();
            m.SetPass (0);
            GL.Begin(GL.QUADS);
            GL.TexCoord2( 0.0f, 0.0f );
            GL.Vertex3( 0.0f, 0.0f, 0.0f );
            GL.TexCoord2( 0.0f, 1.0f );
            GL.Vertex3( 0.0f, 1.0f, 0.0f );
            GL.TexCoord2( 1.0f, 1.0f );
            GL.Vertex3( 1.0f, 1.0f, 0.0f );
            GL.TexCoord2( 1.0f, 0.0f );
            GL.Vertex3( 1.0f, 0.0f, 0.0f );
            GL.End();
            GL.PopMatrix ();
			var outTexture = new Texture2D(rtt.width, rtt.height, TextureFormat.ARGB32, false);
			RenderTexture.active = rtt;
			outTexture.ReadPixels(new Rect(0, 0, outTexture.width, outTexture.height), 0,0);
			outTexture.Apply();
		    RenderTexture.active = null;
		    Object.Destroy(m);
		    Object.Destroy(rtt);
		    return outTexture;
        }
	}
}
