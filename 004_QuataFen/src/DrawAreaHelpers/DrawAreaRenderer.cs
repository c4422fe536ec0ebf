/*
 * Sorts draw-area entities into the category lists of a shared arrange context and draws those
 * lists through the area's renderer in fixed passes. A caller clears the lists, feeds entities
 * through AddObjectToArrange and removes duplicates with RegisterLists before calling a draw
 * method, since every draw method only reads the lists. The full passes draw wires with lighting
 * off, then turn on polygon offset and lighting for the shaded and Gouraud surfaces. They leave
 * lighting on, so later calls inherit that state unless they set it themselves. Release tears down
 * the overlay and the context, after which no other method can run.
 */
using System.Collections.Generic;
using System.ComponentModel;
using QuataFen.Objects;
using Overlays;
using Common;
using RenderEffects;
using SurfaceShading;

namespace DrawAreaHelpers
{
    /// <summary>
    /// The LicenseProvider attribute names the provider that LicenseManager.Validate consults when
    /// the constructor runs.
    /// </summary>
    [System.Serializable]
    [LicenseProvider(typeof(LicenseKeyProvider))]
    internal class DrawAreaRenderer
    {
        /// <summary>
        /// Built from the same area in the constructor and released in Release.
        /// </summary>
        private DrawAreaOverlay overlay;
        /// <summary>
        /// Holds the six lists that AddObjectToArrange fills and the draw methods read:
        /// ArrowInserts, Selected, Shaded, Gouraud, Wires and Others. It is internal, so other code
        /// in the assembly can reach the same lists.
        /// </summary>
        internal Display.ArrangeContext arrangeContext;
        /// <summary>
        /// Supplies both the renderer used by every pass and the addedObjects list that DrawObjects
        /// and DrawAll check first.
        /// </summary>
        private QuataFen.Objects.sdDrawArea drawArea;

        internal DrawAreaRenderer(QuataFen.Objects.sdDrawArea area)
        {
            // Validate throws a LicenseException when the license check fails, so no renderer gets
            // built in that case.
            LicenseManager.Validate(typeof(DrawAreaRenderer));

            arrangeContext = new Display.ArrangeContext();
            drawArea = area;
            overlay = new DrawAreaOverlay(area);
        }

        /// <summary>
        /// Null and frozen entities are ignored. Any other entity decides through AddArrangeObject
        /// which context lists it joins. Adding the same entity twice leaves duplicates until
        /// RegisterLists runs.
        /// </summary>
        public void AddObjectToArrange(sdBase entity)
        {
            if (entity == null)
            {
                return;
            }

            if (entity.Frozen)
            {
                return;
            }

            entity.AddArrangeObject(arrangeContext);
        }

        /// <summary>
        /// Empties all six lists but keeps the context itself. Call this before rebuilding the
        /// lists for a new frame, or entries pile up.
        /// </summary>
        public void ClearLists()
        {
            arrangeContext.ArrowInserts.Clear();
            arrangeContext.Selected.Clear();
            arrangeContext.Shaded.Clear();
            arrangeContext.Gouraud.Clear();
            arrangeContext.Wires.Clear();
            arrangeContext.Others.Clear();
        }

        /// <summary>
        /// The first list goes to RemoveDuplicateEntries and the other five go to
        /// RemoveDuplicateObjects. Keep that split when adding a list.
        /// </summary>
        public void RegisterLists()
        {
            sdDrawArea.RemoveDuplicateEntries(arrangeContext.ArrowInserts);
            sdDrawArea.RemoveDuplicateObjects(arrangeContext.Selected);
            sdDrawArea.RemoveDuplicateObjects(arrangeContext.Shaded);
            sdDrawArea.RemoveDuplicateObjects(arrangeContext.Gouraud);
            sdDrawArea.RemoveDuplicateObjects(arrangeContext.Wires);
            sdDrawArea.RemoveDuplicateObjects(arrangeContext.Others);
        }

