using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QuataFen.Objects.Misc;
using QuataFen.sdGeometry;

namespace QuataFen.Objects
{
    public partial class sdDrawArea
    {
        /// <summary>
        /// Makes the entity part of this drawing without listing it. An entity new to the drawing
        /// takes the active layer, colour and line type; one that belongs to it already keeps its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AttachEntity(sdBase entity)
        {
            if (entity.drawArea == this)
                return;
            entity.drawArea = this;
            entity.LayerName = currentLayer.Name;
            sdColor colour = new sdColor();
            colour.ByColor = color.ByColor;
            colour.ColorIndex = color.ColorIndex;
            colour.RGBColor = color.RGBColor;
            entity.LineColor = colour;
            entity.LineType = lineTypes.Find(lineTypeName);
            entity.Regen();
        }

        /// <summary>Attaches the entity and lists it among the document's entities.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddObject(sdBase entity)
        {
            AttachEntity(entity);
            addedObjects.Add(entity);
            isModified = true;
            if (addObjectHandler != null)
                addObjectHandler();
            if (afterAddObjectHandler != null)
                afterAddObjectHandler();
        }

        /// <summary>Takes the entity out of the document and its selection; it can be added again.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveObj(sdBase entity)
        {
            addedObjects.Remove(entity);
            selection.SelectedObjs.Remove(entity);
            isModified = true;
            if (removeObjHandler != null)
                removeObjHandler();
        }

        public void RemoveObjectsFast(List<sdBase> entities)
        {
            HashSet<sdBase> removed = new HashSet<sdBase>(entities);
            addedObjects.RemoveAll(removed.Contains);
            selection.SelectedObjs.RemoveAll(removed.Contains);
            isModified = true;
        }

        /// <summary>Removes the entity and releases it; a tool with no pending entity passes null.</summary>
        public void DeleteObj(sdBase entity)
        {
            if (entity == null)
                return;
            RemoveObj(entity);
            entity.Dispose();
        }

        /// <summary>The extents of every entity of the document; both stay as they are when it is empty.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetMaxMinWorld(ref Point3D max, ref Point3D min)
        {
            bool found = false;
            for (int i = 0; i < addedObjects.Count; i++)
            {
                Point3D[] points = null;
                addedObjects[i].GetForMakMinCalPts(ref points);
                if (points == null)
                    continue;
                foreach (Point3D p in points)
                {
                    if (!found)
                    {
                        max = min = p;
                        found = true;
                        continue;
                    }
                    min = new Point3D(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Point3D(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
            }
        }

        public sdBox GetBoundingBox()
        {
            sdBox box = new sdBox();
            GetMaxMinWorld(ref box.max, ref box.min);
            return box;
        }
    }
}
