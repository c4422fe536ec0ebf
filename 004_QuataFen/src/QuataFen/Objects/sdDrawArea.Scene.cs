using System.Runtime.CompilerServices;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Rebuilds the arrange lists from the document's entities, which is what the next frame
        /// draws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshScene()
        {
            sceneRenderer.ClearLists();
            for (int i = 0; i < addedObjects.Count; i++)
                sceneRenderer.AddObjectToArrange(addedObjects[i]);
            ArrangeSelected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateScene()
        {
            RefreshScene();
            Refresh();
        }

        /// <summary>
        /// Draws one frame into the control: the rendering context is made on the first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            if (!isInitialized)
            {
                hostHandle = host.Handle;
                renderer.CreateRenderContext();
                renderer.InitializeOpenGl();
                renderer.InitializeScene();
                isInitialized = true;
            }
            renderer.MakeContextCurrent();
            RefreshScene();
            renderer.RenderScene(host.ClientSize.Width, host.ClientSize.Height);
            // The new picture holds no cursor: the next move draws it afresh.
            cursor.isDrawn = false;
            cursor.needsInitialDraw = true;
        }

        internal void RaiseDrawAfter()
        {
            if (drawAfterHandler != null)
                drawAfterHandler(this, renderer);
        }
    }
}
