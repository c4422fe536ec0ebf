/*
 * Reads INSERT, CIRCLE and linear or angular dimension entities from a text stream, one group code
 * and value pair at a time. Each of the three readers loops over ReadEntry and ReadRawValue until
 * its own end marker and collects values into locals. It then builds the object through the shared
 * DrawArea field, setting DrawArea's active layer, line weight and, for dimensions, dimension
 * style first. The dimension reader may queue arrow block names that have no block yet in the
 * static DeferredItems list, to be bound later. ReadInsert and the dimension reader turn any
 * exception into a null result, while ReadCircle lets exceptions pass to the caller.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel; //用于许可证变量
using System.Windows.Forms;
using System.IO;

using QuataFen;
using QuataFen.sdGeometry;
using QuataFen.Objects;
using DimensionArrows;
using ColorStyle;
using Constants = QuataFen.Objects.Constants;
using sdGeometry = QuataFen.sdGeometry;



namespace DxfImport
{
    internal partial class DxfReader
    {
        

        /// <summary>
        /// ReadLinearOrAngularDimension adds to this shared static list only when an arrow name has
        /// no block yet, so it has to exist before that reader runs.
        /// </summary>
        internal static List<DeferredEntity> DeferredItems; //在读取文件前清空list然后存ref的字符串在里面，读取完时，遍历list，给它们赋值
        /// <summary>
        /// Block, line type, style and layer lookups and entity creation all go through this field,
        /// so it must be set before any reader runs; ReadCircle has no try block and fails outright
        /// if it is null.
        /// </summary>
        private sdDrawArea DrawArea;
        /// <summary>
        /// Reads one INSERT entity: block reference, base point, scale, rotation, extrusion and
        /// attached attributes. It then builds an sdInsert whose Frame holds three transformed axis
        /// points plus a base point. It returns null if anything in the read or the build throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        //插入图元
        public sdInsert ReadInsert(StreamReader reader,sdDrawArea drawArea)
        {
            
            try
            {//可以用class Point3D结构
                // Scale defaults to 1 on each axis, so a missing scale group leaves that axis
                // unscaled.
                sdGeometry.Point3D scale = new sdGeometry.Point3D(1, 1, 1);
                double yaw_angle = 0;

                sdGeometry.Point3D pbase = new sdGeometry.Point3D(0, 0, 0);
                sdGeometry.Point3D extrusion = new sdGeometry.Point3D(0, 0, 1);
                // Colour starts at 256 and is passed as read to ApplyEntityColor when no colour
                // group appears.
                int color = 256;
                string layer = "";
                string blockname = "";
                string LineType = StringTable.StringTable.aml(35984);


                String buf = "";
                // The loop stops on this marker by default; the flags branch below can swap it for
                // another one.
                string endMarker = StringTable.StringTable.aml(36002);
                string handle = "";


                // Common groups such as handles and colours that no branch below matches are
                // handed to SkipCommonGroup, which records what it consumes in this context; the
                // context is applied to the insert last.
                EntityContext context = new EntityContext();

                // get block data
                List<sdBase> attribdefs = new List<sdBase>();
              
                // read insert data 
                do
                {
                    // Each handled branch clears buf after reading its value, so that a value
                    // which happens to equal endMarker cannot end the loop early. An entry that no
                    // branch and no SkipCommonGroup call consumes keeps its text in buf and is
                    // compared with endMarker.
                    buf = ReadEntry(reader);
                    if (buf == StringTable.StringTable.aml(36008))
                    {
                        blockname = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36014))
                    {
                        handle = ReadEntry(reader);
                    }
                    else if (buf == StringTable.StringTable.aml(36020))
                    {
                        layer = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36026))
                    {
                        LineType = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36032))
                    {
                        buf = ReadRawValue(reader);
                        color = ParseInt(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36040))
                    {//坐标点
                        // The point is read as x, a discarded entry, y, a discarded entry, z. The
                        // discarded reads take the group code lines that sit between the three
                        // values.
                        buf = ReadRawValue(reader);
                        pbase.x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        pbase.y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        pbase.z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36048))
                    {
                        buf = ReadRawValue(reader);
                        // Only a flags value of exactly 1 switches the end marker, so a value such
                        // as 3 keeps the default marker.
                        int flags = ParseInt(buf);
                        if (flags == 1)
                        {
                            endMarker = StringTable.StringTable.aml(36056);
                        }
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36072))
                    {
                        buf = ReadRawValue(reader);
                        scale.x = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36080))
                    {
                        buf = ReadRawValue(reader);
                        scale.y = ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36088))
                    {
                        buf = ReadRawValue(reader);
                        scale.z = ParseDouble(buf);

                        buf = "";

                    }
                    else if (buf == StringTable.StringTable.aml(36096))
                    {
                        buf = ReadRawValue(reader);
                        yaw_angle = ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36104))
                    {
                        buf = ReadRawValue(reader);
                        // This value is parsed and dropped. The parse consumes the entry, and a
                        // malformed number can still throw into the outer catch.
                        ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36112))
                    {
                        buf = ReadRawValue(reader);
                        ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36120))
                    {
                        buf = ReadRawValue(reader);
                        ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36128))
                    {
                        buf = ReadRawValue(reader);
                        ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36136))
                    {
                        // Same x, skip, y, skip, z pattern as the base point. The extrusion vector
                        // defaults to (0,0,1) when the group is absent.
                        buf = ReadRawValue(reader);
                        extrusion.x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        extrusion.y = ParseDouble(buf);

                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        extrusion.z = ParseDouble(buf);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36146))
                    {
                        // Attributes read here are held until the insert exists and are filtered
                        // by their Text below.
                        sdBase attribute =  ReadAttribute(reader);
                        attribdefs.Add(attribute);
                        buf = "";
                    }
                    else if (SkipCommonGroup(buf, reader, context) == 1)
                    {
                        buf = "";
                    }

                } while (buf != endMarker);  // end of insert entry

                // The block is looked up by the name read above. It is looked up only after the
                // loop because the name may come at any position in the entity.
                sdBlock block = FindBlock(blockname);

                sdInsert insert = new sdInsert();
                insert.Label = handle;
                insert.SetBlock(block);
                insert.DrawArea = DrawArea;


                //set attribute
                insert.LayerName = layer;
                // Label is set twice: first from the handle, then from the block name, which is
                // the value that stays.
                insert.Label = blockname;

                try {
                    // An exception from applying the colour is swallowed, so a bad colour value
                    // still yields an insert.
                    ApplyEntityColor(insert, color);
                }catch {

              }

                //求解矩阵变换矩阵
                insert.InitializeOCSAxis(pbase);

                //镜像操作 
                if (scale.x < 0) { insert.MirrorSigns.x = -1; } else { insert.MirrorSigns.x = 1; }
                // A negative scale is kept only as a mirror sign of -1, and the matrix below uses
                // the absolute value; for example scale.x = -2 gives MirrorSigns.x = -1 and a
                // scale factor of 2.
                if (scale.y < 0) { insert.MirrorSigns.y = -1; } else { insert.MirrorSigns.y = 1; }
                if (scale.z < 0) { insert.MirrorSigns.z = -1; } else { insert.MirrorSigns.z = 1; }



                //scale操作， 以下会进行插入处理，分别进行缩放，与绕Z轴的yaw旋转，以及坐标系转化。

                //先进行缩放
                sdMatrix matrix = new sdMatrix();
                // Scaling and rotation are done about the world origin, so they act on the three
                // axis points before the base point is added back.
                Point3D origin = new Point3D(0,0,0);
                matrix.SetIdentity();

                // Only the first three Frame entries are scaled (count 3), which leaves Frame[3]
                // as set by InitializeOCSAxis.
                matrix.Scale(Math.Abs(scale.x),
                             Math.Abs(scale.y),
                             Math.Abs(scale.z),
                             origin);

                // The point count of 3 again keeps Frame[3] out of the scale.
                sdMatrix.TransformPoints(insert.Frame, matrix.mat, 3);

                //然后绕yaw旋转z轴
                matrix.SetIdentity();
                // The yaw rotation is about the axis given by Frame[2] after scaling, using the
                // negated angle read from the entity.
                matrix.Rotate(origin, insert.Frame[2], -yaw_angle);
                sdMatrix.TransformPoints(insert.Frame, matrix.mat, 3);

                //基点在新坐标系下重置
                matrix.SetIdentity();
                // The extrusion matrix is applied to all four Frame points, the base point
                // included, so the axes and the base end up in the same coordinate system.
                sdMath.GetMatrixDxf(extrusion, matrix);
                matrix.TransFormPts(insert.Frame, 4);


                //平移
                for (int k = 0; k < 3; k++)
                {
                    // Each axis point is shifted by the transformed base point; for example, an
                    // axis point at (1,0,0) with Frame[3] at (5,2,0) becomes (6,2,0).
                    insert.Frame[k].x += insert.Frame[3].x;
                    insert.Frame[k].y += insert.Frame[3].y;
                    insert.Frame[k].z += insert.Frame[3].z;
                }


                //加入基点
                insert.VertexList.Add(insert.Frame[3]);

                // The line type is looked up by name in DrawArea.LineTypes; the default name
                // applies when the entity gives none.
                insert.LineType = DrawArea.LineTypes.Find(LineType);


                insert.SetBlockLineType();
                context.ApplyColor(insert);
                // Attributes are kept only when their Text is not null. The as cast gives null for
                // a non-sdAttribute entry, and the resulting exception sends the whole read to the
                // outer catch.
                for (int k=0;k<attribdefs.Count;k++)
                {
                    sdAttribute attribute  = attribdefs[k] as sdAttribute;
                    if(attribute.Text!=null)
                    insert.Attributes.Add(attribute);
                }

                // Attributes are regenerated only when insert.TEnAJU2kq is set.
                if(insert.TEnAJU2kq!=null)
                   insert.RegenAttributes();

                return insert;
            }
            catch
            {
                // Any failure while reading or building, including a failed block lookup or
                // transform, makes the caller receive null instead of an exception.
                return null;
            }
        }


        //插入圆
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public sdCircle ReadCircle(StreamReader reader)
        {
            // Reads one CIRCLE entity and creates it through DrawArea. There is no try block here,
            // so parse or lookup exceptions reach the caller.
            string buf = "";
            sdGeometry.Point3D Center = new sdGeometry.Point3D(0.0, 0.0, 0.0);
            // Defaults used when a group is missing: radius 1, colour -1, line weight ByLayer and
            // circleParam 1.
            double Radius = 1.0;
            sdGeometry.Point3D extrusion1 = new sdGeometry.Point3D(0.0, 0.0, 1.0);
            string layer = StringTable.StringTable.aml(36162);
            int color = -1;
            string label = "";
            string LineType = StringTable.StringTable.aml(36168);
            QuataFen.Objects.Constants.LineWeightEnum lw = QuataFen.Objects.Constants.LineWeightEnum.ByLayer;
            double circleParam = 1;


            EntityContext context = new EntityContext();
            do
            {//define circle entry
                // Handled branches clear buf after their value, so a value equal to the end marker
                // does not stop the loop; unmatched entries go to SkipEntityGroup.
                buf = ReadEntry(reader);
                if (buf == StringTable.StringTable.aml(36186))
                {
                    // Centre is read as x, a discarded entry, y, a discarded entry, z.
                    buf = ReadRawValue(reader);
                    Center.x = ParseDouble(buf);
                    buf = ReadRawValue(reader);
                    buf = ReadRawValue(reader);
                    Center.y = ParseDouble(buf);
                    buf = ReadRawValue(reader);
                    buf = ReadRawValue(reader);
                    Center.z = ParseDouble(buf);
                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36194))
                {
                    label = ReadRawValue(reader);
                }
                else if (buf == StringTable.StringTable.aml(36200))
                {
                    buf = ReadRawValue(reader);
                    Radius = ParseDouble(buf);

                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36208))
                {
                    buf = ReadRawValue(reader);
                    circleParam = ParseDouble(buf);

                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36216))
                {
                    // The extrusion is read with the same x, skip, y, skip, z pattern and becomes
                    // the circle's OCS matrix below.
                    buf = ReadRawValue(reader);
                    extrusion1.x = ParseDouble(buf);
                    buf = ReadRawValue(reader);
                    buf = ReadRawValue(reader);
                    extrusion1.y = ParseDouble(buf);
                    buf = ReadRawValue(reader);
                    buf = ReadRawValue(reader);
                    extrusion1.z = ParseDouble(buf);
                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36226))
                {
                    buf = ReadRawValue(reader);
                    layer = buf;
                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36232))
                {
                    buf = ReadRawValue(reader);
                    color = ParseInt(buf);
                    buf = "";
                }
                else if (buf == StringTable.StringTable.aml(36240))
                {
                    buf = ReadRawValue(reader);
                    LineType = buf;
                }
                else if (buf == StringTable.StringTable.aml(36246))
                {
                    buf = ReadRawValue(reader);
                    // The integer is cast straight to LineWeightEnum with no range check.
                    lw = (QuataFen.Objects.Constants.LineWeightEnum)ParseInt(buf);
                    buf = "";
                }
                else if (SkipEntityGroup(buf, reader, context) == 1)
                {
                    buf = "";
                }
            } while (buf != StringTable.StringTable.aml(36256));

            sdGeometry.sdMatrix m = new sdGeometry.sdMatrix();
            // The OCS matrix comes from the extrusion vector, so a circle without an extrusion
            // group uses the vector (0,0,1).
            sdGeometry.sdMath.GetOcsMatrix(extrusion1, m);

            // These active settings are assigned before CreateCircle and stay on DrawArea after
            // this method returns, so later creation calls see them unless they set their own.
            DrawArea.ActiveLineWeight = lw;
            DrawArea.ActiveLayerStr = layer;
            DrawArea.ActiveLineTypeStr = LineType;
            sdCircle circle = DrawArea.CreateCircle(Center, Radius, m);
            // circleParam defaults to 1 and is stored on the circle as read.
            circle.TbSnXk2VH = circleParam;
            circle.Label = label;
            ApplyEntityColor(circle, color);
            // The context colour is applied after ApplyEntityColor, so whatever it sets comes
            // last.
            context.ApplyColor(circle);
            return circle;
        }


        //插入标注
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public sdDimBase ReadLinearOrAngularDimension(StreamReader reader)
        {
            try
            {
                string buf = "";
                string handle = "";
                sdGeometry.Point3D centerUCS = sdGeometry.Point3D.O;


                sdGeometry.Point3D extrusion1 = new sdGeometry.Point3D(0.0, 0.0, 1.0);
                string layer = StringTable.StringTable.aml(36262);
                // j is only the index for the initialisation loop below.
                int j = 0;
                int color = -1;
                int dimensionType = 0;
                double rot = 0;
                string textOverride = "";
                string styleName = "";
                string blockName = "";
                Constants.LineWeightEnum lw = Constants.LineWeightEnum.ByLayer;
                // Meas = -1 means the value was not read. A value of exactly -1 in the file cannot
                // be told apart from a missing one.
                double Meas = -1;
                string arrowName1 = "";
                string arrowName2 = "";
                // Five definition points, indexed in the order the create calls use rather than
                // the order the groups appear in the file.
                sdGeometry.Point3D[] definitionPoints = new sdGeometry.Point3D[5];

                //init point
                for (j = 0; j < 5; j++)
                {
                    // Every slot gets its own zero point, so a missing group leaves that point at
                    // the origin instead of null.
                    definitionPoints[j] = new sdGeometry.Point3D(0, 0, 0);
                }


                EntityContext context = new EntityContext();
                // dimStyle starts as a copy of the named style once the style handle is read, and then
                // takes the per-entity overrides from the extended data.
                sdDimStyle dimStyle = new sdDimStyle(null);
                sdDimStyle foundStyle = null;

                do
                {    //define dim entry
                    buf = ReadEntry(reader);
                    if (buf == StringTable.StringTable.aml(36268))
                    {
                        buf = ReadRawValue(reader);
                        // Each definition point uses the same x, skip, y, skip, z read pattern;
                        // this branch fills slot 3.
                        definitionPoints[3].x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[3].y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[3].z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36276))
                    {
                        buf = ReadRawValue(reader);
                        definitionPoints[2].x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[2].y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[2].z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36284))
                    {
                        buf = ReadRawValue(reader);
                        definitionPoints[0].x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[0].y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[0].z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36292))
                    {
                        buf = ReadRawValue(reader);
                        definitionPoints[1].x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[1].y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[1].z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36300))
                    {
                        buf = ReadRawValue(reader);
                        definitionPoints[4].x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[4].y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        definitionPoints[4].z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36308))
                    {
                        buf = ReadRawValue(reader);
                        // This value is parsed and discarded; a malformed number still throws into
                        // the outer catch.
                        ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36316))
                    {
                        buf = ReadRawValue(reader);
                        extrusion1.x = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        extrusion1.y = ParseDouble(buf);
                        buf = ReadRawValue(reader);
                        buf = ReadRawValue(reader);
                        extrusion1.z = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36326))
                    {
                        buf = ReadRawValue(reader);
                        layer = buf;
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36332))
                    {
                        buf = ReadRawValue(reader);
                        color = ParseInt(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36340))
                    {
                        buf = ReadRawValue(reader);
                        // The raw type value can carry extra flag bits, which are stripped after
                        // the loop.
                        int t = ParseInt(buf);
                        dimensionType = t;
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36348))
                    {
                        // These groups are read only to consume their values; nothing is kept from
                        // them.
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36356))
                    {
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36364))
                    {
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36372))
                    {
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36380))
                    {
                        textOverride = ReadRawValue(reader);

                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36386))
                    {
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36394))
                    {
                        buf = ReadRawValue(reader);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36402))
                    {
                        buf = ReadRawValue(reader);
                        // handle first holds the dimension style handle. It is reused below as the
                        // name of the current override inside the extended data.
                        handle = buf;
                        foundStyle = DrawArea.DimStyles.Find(handle);
                        // The found style is copied into dimStyle, so later overrides change the
                        // copy and not the shared style in DrawArea.DimStyles.
                        dimStyle.Copy(foundStyle);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36408))
                    {
                        buf = ReadRawValue(reader);
                        blockName = buf;
                        // The dimension's block name is also recorded in DrawArea.selectedNames.
                        DrawArea.selectedNames.Add(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36414))
                    {
                        buf = ReadRawValue(reader);
                        rot = ParseDouble(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36422))
                    {
                        buf = ReadRawValue(reader);
                        // The integer is cast to LineWeightEnum without a range check.
                        lw = (Constants.LineWeightEnum)ParseInt(buf);
                        buf = "";
                    }
                    else if (buf == StringTable.StringTable.aml(36432))
                    {

                        // The extended data is parsed only when the entry right after this marker
                        // matches the expected marker; otherwise that entry is dropped.
                        buf = ReadEntry(reader);
                        if (buf == StringTable.StringTable.aml(36444))
                        {
                            handle = "";
                            do
                            {
                                // Inside the extended data, entries matching any of the three
                                // markers alternate between an override name (stored in handle)
                                // and its value. Other entries are skipped until the closing
                                // marker.
                                buf = ReadEntry(reader);
                                if (buf == StringTable.StringTable.aml(36460) || buf == StringTable.StringTable.aml(36472) ||buf== StringTable.StringTable.aml(36484))
                                {
                                    if (handle != "")
                                    {
                                        // handle is not empty, so this entry is the value for the
                                        // name read on the previous pass.
                                        buf = ReadEntry(reader);

                                        // On/off overrides are true for any value except one
                                        // specific string, so an unexpected value turns the
                                        // element on. The integer flags below are true only when
                                        // the value is exactly 1.
                                        if (handle == StringTable.StringTable.aml(36496)) { dimStyle.ExtLine1 = !(buf == StringTable.StringTable.aml(36504)); }
                                        else if (handle == StringTable.StringTable.aml(36510)) { dimStyle.ExtLine2 = !(buf == StringTable.StringTable.aml(36518)); }
                                        else if (handle == StringTable.StringTable.aml(36524)) { dimStyle.OverallScale = ParseDouble(buf); }
                                        else if (handle == StringTable.StringTable.aml(36532)) { dimStyle.ArrowSize = ParseDouble(buf); }
                                        else if (handle == StringTable.StringTable.aml(36540)) { dimStyle.DimLine1 = !(buf == StringTable.StringTable.aml(36550)); }
                                        else if (handle == StringTable.StringTable.aml(36556)) { dimStyle.DimLine2 = !(buf == StringTable.StringTable.aml(36566)); }
                                        else if (handle == StringTable.StringTable.aml(36572)) { int k = ParseInt(buf); dimStyle.TextVerJust = (Constants.DimTextVerJust)k; }
                                        else if (handle == StringTable.StringTable.aml(36580)) { dimStyle.TextHeight = ParseDouble(buf); }
                                        else if (handle == StringTable.StringTable.aml(36590)) { Meas = ParseDouble(buf); }
                                        else if (handle == StringTable.StringTable.aml(36600)) { dimStyle.DimGap = ParseDouble(buf); }
                                        else if (handle == StringTable.StringTable.aml(36610)) { dimStyle.DimLineForce = (ParseInt(buf) == 1); }
                                        else if (handle == StringTable.StringTable.aml(36620)) { dimStyle.TextInside = (ParseInt(buf) == 1); }
                                        else if (handle == StringTable.StringTable.aml(36630)) { dimStyle.DimLineInside = (ParseInt(buf) == 1); }
                                        else if (handle == StringTable.StringTable.aml(36640)) { int j1 = ParseInt(buf); ApplyColorIndex(dimStyle.DimLineColor, j1); }
                                        else if (handle == StringTable.StringTable.aml(36650)) { int j2 = ParseInt(buf); ApplyColorIndex(dimStyle.ExtLineColor, j2); }
                                        else if (handle == StringTable.StringTable.aml(36660)) { int j3 = ParseInt(buf); ApplyColorIndex(dimStyle.TextColor, j3); }
                                        else if (handle == StringTable.StringTable.aml(36670)) { dimStyle.TextMovement = (Constants.TextMoveEnum)ParseInt(buf); }
                                        else if (handle == StringTable.StringTable.aml(36680)) { dimStyle.DimFit = (Constants.DimFitEnum)ParseInt(buf); }
                                        else if (handle == StringTable.StringTable.aml(36690)) { styleName = buf; }
                                        else if (handle == StringTable.StringTable.aml(36700)) { arrowName1 = buf; }
                                        else if (handle == StringTable.StringTable.aml(36710)) { arrowName2 = buf; }
                                        // Clearing handle makes the next matching entry be read as
                                        // a new override name. An unknown name is simply dropped
                                        // along with its value.
                                        handle = "";
                                    }
                                    else
                                    {
                                        // An empty handle means this entry is the override name;
                                        // its value comes on the next matching entry.
                                        handle = ReadEntry(reader);
                                    }
                                }
                            } while (buf != StringTable.StringTable.aml(36720));
                        }
                    }
                    else if (SkipCommonGroup(buf, reader, context) == 1)
                    {
                        // When neither this branch nor the extended data branch consumed the
                        // entry, buf keeps its text, and after the extended data it holds the
                        // inner closing marker, which is then compared with the outer end marker.
                        buf = "";
                    }

                } while (buf != StringTable.StringTable.aml(36726));

                sdGeometry.Point3D[] ocs = new sdGeometry.Point3D[4]; //local ocs for dim

                // Unit X, Y and Z axes plus an origin form the dimension's local frame before
                // rotation and extrusion.
                ocs[0] = new sdGeometry.Point3D(1.0, 0.0, 0.0);
                ocs[1] = new sdGeometry.Point3D(0.0, 1.0, 0.0);
                ocs[2] = new sdGeometry.Point3D(0.0, 0.0, 1.0);
                ocs[3] = new sdGeometry.Point3D(0.0, 0.0, 0.0);

                sdGeometry.sdMatrix  rotationMatrix = new QuataFen.sdGeometry.sdMatrix();
                rotationMatrix.SetIdentity();
                // The frame is turned about world Z by the negated rotation angle, then carried
                // into the extrusion plane by ocsMatrix.
                rotationMatrix.Rotate(new QuataFen.sdGeometry.Point3D(0, 0, 0), new QuataFen.sdGeometry.Point3D(0, 0, 1), -rot);
                rotationMatrix.TransFormPts(ocs, 4);

                sdGeometry.sdMatrix ocsMatrix = new  sdGeometry.sdMatrix();
                ocsMatrix.SetIdentity();
                sdGeometry.sdMath.GetOcsMatrix(extrusion1, ocsMatrix);
                ocsMatrix.TransFormPts(ocs, 4);


                sdGeometry.Point3D[] points = new sdGeometry.Point3D[5];


                // The points are reordered to match the create calls below. definitionPoints[2] is left out and
                // used directly as the text point.
                points[0] = definitionPoints[0];
                points[1] = definitionPoints[1];
                points[2] = definitionPoints[3];
                points[3] = definitionPoints[4];



                sdGeometry.sdMatrix unocs = new sdGeometry.sdMatrix();

                // unocs is built from the rotated and extruded frame and then inverted in place.
                sdGeometry.sdMath.GetMatrixFrame(ocs, unocs);
                unocs.Inverse();

                // inverse is the inverse of the extrusion matrix, so it maps the definition points into
                // the dimension's own plane.
                sdGeometry.sdMatrix inverse = ocsMatrix.Inverse();

                // The four reordered points move into the dimension plane, while
                // definitionPoints[2] stays in its original coordinates and is passed to the
                // create calls unchanged.
                inverse.TransFormPts(points);
                sdGeometry.Point3D textmppt = definitionPoints[2];
                ocsMatrix.TransFormPts(ref textmppt);






                //regenz axis
                sdGeometry.Line3D axx = new sdGeometry.Line3D(points[0], points[3]);
                // axy is a line through points[1] running 10 units down in y. pt is what
                // MapPointToLine returns for points[3] on that line, and textmppt2 is the midpoint
                // between pt and points[3], lifted to points[0].z.
                sdGeometry.Line2D axy = new sdGeometry.Line2D(new sdGeometry.Point2D(points[1].x, points[1].y), new sdGeometry.Point2D(points[1].x, points[1].y - 10.0));
                QuataFen.sdGeometry.Point2D pt = axy.MapPointToLine(new QuataFen.sdGeometry.Point2D(points[3].x, points[3].y));
                sdGeometry.Point2D textmppt2 = pt.midPoint(new sdGeometry.Point2D(points[3].x, points[3].y));
                sdGeometry.Point3D textmppt2_3d = new sdGeometry.Point3D(textmppt2.x, textmppt2.y, points[0].z);


                //判断标注类型
                int dimType = dimensionType;

                //将结果和负标注偏移看做两种类型,下面要判断bit7与bit6
                int flag = dimType / 128;
                // Flag bits are subtracted from the top down, leaving the base type; for example
                // 160 loses 128 and then 32, which leaves 0 (rotated), and 33 loses 32, which
                // leaves 1 (aligned).
                if (flag >= 1) { dimType -= 128; }
                flag = dimType / 64; //负标注偏移
                if (flag >= 1) { dimType -= 64; }
                flag = dimType / 32; //x轴是标注绘制方向
                if (flag >= 1) { dimType -= 32; }
                //将全局坐标转变为以dim为原点和XY轴单位向量的ucs，然后求点关于此ucs的坐标（也可以从局部->全局）

                //检查线型，图层是否存在，颜色按dimensionstyle

                if (foundStyle != null) { DrawArea.ActiveDimStyle = foundStyle; }


                // These active settings, and the style set above, are changed on DrawArea even
                // when the type below turns out to be unsupported and null is returned.
                DrawArea.ActiveLayerStr = layer;
                DrawArea.ActiveLineWeight = lw;

                // Both arrows start as the default arrow block and are replaced only by names that
                // resolve to a block.
                string arrowBlock1 =
                sdDrawArea.ConstantDefaultDimArrow;
                string arrowBlock2 =
                    sdDrawArea.ConstantDefaultDimArrow;


                String pendingArrow1 = "";
                String pendingArrow2 = "";

                // Arrows from the style are resolved first, and the entity's own arrow names below
                // then take precedence. A name with no block yet goes into pendingArrow1 or pendingArrow2 and is
                // bound later, while the default arrow stays in place for now.
                if (foundStyle != null && foundStyle.ArrowBlock1 != "")
                {
                    sdBlock block = DrawArea.Blocks.FindBlock(foundStyle.ArrowBlock1);
                    if (block != null)
                    {
                        arrowBlock1 = block.Name;
                    }
                    else
                    {
                        pendingArrow1 = foundStyle.ArrowBlock1;
                    }
                }
                if (foundStyle != null && foundStyle.ArrowBlock2 != "")
                {
                    sdBlock block = DrawArea.Blocks.FindBlock(foundStyle.ArrowBlock2);
                    if (block != null)
                    {
                        arrowBlock2 = block.Name;
                    }
                    else
                    {
                        pendingArrow2 = foundStyle.ArrowBlock2;
                    }
                }

                if (arrowName1 != "")
                {
                    sdBlock block = DrawArea.Blocks.FindBlock(arrowName1);
                    if (block != null)
                    {
                        arrowBlock1 = block.Name;

                    }
                    else
                    {
                        pendingArrow1 = arrowName1;
                    }
                }

                if (arrowName2 != "")
                {
                    sdBlock block = DrawArea.Blocks.FindBlock(arrowName2);
                    if (block != null)
                    {
                        arrowBlock2 = block.Name;
                    }
                    else
                    {
                        pendingArrow2 = arrowName2;
                    }
                }




                sdDimBase dimension = null;

                // Type 0 passes ocsMatrix and rot at creation, while type 1 gets ocsMatrix applied
                // afterwards instead.
                if (dimType == 0)
                {
                    dimension = DrawArea.CreateRotatedDimension(points[0], points[1], definitionPoints[2], ocsMatrix, rot, arrowBlock1, arrowBlock2);
                }
                else if (dimType == 1)
                {
                    dimension = DrawArea.CreateAlignDimension(points[0], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
                }
                else if (dimType == 2)
                {
                    // With the reordering above, type 2 is built from definition points 4, 3 and
                    // 1, and type 5 from points 0, 4 and 1, each with definitionPoints[2] as the
                    // text point.
                    dimension = DrawArea.CreateAngularDimension(points[3], points[2], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
                }
                else if (dimType == 5)
                {
                    dimension = DrawArea.CreateAngularDimension(points[0], points[3], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
                    (dimension as sdDimAngular).DimAngType = Constants.DimAngularType._3p;
                }
                else
                {
                    // Any remaining type other than 0, 1, 2 or 5 returns null before anything is
                    // queued in DeferredItems.
                    return null;
                }


                if (pendingArrow1 != "" || pendingArrow2 != "")
                {
                    // A dimension is queued only when at least one arrow name is unresolved; the
                    // entry carries both names and the dimension so it can be bound later.
                    DeferredItems.Add(new DeferredEntity(pendingArrow1, pendingArrow2, dimension)); //对尚未绑定的引用新建类,dimension再put进形类
                }
                // The style is applied after creation, so the overrides in dimStyle replace what the
                // active style set up.
                dimension.SetDimStyle(dimStyle);
                dimension.TextOverride = textOverride;
                
                if (styleName != "")
                {
                    // The text style is copied only when the named style exists; an unknown name
                    // leaves the text style from creation.
                    sdTextStyle textStyle = DrawArea.TextStyles.FindStyle(styleName);
                    if (textStyle != null)
                    {
                        dimension.TextStyle.CopyFrom(textStyle);
                    }
                }


                ApplyEntityColor(dimension, color);

                if (Meas != -1)
                {
                    // The measurement read from the extended data goes into TextFactor only when
                    // it was actually present.
                    dimension.TextStyle.TextFactor = Meas;
                }

                if (dimType == 0)
                {
                    // Each supported type records the block name. The aligned type also gets the
                    // OCS matrix applied here, because its create call received no matrix.
                    dimension.BlockName = blockName;

                }

                else if (dimType == 1)
                {
                    dimension.ApplyMatrix(ocsMatrix);
                    dimension.BlockName = blockName;


                }

                else if (dimType == 2 || dimType == 5)
                {
                    dimension.BlockName = blockName;
                }

                //moves dim block back

               
                
                sdGeometry.Point3D moveto = definitionPoints[3];
                // moveto is definitionPoints[3] carried by the inverse matrix, the same transform
                // applied to points[2].
                inverse.TransFormPts(ref moveto);


                if (dimension.BlockName != "")
                {
                    // The block is moved by the z of points[2], which is the definitionPoints[3] definition point
                    // after the inverse transform.
                    sdBlock block = DrawArea.Blocks.BlockTable[blockName] as sdBlock;
                    // The lookup goes through BlockTable with an as cast, so a missing or
                    // non-block entry skips the move instead of throwing.
                    if (block != null)
                    {
                        block.Move(new sdGeometry.Point3D(0, 0, points[2].z));
                    }

                }


                //add to list

                context.ApplyColor(dimension);
           
                // The context colour is applied last, after ApplyEntityColor, so what it sets
                // comes last.
                return dimension;
         
            }


            catch
            {
                // Any exception while reading or building the dimension gives null. DrawArea's
                // active settings and selectedNames may already have been changed by then.
                return null;
            }
        }
    }
}
