namespace Samples
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        #region Dispose

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            btCircle = new System.Windows.Forms.Button();
            btLine = new System.Windows.Forms.Button();
            btEllipse = new System.Windows.Forms.Button();
            btText = new System.Windows.Forms.Button();
            btMText = new System.Windows.Forms.Button();
            btInsert = new System.Windows.Forms.Button();
            btPolyface = new System.Windows.Forms.Button();
            btPolyline = new System.Windows.Forms.Button();
            btLwpolyline = new System.Windows.Forms.Button();
            btArc = new System.Windows.Forms.Button();
            btImage = new System.Windows.Forms.Button();
            btPolyhatch = new System.Windows.Forms.Button();
            btRay = new System.Windows.Forms.Button();
            btPoint = new System.Windows.Forms.Button();
            btPolygon = new System.Windows.Forms.Button();
            bt3DFace = new System.Windows.Forms.Button();
            btZoomAll = new System.Windows.Forms.Button();
            btClear = new System.Windows.Forms.Button();
            butLeader = new System.Windows.Forms.Button();
            butAngDim = new System.Windows.Forms.Button();
            butRotDim = new System.Windows.Forms.Button();
            butConLine = new System.Windows.Forms.Button();
            butMLine = new System.Windows.Forms.Button();
            propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            quataFenCtrl = new QuataFen.Professional.QuataFenCtrl();
            this.SuspendLayout();
            // 
            // btCircle
            // 
            btCircle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btCircle.Location = new System.Drawing.Point(792, 44);
            btCircle.Name = "btCircle";
            btCircle.Size = new System.Drawing.Size(99, 25);
            btCircle.TabIndex = 1;
            btCircle.Text = "circle";
            btCircle.UseVisualStyleBackColor = true;
            btCircle.Click += new System.EventHandler(this.btCircle_Click);
            // 
            // btLine
            // 
            btLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btLine.Location = new System.Drawing.Point(792, 168);
            btLine.Name = "btLine";
            btLine.Size = new System.Drawing.Size(99, 25);
            btLine.TabIndex = 2;
            btLine.Text = "Line";
            btLine.UseVisualStyleBackColor = true;
            btLine.Click += new System.EventHandler(this.btLine_Click);
            // 
            // btEllipse
            // 
            btEllipse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btEllipse.Location = new System.Drawing.Point(792, 75);
            btEllipse.Name = "btEllipse";
            btEllipse.Size = new System.Drawing.Size(99, 25);
            btEllipse.TabIndex = 3;
            btEllipse.Text = "Ellipse";
            btEllipse.UseVisualStyleBackColor = true;
            btEllipse.Click += new System.EventHandler(this.btEllipse_Click);
            // 
            // btText
            // 
            btText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btText.Location = new System.Drawing.Point(792, 106);
            btText.Name = "btText";
            btText.Size = new System.Drawing.Size(99, 25);
            btText.TabIndex = 4;
            btText.Text = "Text";
            btText.UseVisualStyleBackColor = true;
            btText.Click += new System.EventHandler(this.btText_Click);
            // 
            // btMText
            // 
            btMText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btMText.Location = new System.Drawing.Point(792, 137);
            btMText.Name = "btMText";
            btMText.Size = new System.Drawing.Size(99, 25);
            btMText.TabIndex = 5;
            btMText.Text = "MText";
            btMText.UseVisualStyleBackColor = true;
            btMText.Click += new System.EventHandler(this.btMText_Click);
            // 
            // btInsert
            // 
            btInsert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btInsert.Location = new System.Drawing.Point(910, 137);
            btInsert.Name = "btInsert";
            btInsert.Size = new System.Drawing.Size(99, 25);
            btInsert.TabIndex = 6;
            btInsert.Text = "Insert";
            btInsert.UseVisualStyleBackColor = true;
            btInsert.Click += new System.EventHandler(this.btInsert_Click);
            // 
            // btPolyface
            // 
            btPolyface.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btPolyface.Location = new System.Drawing.Point(910, 106);
            btPolyface.Name = "btPolyface";
            btPolyface.Size = new System.Drawing.Size(99, 25);
            btPolyface.TabIndex = 7;
            btPolyface.Text = "Polyface";
            btPolyface.UseVisualStyleBackColor = true;
            btPolyface.Click += new System.EventHandler(this.btPolyface_Click);
            // 
            // btPolyline
            // 
            btPolyline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btPolyline.Location = new System.Drawing.Point(792, 199);
            btPolyline.Name = "btPolyline";
            btPolyline.Size = new System.Drawing.Size(99, 25);
            btPolyline.TabIndex = 8;
            btPolyline.Text = "polyline";
            btPolyline.UseVisualStyleBackColor = true;
            btPolyline.Click += new System.EventHandler(this.btPolyline_Click);
            // 
            // btLwpolyline
            // 
            btLwpolyline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btLwpolyline.Location = new System.Drawing.Point(792, 230);
            btLwpolyline.Name = "btLwpolyline";
            btLwpolyline.Size = new System.Drawing.Size(99, 25);
            btLwpolyline.TabIndex = 9;
            btLwpolyline.Text = "Lwpolyline";
            btLwpolyline.UseVisualStyleBackColor = true;
            btLwpolyline.Click += new System.EventHandler(this.btLwpolyline_Click);
            // 
            // btArc
            // 
            btArc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btArc.Location = new System.Drawing.Point(792, 13);
            btArc.Name = "btArc";
            btArc.Size = new System.Drawing.Size(99, 25);
            btArc.TabIndex = 10;
            btArc.Text = "Arc";
            btArc.UseVisualStyleBackColor = true;
            btArc.Click += new System.EventHandler(this.btArc_Click);
            // 
            // btImage
            // 
            btImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btImage.Location = new System.Drawing.Point(910, 44);
            btImage.Name = "btImage";
            btImage.Size = new System.Drawing.Size(99, 25);
            btImage.TabIndex = 11;
            btImage.Text = "Image";
            btImage.UseVisualStyleBackColor = true;
            btImage.Click += new System.EventHandler(this.btImage_Click);
            // 
            // btPolyhatch
            // 
            btPolyhatch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btPolyhatch.Location = new System.Drawing.Point(910, 75);
            btPolyhatch.Name = "btPolyhatch";
            btPolyhatch.Size = new System.Drawing.Size(99, 25);
            btPolyhatch.TabIndex = 12;
            btPolyhatch.Text = "PolyHatch";
            btPolyhatch.UseVisualStyleBackColor = true;
            btPolyhatch.Click += new System.EventHandler(this.btPolyhatch_Click);
            // 
            // btRay
            // 
            btRay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btRay.Location = new System.Drawing.Point(792, 261);
            btRay.Name = "btRay";
            btRay.Size = new System.Drawing.Size(99, 25);
            btRay.TabIndex = 13;
            btRay.Text = "Ray";
            btRay.UseVisualStyleBackColor = true;
            btRay.Click += new System.EventHandler(this.btRay_Click);
            // 
            // btPoint
            // 
            btPoint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btPoint.Location = new System.Drawing.Point(792, 292);
            btPoint.Name = "btPoint";
            btPoint.Size = new System.Drawing.Size(99, 25);
            btPoint.TabIndex = 14;
            btPoint.Text = "Point";
            btPoint.UseVisualStyleBackColor = true;
            btPoint.Click += new System.EventHandler(this.btPoint_Click);
            // 
            // btPolygon
            // 
            btPolygon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btPolygon.Location = new System.Drawing.Point(792, 323);
            btPolygon.Name = "btPolygon";
            btPolygon.Size = new System.Drawing.Size(99, 25);
            btPolygon.TabIndex = 15;
            btPolygon.Text = "Polygon";
            btPolygon.UseVisualStyleBackColor = true;
            btPolygon.Click += new System.EventHandler(this.btPolygon_Click);
            // 
            // bt3DFace
            // 
            bt3DFace.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            bt3DFace.Location = new System.Drawing.Point(910, 13);
            bt3DFace.Name = "bt3DFace";
            bt3DFace.Size = new System.Drawing.Size(99, 25);
            bt3DFace.TabIndex = 16;
            bt3DFace.Text = "3D Face";
            bt3DFace.UseVisualStyleBackColor = true;
            bt3DFace.Click += new System.EventHandler(this.bt3DFace_Click);
            // 
            // btZoomAll
            // 
            btZoomAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btZoomAll.Location = new System.Drawing.Point(910, 326);
            btZoomAll.Name = "btZoomAll";
            btZoomAll.Size = new System.Drawing.Size(99, 25);
            btZoomAll.TabIndex = 17;
            btZoomAll.Text = "Zoom All";
            btZoomAll.UseVisualStyleBackColor = true;
            btZoomAll.Click += new System.EventHandler(this.btZoomAll_Click);
            // 
            // btClear
            // 
            btClear.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btClear.Location = new System.Drawing.Point(910, 357);
            btClear.Name = "btClear";
            btClear.Size = new System.Drawing.Size(99, 25);
            btClear.TabIndex = 18;
            btClear.Text = "Clear";
            btClear.UseVisualStyleBackColor = true;
            btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // butLeader
            // 
            butLeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            butLeader.Location = new System.Drawing.Point(910, 168);
            butLeader.Name = "butLeader";
            butLeader.Size = new System.Drawing.Size(99, 25);
            butLeader.TabIndex = 19;
            butLeader.Text = "Leader";
            butLeader.UseVisualStyleBackColor = true;
            butLeader.Click += new System.EventHandler(this.butLeader_Click);
            // 
            // butAngDim
            // 
            butAngDim.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            butAngDim.Location = new System.Drawing.Point(910, 199);
            butAngDim.Name = "butAngDim";
            butAngDim.Size = new System.Drawing.Size(99, 25);
            butAngDim.TabIndex = 20;
            butAngDim.Text = "Angular Dim";
            butAngDim.UseVisualStyleBackColor = true;
            butAngDim.Click += new System.EventHandler(this.butAngDim_Click);
            // 
            // butRotDim
            // 
            butRotDim.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            butRotDim.Location = new System.Drawing.Point(910, 230);
            butRotDim.Name = "butRotDim";
            butRotDim.Size = new System.Drawing.Size(99, 25);
            butRotDim.TabIndex = 21;
            butRotDim.Text = "Rotated Dim";
            butRotDim.UseVisualStyleBackColor = true;
            butRotDim.Click += new System.EventHandler(this.butRotDim_Click);
            // 
            // butConLine
            // 
            butConLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            butConLine.Location = new System.Drawing.Point(910, 261);
            butConLine.Name = "butConLine";
            butConLine.Size = new System.Drawing.Size(99, 25);
            butConLine.TabIndex = 22;
            butConLine.Text = "Construction Line";
            butConLine.UseVisualStyleBackColor = true;
            butConLine.Click += new System.EventHandler(this.butConLine_Click);
            // 
            // butMLine
            // 
            butMLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            butMLine.Location = new System.Drawing.Point(910, 295);
            butMLine.Name = "butMLine";
            butMLine.Size = new System.Drawing.Size(99, 25);
            butMLine.TabIndex = 23;
            butMLine.Text = "MLine";
            butMLine.UseVisualStyleBackColor = true;
            butMLine.Click += new System.EventHandler(this.butMLine_Click);
            // 
            // propertyGrid1
            // 
            propertyGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            propertyGrid1.Location = new System.Drawing.Point(797, 385);
            propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.Size = new System.Drawing.Size(212, 345);
            propertyGrid1.TabIndex = 24;
            propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // quataFenCtrl
            // 
            quataFenCtrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            quataFenCtrl.Location = new System.Drawing.Point(12, 12);
            quataFenCtrl.Name = "quataFenCtrl";
            quataFenCtrl.Size = new System.Drawing.Size(770, 718);
            quataFenCtrl.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1030, 758);
            this.Controls.Add(propertyGrid1);
            this.Controls.Add(butMLine);
            this.Controls.Add(butConLine);
            this.Controls.Add(butRotDim);
            this.Controls.Add(butAngDim);
            this.Controls.Add(butLeader);
            this.Controls.Add(btClear);
            this.Controls.Add(btZoomAll);
            this.Controls.Add(bt3DFace);
            this.Controls.Add(btPolygon);
            this.Controls.Add(btPoint);
            this.Controls.Add(btRay);
            this.Controls.Add(btPolyhatch);
            this.Controls.Add(btImage);
            this.Controls.Add(btArc);
            this.Controls.Add(btLwpolyline);
            this.Controls.Add(btPolyline);
            this.Controls.Add(btPolyface);
            this.Controls.Add(btInsert);
            this.Controls.Add(btMText);
            this.Controls.Add(btText);
            this.Controls.Add(btEllipse);
            this.Controls.Add(btLine);
            this.Controls.Add(btCircle);
            this.Controls.Add(quataFenCtrl);
            this.Name = "Form1";
            this.Text = "1 object visible 0";
            this.ResumeLayout(false);
        }

        #endregion

        private QuataFen.Professional.QuataFenCtrl quataFenCtrl;
        private System.Windows.Forms.Button btCircle;
        private System.Windows.Forms.Button btLine;
        private System.Windows.Forms.Button btEllipse;
        private System.Windows.Forms.Button btText;
        private System.Windows.Forms.Button btMText;
        private System.Windows.Forms.Button btInsert;
        private System.Windows.Forms.Button btPolyface;
        private System.Windows.Forms.Button btPolyline;
        private System.Windows.Forms.Button btLwpolyline;
        private System.Windows.Forms.Button btArc;
        private System.Windows.Forms.Button btImage;
        private System.Windows.Forms.Button btPolyhatch;
        private System.Windows.Forms.Button btRay;
        private System.Windows.Forms.Button btPoint;
        private System.Windows.Forms.Button btPolygon;
        private System.Windows.Forms.Button bt3DFace;
        private System.Windows.Forms.Button btZoomAll;
        private System.Windows.Forms.Button btClear;
        private System.Windows.Forms.Button butLeader;
        private System.Windows.Forms.Button butAngDim;
        private System.Windows.Forms.Button butRotDim;
        private System.Windows.Forms.Button butConLine;
        private System.Windows.Forms.Button butMLine;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
    }
}
