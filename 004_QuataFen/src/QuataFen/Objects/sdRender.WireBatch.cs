/*
 * Draws a WireBatch as separate line segments from client-side vertex arrays, either all in the
 * current colour or with a colour per vertex from the batch's ParameterBuffer. Each call enables
 * only the arrays it uses, points GL at the batch's buffers, draws, then disables those arrays.
 */
using System.Runtime.CompilerServices;
using Tao.OpenGl;
using WireBuffers;

namespace QuataFen.Objects
{
    public partial class sdRender
    {
        /// <summary>Draws the batch's lines in the current colour.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawWireBatch(WireBatch batch)
        {
            // A batch with no vertices or no position buffer draws nothing and changes no GL
            // state.
            if (batch.VertexCount == 0 || batch.PositionBuffer == null)
                return;
            Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
            // Three packed floats per vertex (stride 0).
            Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, batch.PositionBuffer);
            // GL_LINES pairs vertices, so 6 vertices give 3 segments and an odd last vertex is not
            // drawn.
            Gl.glDrawArrays(Gl.GL_LINES, 0, batch.VertexCount);
            Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
        }

        /// <summary>Draws the batch's lines, each vertex in the colour stored with it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawColoredWireBatch(WireBatch batch)
        {
            if (batch.VertexCount == 0 || batch.PositionBuffer == null)
                return;
            Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
            Gl.glEnableClientState(Gl.GL_COLOR_ARRAY);
            Gl.glVertexPointer(3, Gl.GL_FLOAT, 0, batch.PositionBuffer);
            // Three floats of colour per vertex, read in step with the positions.
            Gl.glColorPointer(3, Gl.GL_FLOAT, 0, batch.ParameterBuffer);
            Gl.glDrawArrays(Gl.GL_LINES, 0, batch.VertexCount);
            // The colour array is switched off so that a later DrawWireBatch, which sets no colour
            // array, draws in the current colour.
            Gl.glDisableClientState(Gl.GL_COLOR_ARRAY);
            Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);
        }
    }
}
