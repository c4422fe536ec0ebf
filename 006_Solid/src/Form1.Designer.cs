namespace Solid
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.quataFenCtrl1 = new QuataFen.Professional.QuataFenCtrl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkFly = new System.Windows.Forms.CheckBox();
            this.butIntersection = new System.Windows.Forms.Button();
            this.butSubtraction = new System.Windows.Forms.Button();
            this.butUnion = new System.Windows.Forms.Button();
            this.butOrtho = new System.Windows.Forms.Button();
            this.butPerspective = new System.Windows.Forms.Button();
            this.chkMagnifier = new System.Windows.Forms.CheckBox();
            this.butGouraud = new System.Windows.Forms.Button();
            this.butShade = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butImage = new System.Windows.Forms.Button();
            this.butTop = new System.Windows.Forms.Button();
            this.buBottom = new System.Windows.Forms.Button();
            this.butFront = new System.Windows.Forms.Button();
            this.butBack = new System.Windows.Forms.Button();
            this.butLeft = new System.Windows.Forms.Button();
            this.butRight = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.butTorus = new System.Windows.Forms.Button();
            this.butCylinder = new System.Windows.Forms.Button();
            this.butBox = new System.Windows.Forms.Button();
            this.butCone = new System.Windows.Forms.Button();
            this.butSphere = new System.Windows.Forms.Button();
            this.butGear = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.button6 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quataFenCtrl1
            // 
            this.quataFenCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quataFenCtrl1.Location = new System.Drawing.Point(0, 0);
            this.quataFenCtrl1.Name = "quataFenCtrl1";
            this.quataFenCtrl1.Size = new System.Drawing.Size(624, 676);
            this.quataFenCtrl1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.chkFly);
            this.panel1.Controls.Add(this.butIntersection);
            this.panel1.Controls.Add(this.butSubtraction);
            this.panel1.Controls.Add(this.butUnion);
            this.panel1.Controls.Add(this.butOrtho);
            this.panel1.Controls.Add(this.butPerspective);
            this.panel1.Controls.Add(this.chkMagnifier);
            this.panel1.Controls.Add(this.butGouraud);
            this.panel1.Controls.Add(this.butShade);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.butPrint);
            this.panel1.Controls.Add(this.butImage);
            this.panel1.Controls.Add(this.butTop);
            this.panel1.Controls.Add(this.buBottom);
            this.panel1.Controls.Add(this.butFront);
            this.panel1.Controls.Add(this.butBack);
            this.panel1.Controls.Add(this.butLeft);
            this.panel1.Controls.Add(this.butRight);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.butTorus);
            this.panel1.Controls.Add(this.butCylinder);
            this.panel1.Controls.Add(this.butBox);
            this.panel1.Controls.Add(this.butCone);
            this.panel1.Controls.Add(this.butSphere);
            this.panel1.Controls.Add(this.butGear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(627, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 676);
            this.panel1.TabIndex = 1;
            // 
            // chkFly
            // 
            this.chkFly.AutoSize = true;
            this.chkFly.Location = new System.Drawing.Point(108, 223);
            this.chkFly.Name = "chkFly";
            this.chkFly.Size = new System.Drawing.Size(39, 17);
            this.chkFly.TabIndex = 43;
            this.chkFly.Text = "Fly";
            this.chkFly.UseVisualStyleBackColor = true;
            this.chkFly.CheckedChanged += new System.EventHandler(this.chkFly_CheckedChanged);
            // 
            // butIntersection
            // 
            this.butIntersection.Location = new System.Drawing.Point(33, 532);
            this.butIntersection.Name = "butIntersection";
            this.butIntersection.Size = new System.Drawing.Size(134, 23);
            this.butIntersection.TabIndex = 42;
            this.butIntersection.Text = "Intersection";
            this.butIntersection.UseVisualStyleBackColor = true;
            this.butIntersection.Click += new System.EventHandler(this.butIntersection_Click);
            // 
            // butSubtraction
            // 
            this.butSubtraction.Location = new System.Drawing.Point(33, 503);
            this.butSubtraction.Name = "butSubtraction";
            this.butSubtraction.Size = new System.Drawing.Size(134, 23);
            this.butSubtraction.TabIndex = 41;
            this.butSubtraction.Text = "Subtraction";
            this.butSubtraction.UseVisualStyleBackColor = true;
            this.butSubtraction.Click += new System.EventHandler(this.butSubtraction_Click);
            // 
            // butUnion
            // 
            this.butUnion.Location = new System.Drawing.Point(33, 474);
            this.butUnion.Name = "butUnion";
            this.butUnion.Size = new System.Drawing.Size(134, 23);
            this.butUnion.TabIndex = 40;
            this.butUnion.Text = "Union";
            this.butUnion.UseVisualStyleBackColor = true;
            this.butUnion.Click += new System.EventHandler(this.butUnion_Click);
            // 
            // butOrtho
            // 
            this.butOrtho.Location = new System.Drawing.Point(7, 246);
            this.butOrtho.Name = "butOrtho";
            this.butOrtho.Size = new System.Drawing.Size(90, 25);
            this.butOrtho.TabIndex = 39;
            this.butOrtho.Text = "Orthographic";
            this.butOrtho.UseVisualStyleBackColor = true;
            this.butOrtho.Click += new System.EventHandler(this.butOrtho_Click);
            // 
            // butPerspective
            // 
            this.butPerspective.Location = new System.Drawing.Point(103, 246);
            this.butPerspective.Name = "butPerspective";
            this.butPerspective.Size = new System.Drawing.Size(95, 25);
            this.butPerspective.TabIndex = 38;
            this.butPerspective.Text = "Perspective";
            this.butPerspective.UseVisualStyleBackColor = true;
            this.butPerspective.Click += new System.EventHandler(this.butPerspective_Click);
            // 
            // chkMagnifier
            // 
            this.chkMagnifier.AutoSize = true;
            this.chkMagnifier.Location = new System.Drawing.Point(8, 223);
            this.chkMagnifier.Name = "chkMagnifier";
            this.chkMagnifier.Size = new System.Drawing.Size(92, 17);
            this.chkMagnifier.TabIndex = 37;
            this.chkMagnifier.Text = "MagnifierView";
            this.chkMagnifier.UseVisualStyleBackColor = true;
            this.chkMagnifier.CheckedChanged += new System.EventHandler(this.chkMagnifier_CheckedChanged);
            // 
            // butGouraud
            // 
            this.butGouraud.Location = new System.Drawing.Point(135, 114);
            this.butGouraud.Name = "butGouraud";
            this.butGouraud.Size = new System.Drawing.Size(63, 35);
            this.butGouraud.TabIndex = 36;
            this.butGouraud.Text = "Gouraud Shaded";
            this.butGouraud.UseVisualStyleBackColor = true;
            this.butGouraud.Click += new System.EventHandler(this.butGouraud_Click);
            // 
            // butShade
            // 
            this.butShade.Location = new System.Drawing.Point(71, 114);
            this.butShade.Name = "butShade";
            this.butShade.Size = new System.Drawing.Size(58, 35);
            this.butShade.TabIndex = 35;
            this.butShade.Text = "Flat Shaded";
            this.butShade.UseVisualStyleBackColor = true;
            this.butShade.Click += new System.EventHandler(this.butShade_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 114);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 35);
            this.button1.TabIndex = 34;
            this.button1.Text = "Wire";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // butPrint
            // 
            this.butPrint.Location = new System.Drawing.Point(103, 82);
            this.butPrint.Name = "butPrint";
            this.butPrint.Size = new System.Drawing.Size(95, 26);
            this.butPrint.TabIndex = 33;
            this.butPrint.Text = "Print";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butImage
            // 
            this.butImage.Location = new System.Drawing.Point(8, 82);
            this.butImage.Name = "butImage";
            this.butImage.Size = new System.Drawing.Size(89, 26);
            this.butImage.TabIndex = 32;
            this.butImage.Text = "Save Image";
            this.butImage.UseVisualStyleBackColor = true;
            this.butImage.Click += new System.EventHandler(this.butImage_Click);
            // 
            // butTop
            // 
            this.butTop.Location = new System.Drawing.Point(8, 155);
            this.butTop.Name = "butTop";
            this.butTop.Size = new System.Drawing.Size(57, 23);
            this.butTop.TabIndex = 31;
            this.butTop.Text = "Top";
            this.butTop.UseVisualStyleBackColor = true;
            this.butTop.Click += new System.EventHandler(this.butTop_Click);
            // 
            // buBottom
            // 
            this.buBottom.Location = new System.Drawing.Point(8, 184);
            this.buBottom.Name = "buBottom";
            this.buBottom.Size = new System.Drawing.Size(57, 23);
            this.buBottom.TabIndex = 30;
            this.buBottom.Text = "Bottom";
            this.buBottom.UseVisualStyleBackColor = true;
            this.buBottom.Click += new System.EventHandler(this.buBottom_Click);
            // 
            // butFront
            // 
            this.butFront.Location = new System.Drawing.Point(135, 155);
            this.butFront.Name = "butFront";
            this.butFront.Size = new System.Drawing.Size(65, 23);
            this.butFront.TabIndex = 29;
            this.butFront.Text = "Front";
            this.butFront.UseVisualStyleBackColor = true;
            this.butFront.Click += new System.EventHandler(this.butFront_Click);
            // 
            // butBack
            // 
            this.butBack.Location = new System.Drawing.Point(135, 184);
            this.butBack.Name = "butBack";
            this.butBack.Size = new System.Drawing.Size(63, 23);
            this.butBack.TabIndex = 28;
            this.butBack.Text = "Back";
            this.butBack.UseVisualStyleBackColor = true;
            this.butBack.Click += new System.EventHandler(this.butBack_Click);
            // 
            // butLeft
            // 
            this.butLeft.Location = new System.Drawing.Point(71, 155);
            this.butLeft.Name = "butLeft";
            this.butLeft.Size = new System.Drawing.Size(58, 23);
            this.butLeft.TabIndex = 27;
            this.butLeft.Text = "left";
            this.butLeft.UseVisualStyleBackColor = true;
            this.butLeft.Click += new System.EventHandler(this.butLeft_Click);
            // 
            // butRight
            // 
            this.butRight.Location = new System.Drawing.Point(71, 184);
            this.butRight.Name = "butRight";
            this.butRight.Size = new System.Drawing.Size(58, 23);
            this.butRight.TabIndex = 26;
            this.butRight.Text = "Right";
            this.butRight.UseVisualStyleBackColor = true;
            this.butRight.Click += new System.EventHandler(this.butRight_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(7, 22);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(90, 25);
            this.button5.TabIndex = 25;
            this.button5.Text = "Zoom All";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(103, 53);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(95, 23);
            this.button4.TabIndex = 24;
            this.button4.Text = "Pan";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(8, 53);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(89, 23);
            this.button3.TabIndex = 23;
            this.button3.Text = "Rotate3D";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(103, 22);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(95, 25);
            this.button2.TabIndex = 22;
            this.button2.Text = "Zoom Window";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // butTorus
            // 
            this.butTorus.Location = new System.Drawing.Point(103, 345);
            this.butTorus.Name = "butTorus";
            this.butTorus.Size = new System.Drawing.Size(64, 23);
            this.butTorus.TabIndex = 8;
            this.butTorus.Text = "Torus";
            this.butTorus.UseVisualStyleBackColor = true;
            this.butTorus.Click += new System.EventHandler(this.butTorus_Click);
            // 
            // butCylinder
            // 
            this.butCylinder.Location = new System.Drawing.Point(103, 316);
            this.butCylinder.Name = "butCylinder";
            this.butCylinder.Size = new System.Drawing.Size(64, 23);
            this.butCylinder.TabIndex = 7;
            this.butCylinder.Text = "Cylinder";
            this.butCylinder.UseVisualStyleBackColor = true;
            this.butCylinder.Click += new System.EventHandler(this.butCylinder_Click);
            // 
            // butBox
            // 
            this.butBox.Location = new System.Drawing.Point(33, 345);
            this.butBox.Name = "butBox";
            this.butBox.Size = new System.Drawing.Size(64, 23);
            this.butBox.TabIndex = 6;
            this.butBox.Text = "Box";
            this.butBox.UseVisualStyleBackColor = true;
            this.butBox.Click += new System.EventHandler(this.butBox_Click);
            // 
            // butCone
            // 
            this.butCone.Location = new System.Drawing.Point(33, 316);
            this.butCone.Name = "butCone";
            this.butCone.Size = new System.Drawing.Size(64, 23);
            this.butCone.TabIndex = 5;
            this.butCone.Text = "Cone";
            this.butCone.UseVisualStyleBackColor = true;
            this.butCone.Click += new System.EventHandler(this.butCone_Click);
            // 
            // butSphere
            // 
            this.butSphere.Location = new System.Drawing.Point(33, 287);
            this.butSphere.Name = "butSphere";
            this.butSphere.Size = new System.Drawing.Size(64, 23);
            this.butSphere.TabIndex = 4;
            this.butSphere.Text = "Sphere";
            this.butSphere.UseVisualStyleBackColor = true;
            this.butSphere.Click += new System.EventHandler(this.butSphere_Click);
            // 
            // butGear
            // 
            this.butGear.Location = new System.Drawing.Point(103, 287);
            this.butGear.Name = "butGear";
            this.butGear.Size = new System.Drawing.Size(64, 23);
            this.butGear.TabIndex = 0;
            this.butGear.Text = "Gear";
            this.butGear.UseVisualStyleBackColor = true;
            this.butGear.Click += new System.EventHandler(this.butGear_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(624, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 676);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 654);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(624, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(34, 374);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(133, 21);
            this.button6.TabIndex = 44;
            this.button6.Text = "3D threaded Bolt";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 676);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.quataFenCtrl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Solid";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private QuataFen.Professional.QuataFenCtrl quataFenCtrl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button butGear;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button butBox;
        private System.Windows.Forms.Button butCone;
        private System.Windows.Forms.Button butSphere;
        private System.Windows.Forms.Button butCylinder;
        private System.Windows.Forms.Button butTorus;
        private System.Windows.Forms.Button butOrtho;
        private System.Windows.Forms.Button butPerspective;
        private System.Windows.Forms.CheckBox chkMagnifier;
        private System.Windows.Forms.Button butGouraud;
        private System.Windows.Forms.Button butShade;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butImage;
        private System.Windows.Forms.Button butTop;
        private System.Windows.Forms.Button buBottom;
        private System.Windows.Forms.Button butFront;
        private System.Windows.Forms.Button butBack;
        private System.Windows.Forms.Button butLeft;
        private System.Windows.Forms.Button butRight;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button butIntersection;
        private System.Windows.Forms.Button butSubtraction;
        private System.Windows.Forms.Button butUnion;
        private System.Windows.Forms.CheckBox chkFly;
        private System.Windows.Forms.Button button6;
    }
}