        /// <summary>
        /// Returns early with nothing drawn when addedObjects is empty, even if the arrange lists
        /// still hold entries. Unlike DrawAll, this method does not check IsSelect, so selected
        /// entries in Wires, Shaded and Gouraud are drawn too.
        /// </summary>
        internal void DrawObjects()
        {
            int i;

            List<sdBase> RelationList = drawArea.addedObjects;
            int count = RelationList.Count;
            if (count == 0)
            {
                return;
            }

            // Lighting goes off first, so the wire pass draws in plain line colors.
            drawArea.renderer.DisableLight();

            count = RelationList.Count;
            for (i = 0; i < count; i++)
            {
                sdBase sdDrawObj = RelationList[i];
                // Each added object computes its bounding sphere before any list is drawn. This
                // covers objects that are not in any arrange list.
                sdDrawObj.PreCalculateBoundingSphere(drawArea.renderer, 0);
            }

            #region draw wire

            List<sdBase> RelationListUnSelectedWire = arrangeContext.Wires;

            #region ---draw wire---
            for (i = 0; i < RelationListUnSelectedWire.Count; i++)
            {
                sdBase sdDrawObj = RelationListUnSelectedWire[i];

                // The entity's LineColor is applied before each object is drawn, so every wire
                // keeps its own color.
                drawArea.renderer.SetLineColor(sdDrawObj.LineColor.Components);
                sdDrawObj.DrawWireObj(drawArea.renderer);
            }
            #endregion

            sdRender sdr = drawArea.renderer;
            // Polygon offset is turned on only after the wire pass. It therefore applies to the
            // surface passes below and not to the wires already drawn.
            sdr.EnablePolygonOffset();

            drawArea.renderer.EnableLight();
            
            #endregion

            #region --draw shade---
            List<sdBase> RelationListUnSelectedShade = arrangeContext.Shaded;

            for (i = 0; i < RelationListUnSelectedShade.Count; i++)
            {
                // Entries that are not ShadedObject are skipped without notice. The LineColor of
                // each drawn entry becomes its surface color.
                if (RelationListUnSelectedShade[i] is ShadedObject)
                {
                    //set line color
                    drawArea.renderer.SetSurfaceColor(RelationListUnSelectedShade[i].LineColor.Components);

                    (RelationListUnSelectedShade[i] as ShadedObject).DrawShadedObj(drawArea.renderer);
                }
            }
            #endregion


            #region --draw gouround----
            List<sdBase> RelationListUnSelectedGouround = arrangeContext.Gouraud;

            for (i = 0; i < RelationListUnSelectedGouround.Count; i++)
            {
                // Only GouraudObject entries are drawn. Like the shaded pass, it uses LineColor as
                // the surface color.
                if (RelationListUnSelectedGouround[i] is GouraudObject)
                {
                    //set line color
                    drawArea.renderer.SetSurfaceColor(RelationListUnSelectedGouround[i].LineColor.Components);
                    (RelationListUnSelectedGouround[i] as GouraudObject).DrawGouroundObj(drawArea.renderer);
                }
            }
            #endregion
        }

        /// <summary>
        /// Calls DrawSelectObj on every Selected entry whatever its IsSelect value. Lighting is
        /// not changed here, so the caller's state applies.
        /// </summary>
        internal void DrawSelected()
        {
            sdRender sdr = drawArea.renderer;

            #region ---draw select---
            List<sdBase> RelationListWire = arrangeContext.Selected;
            for (int i = 0; i < RelationListWire.Count; i++)
            {
                RelationListWire[i].DrawSelectObj(sdr);
            }
            #endregion
        }

