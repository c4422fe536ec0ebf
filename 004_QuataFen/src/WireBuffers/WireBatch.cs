/*
 * WireBatch builds wire-line vertex data for a renderer. Each Collect method keeps some of the
 * objects from a caller's list in Items and adds up the vertex counts they report. It then makes
 * sure the two float buffers are large enough and asks each kept object to write its data into
 * them. Every Collect method returns at once while NeedsRebuild is false and sets it to false when
 * it finishes, so a caller must set it to true to refresh the data. Items is only scratch space
 * and is emptied on every exit. Draw, DrawVia and DrawWith pass the whole batch to an sdRender.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QuataFen.Objects;
using System.ComponentModel;
using QuataFen.sdGeometry;

namespace WireBuffers
{
    /// <summary>
    /// 线框显示类
    /// </summary>
    [Serializable]
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class WireBatch
    {
        #region 实体成员
        /// <summary>
        /// Objects accepted in the current Collect pass; emptied before each Collect method
        /// returns.
        /// </summary>
        internal ArrayList Items;
        /// <summary>
        /// Holds six floats for each vertex of Capacity, so a Capacity of 100 gives 600 floats;
        /// written by the objects' AddWireLine calls.
        /// </summary>
        internal float[] ParameterBuffer;
        /// <summary>
        /// Sized the same as ParameterBuffer and filled by the same AddWireLine calls.
        /// </summary>
        internal float[] PositionBuffer;
        internal int[] Indices;
        /// <summary>
        /// Number of vertices the buffers were last sized for; zero after ReleaseBuffers, so the
        /// next positive count forces new arrays.
        /// </summary>
        internal int Capacity;
        /// <summary>
        /// After a rebuild this holds the count advanced by AddWireLine, not the total predicted by
        /// CalExtendedVertexNum; on an empty rebuild it is zero.
        /// </summary>
        internal int VertexCount;
        /// <summary>
        /// Gate for the Collect methods: while false they return without touching any state.
        /// </summary>
        internal bool NeedsRebuild;
        /// <summary>
        /// Set only by the constructor and not read within this class.
        /// </summary>
        internal bool IsActive;
        internal bool IsReady;
        #endregion

        #region 实体方法

        /// <summary>
        /// 清空对象列表
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ClearItems()
        {
            // Empties Items but keeps the buffers and Capacity; Items must be non-null, which
            // holds from construction until ReleaseBuffers.
            Items.Clear();
        }

        /// <summary>
        /// 清空线框数组
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ReleaseBuffers()
        {
            if (Items != null) Items.Clear();
            // Items stays null after this, so the Collect methods and ClearItems need it recreated
            // before use.
            Items = null;
            ParameterBuffer = null;
            PositionBuffer = null;
            Indices = null;
            Capacity = 0;
        }
        #endregion

        #region 实体构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal WireBatch()
        {
            // Runs before any field is set, so a failed validation throws and no instance is made.
            LicenseManager.Validate(typeof(WireBatch));

            Items = new ArrayList();
            // Starts true so the first Collect call builds the buffers.
            NeedsRebuild = true;
            IsActive = true;
            IsReady = true;
        }
        #endregion

        #region 实体成员
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void TouchParameterBuffer()
        {
            float[] _ = ParameterBuffer;
        }
        #endregion

        #region 实体方法
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CollectWireLines(ArrayList objects, bool skipSelected)
        {
            if (NeedsRebuild == false)
            {
                return;
            }
            int vertexNum = 0;
            Items.Clear();

            // Both branches leave out frozen objects; skipSelected also leaves out those whose
            // underlying sdBase is selected.
            if (skipSelected == true)
            {
                for (int i = 0; i < objects.Count; i++)
                {
                    Selection.SelectableObject item = objects[i] as Selection.SelectableObject;

                    QuataFen.Objects.sdBase obj = (QuataFen.Objects.sdBase)item.SelectedObject;

                    if (obj.IsSelect == false && obj.Frozen == false)
                    {
                        Items.Add(item);
                        // Adds this item's vertex count to the running total through the ref
                        // argument.
                        item.CalExtendedVertexNum(ref vertexNum);
                    }
                }
            }
            else
            {
                for (int i = 0; i < objects.Count; i++)
                {
                    Selection.SelectableObject item = objects[i] as Selection.SelectableObject;

                    QuataFen.Objects.sdBase obj = (QuataFen.Objects.sdBase)item.SelectedObject;

                    if (obj.Frozen == false)
                    {
                        Items.Add(item);
                        item.CalExtendedVertexNum(ref vertexNum);
                    }
                }
            }

            VertexCount = vertexNum;

            // An empty result leaves the existing buffers and Capacity as they are; VertexCount is
            // zero.
            if (vertexNum == 0)
            {
                NeedsRebuild = false;
                Items.Clear();
                return;
            }

            // Growth here is exact: 250 vertices with a Capacity of 200 gives a Capacity of 250
            // and two arrays of 1500 floats. Old contents are not copied because the fill loop
            // writes from the start.
            if (vertexNum > Capacity)
            {
                Capacity = vertexNum;
                PositionBuffer = null;
                Indices = null;
                ParameterBuffer = null;
                PositionBuffer = new float[Capacity * 3 * 2];
                ParameterBuffer = new float[Capacity * 3 * 2];
            }

            int id = 0;
            // Reset because AddWireLine advances VertexCount through the ref argument, just as it
            // advances id.
            VertexCount = 0;

            for (int i = 0; i < Items.Count; i++)
            {
                Selection.SelectableObject item = Items[i] as Selection.SelectableObject;

                QuataFen.Objects.sdBase obj = (QuataFen.Objects.sdBase)item.SelectedObject;

                if (obj.Frozen == false)
                {
                    // Gives the item's own Transform, whereas CollectUnfrozenObjects passes an
                    // identity matrix.
                    item.AddWireLine(PositionBuffer, ParameterBuffer, ref id, ref VertexCount, item.Transform);
                }
            }

            NeedsRebuild = false;
            Items.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CollectLineObjects(List<sdBase> objList, bool skipSelected)
        {
            if (NeedsRebuild == false)
            {
                return;
            }
            int vertexNum = 0;
            Items.Clear();

            // An object is kept only if it is unfrozen or an sdInsert, is not an sd3DFace, has a
            // PenWidth of at most 1, has no SourceObject or a SourceObject without a DashPattern,
            // and is an sdLine or sdPolyline.
            if (skipSelected == true)
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    sdBase obj = objList[i];

                    if (obj.IsSelect == false)
                    {
                        // Frozen objects pass this test only as sdInserts; the later fill loop
                        // still skips any frozen entry.
                        if (obj.Frozen == false || obj is QuataFen.Objects.sdInsert)
                        {
                            if (obj is QuataFen.Objects.sd3DFace == false && obj.PenWidth <= 1)
                            {
                                // With a SourceObject present, an object is kept only when that
                                // source has no DashPattern.
                                if (obj.SourceObject == null || (obj.SourceObject != null && obj.SourceObject.DashPattern == null))
                                {
                                    if (obj is QuataFen.Objects.sdLine || obj is QuataFen.Objects.sdPolyline)
                                    {
                                        Items.Add(obj);
                                        obj.CalExtendedVertexNum(ref vertexNum);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    sdBase obj = objList[i];

                    if (obj.Frozen == false || obj is QuataFen.Objects.sdInsert)
                    {
                        if (obj is QuataFen.Objects.sd3DFace == false && obj.PenWidth <= 1)
                        {
                            if (obj.SourceObject == null || (obj.SourceObject != null && obj.SourceObject.DashPattern == null))
                            {
                                if (obj is QuataFen.Objects.sdLine || obj is QuataFen.Objects.sdPolyline)
                                {
                                    Items.Add(obj);
                                    obj.CalExtendedVertexNum(ref vertexNum);
                                }
                            }
                        }
                    }
                }
            }

            VertexCount = vertexNum;
            // Inserts in the list get ApplyByBlockProperties called on both the empty path and the normal path,
            // so that call happens whenever a rebuild runs.
            if (vertexNum == 0)
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    if (objList[i] is QuataFen.Objects.sdInsert)
                    {
                        (objList[i] as QuataFen.Objects.sdInsert).ApplyByBlockProperties();
                    }
                }
                NeedsRebuild = false;
                Items.Clear();
                return;
            }

            if (vertexNum > Capacity)
            {
                // Adds 10000 vertices of headroom: 250 vertices give a Capacity of 10250 and
                // arrays of 61500 floats, so later rebuilds of up to 10250 vertices reuse the
                // arrays.
                Capacity = vertexNum + 10000;
                PositionBuffer = null;
                Indices = null;
                ParameterBuffer = null;
                PositionBuffer = new float[Capacity * 3 * 2];
                ParameterBuffer = new float[Capacity * 3 * 2];
            }

            int id = 0;
            VertexCount = 0;

            for (int i = 0; i < Items.Count; i++)
            {
                sdBase obj = Items[i] as QuataFen.Objects.sdBase;

                // Leaves out any frozen entry that came in through the sdInsert test, so only
                // unfrozen objects write data.
                if (obj.Frozen == false)
                {
                    // This overload takes no matrix.
                    obj.AddWireLine(PositionBuffer, ParameterBuffer, ref id, ref VertexCount);
                }
            }

            NeedsRebuild = false;
            Items.Clear();

            // Runs for every sdInsert in objList, whether or not it passed the filters, after the
            // buffers are filled.
            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i] is QuataFen.Objects.sdInsert)
                {
                    (objList[i] as QuataFen.Objects.sdInsert).ApplyByBlockProperties();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CollectUnfrozenObjects(List<sdBase> objList, bool skipSelected)
        {
            if (NeedsRebuild == false)
            {
                return;
            }
            int vertexNum = 0;
            Items.Clear();

            if (skipSelected == true)
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    sdBase obj = objList[i];

                    // Same selection and freezing filter as CollectWireLines, applied directly to
                    // sdBase objects with no type or pen tests.
                    if (obj.IsSelect == false && obj.Frozen == false)
                    {
                        Items.Add(obj);
                        obj.CalExtendedVertexNum(ref vertexNum);
                    }
                }
            }
            else
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    sdBase obj = objList[i];

                    if (obj.Frozen == false)
                    {
                        Items.Add(obj);
                        obj.CalExtendedVertexNum(ref vertexNum);
                    }
                }
            }

            VertexCount = vertexNum;
            if (vertexNum == 0)
            {
                NeedsRebuild = false;
                Items.Clear();
                return;
            }

            // Exact growth as in CollectWireLines, with no headroom.
            if (vertexNum > Capacity)
            {
                Capacity = vertexNum;
                PositionBuffer = null;
                Indices = null;
                ParameterBuffer = null;
                PositionBuffer = new float[Capacity * 3 * 2];
                ParameterBuffer = new float[Capacity * 3 * 2];
            }

            int id = 0;
            VertexCount = 0;
            // A single identity matrix is shared by every AddWireLine call in this pass, so no
            // transform is applied to the written positions.
            sdMatrix matrix = new sdMatrix();
            matrix.SetIdentity();

            for (int i = 0; i < Items.Count; i++)
            {
                sdBase obj = Items[i] as QuataFen.Objects.sdBase;

                if (obj.Frozen == false)
                {
                    obj.AddWireLine(PositionBuffer, ParameterBuffer, ref id, ref VertexCount, matrix);
                }
            }

            NeedsRebuild = false;
            Items.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Draw(QuataFen.Objects.sdRender render)
        {
            // Draw always takes the colored path through DrawWith; DrawVia is the route to
            // DrawWireBatch.
            DrawWith(render);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DrawVia(QuataFen.Objects.sdRender render)
        {
            // Hands the whole batch, buffers and VertexCount included, to the renderer's
            // DrawWireBatch.
            render.DrawWireBatch(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DrawWith(QuataFen.Objects.sdRender render)
        {
            // Hands the batch to DrawColoredWireBatch; Draw calls this method.
            render.DrawColoredWireBatch(this);
        }
        #endregion
    };
};
