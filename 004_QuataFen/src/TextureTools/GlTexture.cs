/*
 * Keeps an OpenGL 2D texture handle together with ambient, diffuse and specular colors and a
 * quality value. The constructor sets mid-gray colors and marks that no texture exists yet.
 * UploadTexture drops any earlier texture, then makes and binds a new one from BGRA pixel data
 * with mipmaps.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Tao.OpenGl;

namespace TextureTools {
    class GlTexture {
        public float[] AmbientColor;
        public float[] DiffuseColor;
        public float[] SpecularColor;
        public int Quality;
        /// <summary>
        /// A value of -1 means no texture name has been generated yet.
        /// </summary>
        int textureId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetTextureId() {
            return textureId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UploadTexture(int width, int height, IntPtr pixels) {
            Gl.glEnable(Gl.GL_TEXTURE_2D);
            int[] ids = new int[1];
            // Deleting the old name stops repeated uploads from piling up textures. The first call
            // skips this because the id is still -1.
            if (textureId != -1)
                Gl.glDeleteTextures(1, new int[] { textureId });
            Gl.glGenTextures(1, ids);
            textureId = ids[0];
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, textureId);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            // This filter samples mipmap levels, which gluBuild2DMipmaps below fills in.
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR_MIPMAP_NEAREST);
            Gl.glTexEnvf(Gl.GL_TEXTURE_ENV, Gl.GL_TEXTURE_ENV_MODE, Gl.GL_MODULATE);
            // pixels must hold width*height*4 bytes in BGRA order.
            Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGB8, width, height, 0, Gl.GL_BGRA_EXT, Gl.GL_UNSIGNED_BYTE, pixels);
            Glu.gluBuild2DMipmaps(Gl.GL_TEXTURE_2D, 4, width, height, Gl.GL_BGRA_EXT, Gl.GL_UNSIGNED_BYTE, pixels);
            Gl.glDisable(Gl.GL_TEXTURE_2D);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GlTexture() {
            AmbientColor = new float[] { 0.5f, 0.5f, 0.5f };
            DiffuseColor = new float[] { 0.5f, 0.5f, 0.5f };
            SpecularColor = new float[] { 0.5f, 0.5f, 0.5f };
            Quality = 50;
            textureId = -1;
        }
    }
}