        /// <summary>
        /// Reads the Selected list, not Wires. It draws the entries whose IsSelect is false and
        /// that lie inside the renderer's frustum, and it leaves lighting off afterwards.
        /// </summary>
        internal void DrawUnselectedWire()
        {
            sdRender sdr = drawArea.renderer;
            sdr.DisableLight();

            List<sdBase> RelationListWire = arrangeContext.Selected;
            for (int j = 0; j < RelationListWire.Count; j++)
            {
                if (!RelationListWire[j].IsSelect)
                {//draw
                    if(RelationListWire[j].InFrustum(sdr))
                    {
                        drawArea.renderer.SetLineColor(RelationListWire[j].LineColor.Components);
                        RelationListWire[j].DrawWireObj(drawArea.renderer);
                    }
                }
            }
        }

        /// <summary>
        /// Lighting is forced on before the glyphs are drawn. Every ArrowInserts entry must be an
        /// ArrowInsert: the `as` cast gives null for anything else, and DrawGlyph then throws.
        /// </summary>
        internal void DrawArrowGlyphs()
        {
            sdRender sdr = drawArea.renderer;
            sdr.EnableLight();

            for (int i = 0; i < arrangeContext.ArrowInserts.Count; i++)
            {
                DimensionArrows.ArrowInsert sd = arrangeContext.ArrowInserts[i] as DimensionArrows.ArrowInsert;
                sd.DrawGlyph(drawArea.renderer);
            }
        }

        /// <summary>
        /// Does not change lighting or polygon offset, so it draws under whatever state the caller
        /// set. With selected true, every Wires entry is drawn. With selected false, entries whose
        /// IsSelect is set are skipped.
        /// </summary>
        internal void DrawWire(bool selected)
        {
            List<sdBase> RelationListWire = arrangeContext.Wires;


            if (selected)
            {
                for (int i = 0; i < RelationListWire.Count; i++)
                {
                    //set line color
                    drawArea.renderer.SetLineColor(RelationListWire[i].LineColor.Components);
                    RelationListWire[i].DrawWireObj(drawArea.renderer);
                }
            }
            else
            {
                for (int i = 0; i < RelationListWire.Count; i++)
                {
                    if (!RelationListWire[i].IsSelect)
                    {
                        //set line color
                        drawArea.renderer.SetLineColor(RelationListWire[i].LineColor.Components);
                        RelationListWire[i].DrawWireObj(drawArea.renderer);
                    }
                }
            }
        }

        public void DrawShaded(bool selected)
        {
            List<sdBase> RelationListShade = arrangeContext.Shaded;

            if (!selected)
            {
                for (int i = 0; i < RelationListShade.Count; i++)
                {
                    if (RelationListShade[i] is ShadedObject)
                    {
                        //set line color
                        drawArea.renderer.SetSurfaceColor(RelationListShade[i].LineColor.Components);

                        (RelationListShade[i] as ShadedObject).DrawShadedObj(drawArea.renderer);
                    }
                }
                return;
            }


            for (int i = 0; i < RelationListShade.Count; i++)
            {
                if (!RelationListShade[i].IsSelect)
                {
                    if (RelationListShade[i] is ShadedObject)
                    {
                        //set line color
                        drawArea.renderer.SetSurfaceColor(RelationListShade[i].LineColor.Components);

                        (RelationListShade[i] as ShadedObject).DrawShadedObj(drawArea.renderer);
                    }
                }
            }

        }

        /// <summary>
        /// Does not change lighting, so the caller's state applies. With selected false, entries
        /// whose IsSelect is set are left out. With selected true, every GouraudObject in the list
        /// is drawn.
        /// </summary>
        public void DrawGouraud(bool selected)
        {
            #region ---draw gouround---
            List<sdBase> RelationListGouround = arrangeContext.Gouraud;

            if (!selected)
            {
                for (int i = 0; i < RelationListGouround.Count; i++)
                {
                    if (!RelationListGouround[i].IsSelect)
                    {
                        if (RelationListGouround[i] is GouraudObject)
                        {
                            //set line color
                            drawArea.renderer.SetSurfaceColor(RelationListGouround[i].LineColor.Components);
                            (RelationListGouround[i] as GouraudObject).DrawGouroundObj(drawArea.renderer);
                        }
                    }
                }
                return;
            }

            for (int i = 0; i < RelationListGouround.Count; i++)
            {
                if (RelationListGouround[i] is GouraudObject)
                {
                    //set line color
                    drawArea.renderer.SetSurfaceColor(RelationListGouround[i].LineColor.Components);
                    (RelationListGouround[i] as GouraudObject).DrawGouroundObj(drawArea.renderer);
                }
            }
            #endregion
        }

