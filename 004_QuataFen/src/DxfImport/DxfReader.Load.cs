/*
 * Loads a DXF drawing into a draw area and writes the header part of one back out. LoadEntities
 * copies the file to a temporary file and reads it in three forward passes over one StreamReader:
 * header variables and tables up to ENTITIES, then entities, then whatever remains, where only
 * CLASSES is acted on. ReadHeaderVariable sees every value of the first pass and fills
 * CurrentDimStyle and draw-area settings. Between and after the passes, shared state filled during
 * reading (Items, DeferredItems, Leaders, AnnotationsByHandle, Bindings) is resolved against
 * blocks, annotations and styles. WriteHeader emits dimension, line-type and point variables as
 * group-code pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security;
using System.Windows.Forms;
using QuataFen.Objects;
using QuataFen.Objects.Interface;
using DxfOutput;
using Constants = QuataFen.Objects.Constants;

namespace DxfImport
{
    internal partial class DxfReader
    {
        /// <summary>
        /// Called with each value the load loop reads; when it is a known variable name, it reads
        /// the next two lines and applies the second. Returns true only from the branches that end
        /// in return; $DIMTXT, $DIMSCALE, $DIMEXE, $LTSCALE, $PDMODE, $PDSIZE, $CLAYER and
        /// $TEXTSTYLE return false. The reassigned value is a local copy, so the caller's value is
        /// still the variable name, and none of those names match the caller's section keywords.
        /// Unknown names consume nothing and return false.
        /// </summary>
        public bool ReadHeaderVariable(StreamReader reader, string value)//Read the header variables of points and dimensions
        {
            if (value == "$DIMTXT")//Text height
            {
                // The first read consumes the group code line, the second the value it labels;
                // every branch uses this same pair of reads.
                value = ReadValue(reader);
                value = ReadValue(reader);
                // The value goes into the style that LoadEntities creates fresh for each load, so
                // header values never carry over from an earlier file.
                CurrentDimStyle.TextHeight = ParseDouble(value);
            }
            else if (value == "$DIMSCALE")//Whole scale
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                CurrentDimStyle.OverallScale = ParseDouble(value);
            }
            else if (value == "$DIMASZ")//Arrow size
            {
                ReadValue(reader);
                value = ReadValue(reader);
                CurrentDimStyle.ArrowSize = ParseDouble(value);
                return true;
            }
            else if (value == "$DIMEXE")//Extend
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                CurrentDimStyle.ExtLineExt = ParseDouble(value);
            }
            else if (value == "$DIMPOST")//text unit
            {
                ReadValue(reader);
                value = ReadValue(reader);
                // Stored as raw text, without parsing.
                CurrentDimStyle.Suffix = value;
                return true;
            }
            else if (value == "$DIMGAP")//dim distance
            {
                ReadValue(reader);
                value = ReadValue(reader);
                CurrentDimStyle.DimGap = ParseDouble(value);
                return true;
            }
            else if (value == "$DIMSE1")//Not draw extension 1
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int suppressExt1 = ParseInt(value);
                // In DXF a flag of 1 suppresses the first extension line, so ExtLine1 means drawn:
                // 1 gives false, while 0 or any other number gives true.
                CurrentDimStyle.ExtLine1 = (suppressExt1 != 1);
                return true;
            }
            else if (value == "$DIMSE2")//not draw extension 2
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int suppressExt2 = ParseInt(value);
                // Same inversion as $DIMSE1, for the second extension line.
                CurrentDimStyle.ExtLine2 = (suppressExt2 != 1);
                return true;
            }
            else if (value == "$DIMTAD")//text above
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int textAbove = ParseInt(value);
                // Only 1 maps to Above; 0 and every other placement code fall back to Center.
                if (textAbove == 1) CurrentDimStyle.TextVerJust = Constants.DimTextVerJust.Above;
                else CurrentDimStyle.TextVerJust = Constants.DimTextVerJust.Center;
                return true;
            }
            else if (value == "$DIMTOFL")//Force draw dimline
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int forceDimLine = ParseInt(value);
                // Only exactly 1 forces the dimension line; any other number clears the flag.
                CurrentDimStyle.DimLineForce = (forceDimLine == 1);
                return true;
            }
            else if (value == "$DIMTIX")//Inside text
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int textInside = ParseInt(value);
                CurrentDimStyle.TextInside = (textInside == 1);
                return true;
            }
            else if (value == "$DIMSOXD")//suppress arrows
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int suppressArrows = ParseInt(value);
                CurrentDimStyle.SuppressArrows = (suppressArrows == 1);
                return true;
            }
            else if (value == "$DIMTMOVE")//text movement
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int textMovement = ParseInt(value);
                // The integer is cast straight to TextMoveEnum with no range check, so a number
                // outside the enum's members is stored as that raw value.
                CurrentDimStyle.TextMovement = (Constants.TextMoveEnum)textMovement;
                return true;
            }
            else if (value == "$DIMSD1")//Suppress dim line
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int suppressDim1 = ParseInt(value);
                // Inverted like $DIMSE1: 1 suppresses, so DimLine1 is false only for 1.
                // WriteHeader writes the inverse back.
                CurrentDimStyle.DimLine1 = (suppressDim1 != 1);
                return true;
            }
            else if (value == "$DIMSD2")//Suppress
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int suppressDim2 = ParseInt(value);
                CurrentDimStyle.DimLine2 = (suppressDim2 != 1);
                return true;
            }
            else if (value == "$DIMATFIT")//Fit
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int fit = ParseInt(value);
                // Cast to DimFitEnum without a range check, as with $DIMTMOVE.
                CurrentDimStyle.DimFit = (Constants.DimFitEnum)fit;
                return true;
            }
            else if (value == "$DIMCLRD")//Line color
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int dimLineColor = ParseInt(value);
                // The style's DimLineColor and the color index are handed to ApplyColorIndex,
                // which does the conversion; $DIMCLRE and $DIMCLRT use the same call for their own
                // colors.
                ApplyColorIndex(CurrentDimStyle.DimLineColor, dimLineColor);
                return true;
            }
            else if (value == "$DIMCLRE")//Ext line color
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int extLineColor = ParseInt(value);
                ApplyColorIndex(CurrentDimStyle.ExtLineColor, extLineColor);
                return true;
            }
            else if (value == "$DIMCLRT")//Text color
            {
                ReadValue(reader);
                value = ReadValue(reader);
                int textColor = ParseInt(value);
                ApplyColorIndex(CurrentDimStyle.TextColor, textColor);
                return true;
            }
            else if (value == "$DIMBLK")//Arrow
            {
                ReadValue(reader);
                value = ReadValue(reader);
                // One $DIMBLK name sets both arrow ends to the same block name.
                CurrentDimStyle.ArrowBlock1 = value;
                CurrentDimStyle.ArrowBlock2 = value;
                return true;
            }
            else if (value == "$DIMDEC")//Dec
            {
                ReadValue(reader);
                value = ReadValue(reader);
                // DXF gives the number of decimal places here; it is stored unchanged as
                // Precision.
                CurrentDimStyle.Precision = ParseInt(value);
                return true;
            }
            else if (value == "$DIMDSEP")//Dsep
            {
                // The style keeps no separator of its own, so its character code is read past.
                ReadValue(reader);
                ReadValue(reader);
                return true;
            }
            else if (value == "$DIMEXO")//dim distance
            {
                ReadValue(reader);
                value = ReadValue(reader);
                // Extension line offset from the measured point, stored as parsed.
                CurrentDimStyle.ExtLineOffset = ParseDouble(value);
                return true;
            }
            else if (value == "$LTSCALE")
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                // Kept on the draw area rather than the dimension style; WriteHeader writes it
                // back under the same name.
                DrawArea.gLineTypeScale = ParseDouble(value);
            }
            else if (value == "$PDMODE")
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                // Uses short.Parse rather than ParseInt, so a non-numeric or out-of-range value
                // throws; in the first pass that reaches the catch that closes the reader, deletes
                // the temporary copy and rethrows.
                DrawArea.ActivePointStyle = short.Parse(value);
            }
            else if (value == "$PDSIZE")
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                // Stored with its sign as read.
                DrawArea.ActivePointSize = ParseDouble(value);
            }
            else if (value == "$CLAYER")
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                // Held until the end of a successful load, then made the draw area's active layer.
                ActiveLayerName = value;
            }
            else if (value == "$TEXTSTYLE")
            {
                value = ReadValue(reader);
                value = ReadValue(reader);
                // Looked up among the text styles at the end of the load; a name that is not found
                // leaves the active style unchanged.
                ActiveTextStyleName = value;
            }
            else if (value == "$DIMTXSTY")//dimstyle name
            {
                ReadValue(reader);
                value = ReadValue(reader);
                // The dimension text style name is kept in CurrentSectionName.
                CurrentSectionName = value;
                return true;
            }       
            return false;
        }
        /// <summary>
        /// Reads the DXF file into drawArea and returns the entities read, while blocks go into
        /// drawArea.Blocks instead of the list. Errors in the first pass are rethrown. Errors that
        /// escape a later pass show a message box and return the entities read so far, without the
        /// final steps for inserts, leaders, layer, text style and mlines.
        /// </summary>
        public List<sdBase> LoadEntities(string fileName, sdDrawArea drawArea)//Open insert normally
        {
            List<sdBase> entities = new List<sdBase>();
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The source is copied to a fixed temporary file under the user's application data
            // folder and read from there; any old copy is deleted first, and the normal end and
            // each catch below delete it again.
            string tempFile = Path.Combine(appDataFolder, "_seefiledra");
            if (File.Exists(tempFile) == true) File.Delete(tempFile);
            File.Copy(fileName, tempFile, true);
            // FileShare.Write lets other handles write the copy while this one reads it.
            FileStream stream = File.Open(tempFile, FileMode.Open, FileAccess.Read, FileShare.Write);
            Encoding encoding = Encoding.Default;
            StreamReader reader = new StreamReader(stream, encoding);
            // Shared collections filled by the entity readers are emptied so a second load on the
            // same reader starts clean; Items is emptied only at the end of a successful load.
            AnnotationsByHandle.Clear();
            Leaders.Clear();
            Bindings.Clear();
            DeferredItems.Clear();
            EntityCounter = 0;
            DrawArea = drawArea;
            // A new dimension style bound to the draw area receives every $DIM header variable of
            // this file.
            CurrentDimStyle = new sdDimStyle(DrawArea);
            DrawArea.selectedNames.Clear();
            string value = "";
            // Text styles are reset and the standard style re-added before STYLE table entries are
            // read.
            DrawArea.TextStyles.ResetStyles();
            DrawArea.TextStyles.AddStandardStyle();//Add the standard text style
            try
            {
                // First pass: each value is offered to ReadHeaderVariable, then compared against
                // table and block keywords, until ENTITIES or EOF is read.
                while (true)//Read the header and table sections
                {
                    // Lets the UI process queued messages between reads, so the window stays
                    // responsive during a long load.
                    Application.DoEvents();
                    value = ReadValue(reader);
                    if (ReadHeaderVariable(reader, value) == false)
                    {
                        if (value == "ENTITIES")
                        {
                            // The entity pass reads on from here.
                            break;
                        }
                        else if (value == "LAYER")
                        {
                            ReadLayers(reader);
                        }
                        else if (value == "BLOCK")
                        {
                            try
                            {
                                // A block that fails to read is dropped by the empty catch, and
                                // the pass goes on from wherever ReadBlock left the reader.
                                sdBlock block = ReadBlock(reader);
                                if (block != null)
                                {
                                    string blockName = block.Name.ToLower();
                                    // Names are lowercased, so the three layout blocks are skipped
                                    // in any letter case; every other block is added to
                                    // drawArea.Blocks.
                                    if (blockName != "*model_space" && blockName != "*paper_space" && blockName != "*paper_space0")
                                    {//Model and paper space blocks are skipped
                                        drawArea.Blocks.Add(block);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (value == "DIMSTYLE")
                        {
                            // DIMSTYLE table entries are handed to ReadBlockSection.
                            ReadBlockSection(reader);
                        }
                        else if (value == "STYLE")
                        {
                            ReadTextStyleTable(reader);
                        }
                        else if (value == "LTYPE")
                        {
                            ReadLineTypeTable(reader);
                        }
                        else if (value == "APPID")
                        {
                            ReadAppIdTable(reader);
                        }
                    }
                    // This pass stops at the ENTITIES section, or at the EOF of a file without one.
                    if (value == "EOF") break;
                }            
            }
            catch
            {
                // Closes the reader and deletes the copy before rethrowing the same exception to
                // the caller.
                reader.Close();
                if (File.Exists(tempFile) == true) File.Delete(tempFile);
                throw;
            }
            // Inserts held in Items get their block only now, after the first pass, so every block
            // read there is available to FindBlock. The steps run in order: assign the block,
            // compute the transform, build the entities, then recolor them with the insert's own
            // line color.
            foreach (sdInsert insert in Items)
            {
                sdBlock block = FindBlock(insert.Label);
                insert.AssignBlock(block);
                insert.CalculateTransform();
                insert.BuildEntities();                
                insert.SetBlockColor(insert.LineColor.RGBColor);
            }
            // Arrow blocks of deferred items are resolved against the draw area once all blocks
            // exist.
            for (int deferredIndex = 0; deferredIndex < DeferredItems.Count; deferredIndex++)
                DeferredItems[deferredIndex].ResolveArrowBlocks(DrawArea);
            try
            {
                // Second pass: continues just after ENTITIES until EOF or end of stream. Each
                // entity is read in its own try, so one that throws is skipped and reading resumes
                // at the reader's current line.
                while (reader.Peek() > -1)//Read the entities section
                {
                    Application.DoEvents();
                    try
                    {
                        value = ReadValue(reader);
                        // SECTION markers are passed over, so objects from later sections, such as
                        // IMAGEDEF and RASTERVARIABLES, are handled in this same loop; values that
                        // match no branch are ignored.
                        if (value == "EOF") break;
                        else if (value == "SECTION") continue;
                        else if (value == "POINT")
                        {
                            sdPolyhatch point = ReadPoint(reader);
                            if (point != null) entities.Add(point);
                        }//read it as 3d polyhatch
                        else if (value == "TEXT")
                        {
                            sdText text = ReadText(reader);
                            if (text != null) entities.Add(text);
                        }
                        else if (value == "MTEXT")
                        {
                            sdMText mText = ReadMText(reader);
                            if (mText != null) entities.Add(mText);
                        }
                        else if (value == "LEADER")
                        {
                            sdLeader leader = ReadLeader(reader);
                            if (leader != null) entities.Add(leader);
                        }
                        else if (value == "3DFACE")
                        {
                            sd3DFace face = Read3DFace(reader);
                            if (face != null) entities.Add(face);
                        }
                        else if (value == "SOLID")
                        {
                            sdSolid solid = ReadSolid(reader);
                            if (solid != null)
                            {
                                // Each type gets its own follow-up before being listed: solids,
                                // vertices, polylines, images and raster variables are
                                // regenerated, while lines, ellipses and hatches only get their
                                // bounding sphere.
                                solid.Regen();
                                entities.Add(solid);
                            }
                        }
                        else if (value == "LINE")
                        {
                            sdBase line = ReadLine(reader);
                            if (line != null)
                            {
                                line.CalculateBoundingSphere();
                                entities.Add(line);
                            }
                        }
                        else if (value == "VERTEX")
                        {
                            sdBase vertex = ReadVertex(reader);
                            if (vertex != null)
                            {
                                vertex.Regen();
                                entities.Add(vertex);
                            }
                        }
                        else if (value == "POLYLINE")
                        {
                            sdBase polyline = ReadPolyline(reader);
                            if (polyline != null)
                            {
                                polyline.Regen();
                                entities.Add(polyline);
                            }
                        }
                        else if (value == "LWPOLYLINE")
                        {
                            sdBase lwPolyline = ReadLwPolyline(reader);
                            if (lwPolyline != null)
                            {
                                lwPolyline.Regen();
                                entities.Add(lwPolyline);
                            }
                        }
                        else if (value == "SPLINE")
                        {
                            sdBase spline = ReadSpline(reader);
                            if (spline != null) entities.Add(spline);
                        }
                        else if (value == "INSERT")//Read it as insert
                        {
                            // An insert with no block, or with a block that has no entities, is
                            // passed over by continue and never enters the list.
                            sdBase insertEntity = ReadInsert(reader, drawArea);
                            if (insertEntity != null)
                            {
                                if ((insertEntity as sdInsert).Block == null) continue;
                                if ((insertEntity as sdInsert).Block != null
                                    && (insertEntity as sdInsert).Block.BlockEntities.Count == 0) continue;//Empty block, don't import
                                string layerName = insertEntity.LayerName;
                                // The draw area's active line color is set to the insert's color
                                // and not restored, so after the load it holds the color of the
                                // last insert that reached this point.
                                drawArea.ActiveLineColor.RGBColor = insertEntity.LineColor.RGBColor;
                                // Failures while attaching or regenerating are swallowed, and the
                                // insert is then not added.
                                try
                                {
                                    insertEntity.LayerName = layerName;
                                    (insertEntity as sdInsert).AttachToDrawArea(drawArea);
                                    (insertEntity as IRegenAll).RegenAll();
                                    entities.Add(insertEntity);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else if (value == "IMAGE")
                        {
                            sdBase image = ReadImage(reader);
                            if (image != null)
                            {
                                image.Regen();
                                entities.Add(image);
                            }
                        }
                        else if (value == "CIRCLE")
                        {
                            sdBase circle = ReadCircle(reader);
                            if (circle != null)
                            {
                                entities.Add(circle);
                                circle.Regen();
                            }
                        }
                        else if (value == "DIMENSION")
                        {
                            sdBase dimension = ReadDimension(reader);
                            if (dimension != null)
                            {
                                // Bounds are computed and the whole dimension regenerated before
                                // it is marked Imported.
                                dimension.CalculateBoundingSphere();
                                (dimension as IRegenAll).RegenAll();
                                (dimension as sdDimBase).Imported = true;//Keep the imported dimension text
                                entities.Add(dimension);
                            }
                        }
                        else if (value == "ARC")
                        {
                            sdBase arc = ReadArc(reader);
                            if (arc != null) entities.Add(arc);
                        }
                        else if (value == "ELLIPSE")
                        {
                            sdBase ellipse = ReadEllipse(reader);
                            if (ellipse != null)
                            {
                                ellipse.CalculateBoundingSphere();
                                entities.Add(ellipse);
                            }
                        }
                        else if (value == "HATCH")
                        {
                            sdBase hatch = ReadHatch(reader);
                            if (hatch != null)
                            {
                                hatch.CalculateBoundingSphere();
                                entities.Add(hatch);
                            }
                        }
                        else if (value == "IMAGEDEF")
                        {
                            sdBase imageDefinition = ReadImageDef(reader);
                            if (imageDefinition != null)
                            {
                                // IMAGEDEF objects are attached to the draw area as well as
                                // returned, and attached before Regen.
                                drawArea.AttachEntity(imageDefinition);
                                imageDefinition.Regen();
                                entities.Add(imageDefinition);
                            }
                        }
                        else if (value == "RASTERVARIABLES")
                        {
                            sdBase rasterVariables = ReadRasterVariables(reader);
                            if (rasterVariables != null)
                            {
                                rasterVariables.Regen();
                                entities.Add(rasterVariables);
                            }
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception readException)
            {//e.g. corrupted file or unsupported content
                // Reached only if something outside the per-entity try throws, such as Peek; the
                // partial list is returned with Items and DeferredItems left filled.
                reader.Close();
                if (File.Exists(tempFile) == true) File.Delete(tempFile);
                MessageBox.Show(readException.ToString());
                return entities;
            }
            try
            {
                // Third pass reads whatever follows the point where the entity pass stopped; only
                // CLASSES is acted on and all other values are skipped.
                while (reader.Peek() > -1)//Read the remaining sections
                {
                    Application.DoEvents();
                    try
                    {
                        value = ReadValue(reader);
                        if (value == "SECTION") continue;
                        if (value == "CLASSES") ReadClasses(reader);//Read the class list here
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception classesException)
            {
                // Same handling as the entity pass: close, delete the copy, show the exception,
                // return the partial list.
                reader.Close();
                if (File.Exists(tempFile) == true) File.Delete(tempFile);
                MessageBox.Show(classesException.ToString());
                return entities;
            }
            // Normal end of reading: the copy is deleted before the in-memory resolution steps
            // below.
            reader.Close();
            if (File.Exists(tempFile) == true) File.Delete(tempFile);
            // Drops from the result any insert whose Block is null.
            for (int entityIndex = 0; entityIndex < entities.Count; entityIndex++)
            {
                if (entities[entityIndex] is sdInsert)
                {
                    sdInsert insert = entities[entityIndex] as sdInsert;
                    if (insert.Block == null)
                        entities.Remove(insert);
                }
            }
            // Runs after all entities are read, so an annotation that comes after its leader in
            // the file is already recorded; a null or non-sdBase entry under the handle leaves the
            // leader without one.
            for (int leaderIndex = 0; leaderIndex < Leaders.Count; leaderIndex++)//Attach the annotations to the leaders
            {
                sdBase annotation = AnnotationsByHandle[Leaders[leaderIndex].AnnotationHandle] as sdBase;
                if (annotation != null) Leaders[leaderIndex].AssignAnnotation(annotation);
            }
            // ActiveLayerName comes from $CLAYER.
            DrawArea.ActiveLayerStr = ActiveLayerName;//Restore the active layer
            sdTextStyle textStyle = DrawArea.TextStyles.Find(ActiveTextStyleName);//Set text style as current
            if (textStyle != null) DrawArea.ActiveTextStyle = textStyle;
            // Bindings pairs an mline style name (key) with an sdMline (value); each mline gets
            // the style of that name from multiLineStyles and is regenerated.
            IDictionaryEnumerator bindingEnumerator = Bindings.GetEnumerator();
            while (bindingEnumerator.MoveNext())
            {
                sdMline mline = bindingEnumerator.Value as sdMline;
                mline.MlineStyle = DrawArea.multiLineStyles.Find(bindingEnumerator.Key as string);
                mline.Regen();
            }
            // Only DeferredItems and Items are emptied here; Leaders, AnnotationsByHandle and
            // Bindings are cleared at the start of the next load.
            DeferredItems.Clear();
            Items.Clear();
            return entities;
        }
        /// <summary>
        /// Writes the HEADER section as code/value pairs: code 9 before each variable name, 2 for
        /// the style name, 1 for the arrow block, 70 for integers and 40 for reals. It reads the
        /// DrawArea field, which LoadEntities assigns, and writes DrawArea.ActiveDimStyle rather
        /// than the CurrentDimStyle that loading fills.
        /// </summary>
        internal void WriteHeader(StreamWriter writer, DxfWriteContext context)//Save dim variables into file also
        {
            context.WriteString(0, "SECTION");
            context.WriteString(2, "HEADER");
            context.WriteString(9, "$DIMSTYLE");
            context.WriteString(2, DrawArea.ActiveDimStyle.Name);
            context.WriteString(9, "$DIMBLK");
            // Only ArrowBlock1 is written; reading $DIMBLK sets both arrow ends from it.
            context.WriteString(1, DrawArea.ActiveDimStyle.ArrowBlock1);
            context.WriteString(9, "$DIMSD1");
            // Inverse of the read mapping: a drawn line (true) writes 0 and a suppressed one 1, so
            // loading the saved file gives back the same DimLine1 and DimLine2.
            context.WriteInt(70, DrawArea.ActiveDimStyle.DimLine1 ? 0 : 1);
            context.WriteString(9, "$DIMSD2");
            context.WriteInt(70, DrawArea.ActiveDimStyle.DimLine2 ? 0 : 1);
            context.WriteString(9, "$LTSCALE");
            context.WriteDouble(40, DrawArea.gLineTypeScale);
            context.WriteString(9, "$PDMODE");
            // ActivePointStyle is a short, read back with short.Parse.
            context.WriteInt(70, DrawArea.ActivePointStyle);
            double pointSize = DrawArea.ActivePointSize;
            // A negative $PDSIZE marks the size as relative to the screen, so the sign carries
            // RelToScrPtSize; for example size 5 with the flag set is written as -5.
            if (DrawArea.RelToScrPtSize == true)
                pointSize *= -1;
            context.WriteString(9, "$PDSIZE");
            context.WriteDouble(40, pointSize);     
            // The style writes its own further variables before ENDSEC, so they stay inside the
            // HEADER section.
            DrawArea.ActiveDimStyle.WriteHeaderVariables(context);
            context.WriteString(0, "ENDSEC");
        }
    }
}
