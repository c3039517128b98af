using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using System.Drawing;

namespace CatChecker.Library
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class StateViewer : UserControl
    {
        //Das Formular überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Für Windows Form-Designer erforderlich
        private System.ComponentModel.IContainer components;

        //Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
        //Das Bearbeiten ist mit dem Windows Form-Designer möglich.  
        //Das Bearbeiten mit dem Code-Editor ist nicht möglich.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.ShapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.shapeAmpel = new Microsoft.VisualBasic.PowerPacks.OvalShape();
            this.SuspendLayout();
            this.ShapeContainer1.Location = new System.Drawing.Point(0, 0);
            this.ShapeContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.ShapeContainer1.Name = "ShapeContainer1";
            this.ShapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.shapeAmpel });
            this.ShapeContainer1.Size = new System.Drawing.Size(15, 15);
            this.ShapeContainer1.TabIndex = 0;
            this.ShapeContainer1.TabStop = false;
            this.shapeAmpel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.shapeAmpel.FillColor = Color.Gray;
            this.shapeAmpel.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.shapeAmpel.Location = new System.Drawing.Point(3, 3);
            this.shapeAmpel.Name = "shapeAmpel";
            this.shapeAmpel.SelectionColor = Color.Transparent;
            this.shapeAmpel.Size = new System.Drawing.Size(8, 8);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ShapeContainer1);
            this.Name = "StateViewer";
            this.Size = new System.Drawing.Size(15, 15);
            this.ResumeLayout(false);
        }

        internal ShapeContainer ShapeContainer1;
        internal OvalShape shapeAmpel;
        public event StateChangedEventHandler StateChanged;
    }
}
