/*
 * Lets a property grid pick a line type from a drop-down list. EditValue finds the drawing through
 * the edited instance, fills a list with ByBlock, ByLayer and the drawing's line types, and shows
 * it. While the list is open, hovering moves the highlight, and a click applies the chosen row
 * directly to each edited object and closes the drop-down. The fields carry state from EditValue
 * to the mouse handlers, so they only mean something while a drop-down is open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;

namespace LineTypeEditors
{
    /// <summary>
    /// 线型编辑器.
    /// </summary>
    [LicenseProvider(typeof(Common.LicenseKeyProvider))]
    internal class LineTypeEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Set in EditValue, and used by Choice to close the drop-down that EditValue opened.
        /// </summary>
        IWindowsFormsEditorService editorService;
        ComboBox combox;
        ListBox listBox;
        ColorDialog colorDialog;
        Color[] colors;

        ColorSwatchControls.ColorSwatchListBox thumbnailComboBox;
        /// <summary>
        /// Names that run parallel to the list rows: row 0 is ByBlock, row 1 is ByLayer, and row k
        /// is the drawing's line type k-2.
        /// </summary>
        string[] strings;
        /// <summary>
        /// The context of the current edit. Choice reads the edited instance, or instances, from
        /// it.
        /// </summary>
        ITypeDescriptorContext descriptorContext;

        public LineTypeEditor()
        {
            LicenseManager.Validate(typeof(LineTypeEditor));
            RuntimeSupport.Bootstrapper.JudgementCanRun();
        }

        // Displays the UI for value selection.
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a provider, no drop-down is shown and the value
            // comes back unchanged.
            if (context != null && context.Instance != null && provider != null)
            {
                editorService =
                    (IWindowsFormsEditorService)provider.
                    GetService(typeof(IWindowsFormsEditorService));
                descriptorContext = context;

                QuataFen.Objects.sdDrawArea drawArea = null;

                // The drawing area is needed only to list the line types. A shape leads to its
                // document, and a multi-selection is judged by its first element, a layer there
                // leading to its drawing.
                if (context.Instance is QuataFen.Objects.sdBase)
                {
                    QuataFen.Objects.sdBase shape = context.Instance as QuataFen.Objects.sdBase;
                    drawArea = shape.Document;
                }
                else if (context.Instance is QuataFen.Objects.sdDrawArea)
                {
                    drawArea = context.Instance as QuataFen.Objects.sdDrawArea;
                }
                else if (context.Instance is object[])
                {
                    object[] obs = context.Instance as object[];
                    if (obs[0] is QuataFen.Objects.sdBase)
                    {
                        QuataFen.Objects.sdBase first = obs[0] as QuataFen.Objects.sdBase;
                        drawArea = first.Document;
                    }
                    else if (obs[0] is QuataFen.Objects.sdDrawArea)
                    {
                        drawArea = obs[0] as QuataFen.Objects.sdDrawArea;
                    }
                    else if (obs[0] is QuataFen.Objects.sdLayer)
                    {
                        drawArea = (obs[0] as QuataFen.Objects.sdLayer).Owner.DrawArea;
                    }
                }
                else
                    return base.EditValue(context, provider, value);

                // A new list is built for each drop-down and disposed once DropDownControl
                // returns.
                thumbnailComboBox = new ColorSwatchControls.ColorSwatchListBox();
                thumbnailComboBox.AddDefaultStyles();
                thumbnailComboBox.Location = new System.Drawing.Point(100, 100);
                thumbnailComboBox.Size = new System.Drawing.Size(100, 120);
                thumbnailComboBox.MouseDown += new MouseEventHandler(Choice);
                thumbnailComboBox.MouseMove += new MouseEventHandler(Move);

                int j = drawArea.LineTypes.LineTypeList.Count;

                int index = 0;
                // The array has two extra slots for the ByBlock and ByLayer rows. With 3 line
                // types it has 5 entries, and the last type sits at index 4.
                strings = new string[j + 2];
                strings[index++] = "ByBlock";
                strings[index++] = "ByLayer";
                thumbnailComboBox.Items.Add("ByBlock");
                thumbnailComboBox.Items.Add("ByLayer");
                for (int i = 0; i < j; i++)
                {
                    QuataFen.Objects.sdLineType lineType = drawArea.LineTypes.LineTypeList[i];
                    strings[index++] = lineType.Name;
                    thumbnailComboBox.Items.Add(lineType.Name);
                }

                // DropDownControl blocks until the drop-down closes, either through Choice or
                // because the user clicks away from it.
                editorService.DropDownControl(thumbnailComboBox);
                thumbnailComboBox.Dispose();
            }

            // Choice has already written the chosen line type into the edited objects, so the
            // value passed in is returned as it is.
            return base.EditValue(context, provider, value);
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }

        void Choice(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 below the last row. A click there clears the highlight and
            // leaves the drop-down open.
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            thumbnailComboBox.SelectedIndex = index;
            if (index < 0)
            {
                return;
            }
            // In a multi-selection, the same row is applied to each selected object.
            if (descriptorContext.Instance is object[])
            {
                object[] obs = (object[])descriptorContext.Instance;
                for (int i = 0; i < obs.Length; i++)
                {
                    ApplyLineType(obs[i], strings[index], index);
                }
            }
            else
            {
                ApplyLineType(descriptorContext.Instance, strings[index], index);
            }
            editorService.CloseDropDown();
        }

        /// <summary>
        /// Rows 0 and 1 only switch the object's line type to by block or by layer, keeping its
        /// pattern. Any other row looks the type up by name in the object's drawing. Layers are
        /// left unchanged, and other kinds of object are ignored.
        /// </summary>
        void ApplyLineType(object o, string name, int index)
        {
            if (o is QuataFen.Objects.sdBase)
            {
                QuataFen.Objects.sdBase b = o as QuataFen.Objects.sdBase;
                if (index == 0)
                {
                    b.LineType.ByLineType = QuataFen.Objects.Constants.ByType.ByBlock;
                }
                else if (index == 1)
                {
                    b.LineType.ByLineType = QuataFen.Objects.Constants.ByType.ByLayer;
                }
                else
                {
                    // The line type found replaces the shape's own, and is then marked as the
                    // shape's own choice.
                    b.LineType = b.Document.LineTypes.Find(name);
                    b.LineType.ByLineType = QuataFen.Objects.Constants.ByType.ByOwn;
                }
            }
            else if (o is QuataFen.Objects.sdLayer)
                return;
            else if (o is QuataFen.Objects.sdDrawArea)
            {
                QuataFen.Objects.sdDrawArea f = (o as QuataFen.Objects.sdDrawArea);
                if (index == 0)
                {
                    f.currentLineType.ByLineType = QuataFen.Objects.Constants.ByType.ByBlock;
                }
                else if (index == 1)
                {
                    f.currentLineType.ByLineType = QuataFen.Objects.Constants.ByType.ByLayer;
                }
                else
                {
                    // For a drawing, the line type found replaces its current line type.
                    f.currentLineType = f.LineTypes.Find(name);
                }
            }
        }

        /// <summary>
        /// Hovering moves the highlight to the row under the pointer without applying that row.
        /// </summary>
        void Move(object sender, MouseEventArgs e)
        {
            int index = thumbnailComboBox.IndexFromPoint(e.X, e.Y);
            thumbnailComboBox.SelectedIndex = index;
        }
    }
}