        /// <summary>
        /// Follows the same pass order as DrawObjects but skips entries whose IsSelect is set. It
        /// does not precompute bounding spheres and adds the DrawUnselectedWire pass. For example,
        /// a Wires entry with IsSelect true is left out here but would be drawn by DrawWire(true).
        /// </summary>
        internal void DrawAll()
        {
            int i;

            List<sdBase> RelationList = drawArea.addedObjects;
            int count = RelationList.Count;
            if (count == 0)
            {
                return;
            }


            // Lighting is off for both wire passes below and comes back on only after them.
            drawArea.renderer.DisableLight();

            count = RelationList.Count;

            #region draw wire

            List<sdBase> RelationListUnSelectedWire = arrangeContext.Wires;

            #region ---draw wire---
            for (i = 0; i < RelationListUnSelectedWire.Count; i++)
            {
                if (!RelationListUnSelectedWire[i].IsSelect)
                {
                    //set line color
                    drawArea.renderer.SetLineColor(RelationListUnSelectedWire[i].LineColor.Components);
                    RelationListUnSelectedWire[i].DrawWireObj(drawArea.renderer);
                }
            }
            #endregion

            // This also draws the unselected, in-frustum Selected entries while lighting is still
            // off. It must stay before the lit passes.
            DrawUnselectedWire();

            sdRender sdr = drawArea.renderer;
            // Polygon offset is turned on after the wire passes and before the lit surface passes,
            // the same order as in DrawObjects.
            sdr.EnablePolygonOffset();

            drawArea.renderer.EnableLight();



            #endregion

            #region --draw shade----
            List<sdBase> RelationListUnSelectedShade = arrangeContext.Shaded;

            for (i = 0; i < RelationListUnSelectedShade.Count; i++)
            {
                // The IsSelect test comes before the type test, so selected entries are skipped
                // whatever their type.
                if (!RelationListUnSelectedShade[i].IsSelect)
                {
                    if (RelationListUnSelectedShade[i] is ShadedObject)
                    {
                        //set line color
                        drawArea.renderer.SetSurfaceColor(RelationListUnSelectedShade[i].LineColor.Components);

                        (RelationListUnSelectedShade[i] as ShadedObject).DrawShadedObj(drawArea.renderer);
                    }
                }
            }
            #endregion


            #region ----- draw gouroud----
            List<sdBase> RelationListUnSelectedGouround = arrangeContext.Gouraud;

            for (i = 0; i < RelationListUnSelectedGouround.Count; i++)
            {
                if (!RelationListUnSelectedGouround[i].IsSelect)
                {
                    if (RelationListUnSelectedGouround[i] is GouraudObject)
                    {
                        //set line color
                        drawArea.renderer.SetSurfaceColor(RelationListUnSelectedGouround[i].LineColor.Components);
                        (RelationListUnSelectedGouround[i] as GouraudObject).DrawGouroundObj(drawArea.renderer);
                    }
                }
            }
            #endregion

        }

        /// <summary>
        /// The overlay is released before its field is cleared, and the context lists are emptied
        /// before the reference is dropped. Any draw or list method called afterwards finds
        /// drawArea or arrangeContext null and throws.
        /// </summary>
        internal void Release()
        {
            overlay.Release();
            overlay = null;

            drawArea = null;

            arrangeContext.Clear();
            arrangeContext = null;
        }

    }

}
