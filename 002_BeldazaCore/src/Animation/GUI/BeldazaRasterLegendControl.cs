/*
 * Shows a renderer definition's class breaks as legend rows inside a panel. Assigning
 * LegendDefinition rebuilds the rows at once: existing rows are cleared, and a null definition
 * leaves the panel empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Beldaza.Core.Raster.Rendering;
using MelvoMex.Utils;

namespace Beldaza.Core.Animation.GUI
{
    /// <summary>
    /// Stacks one BeldazaLegendItemControl per class break, top to bottom, in the order of Breaks.
    /// </summary>
    public class BeldazaRasterLegendControl : UserControl
    {
        /// <summary>
        /// Vertical gap in pixels between consecutive rows.
        /// </summary>
        private const int MARGIN = 4;
        private BeldazaClassBreaksRendererDefinition m_legendDefinition;
        private IContainer components = null;
        private Panel pnlLegendItems;

        public BeldazaRasterLegendControl()
        {
            InitializeComponent();
        }

        internal BeldazaClassBreaksRendererDefinition LegendDefinition
        {
            get { return m_legendDefinition; }
            set
            {
                m_legendDefinition = value;
                FillLegendDefinition();
            }
        }

        private void FillLegendDefinition()
        {
            pnlLegendItems.Controls.Clear();
            if ( LegendDefinition == null ) return;

            foreach (var item in LegendDefinition.Breaks)
            {
                // Each row starts at the panel's current client width and is anchored left and
                // right, so it widens with the panel.
                var legendItem = new BeldazaLegendItemControl
                                     {
                                         Color = item.Color.Convert(),
                                         Label = item.Label,
                                         Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                                         Width = pnlLegendItems.ClientSize.Width
                                     };
                // Rows are positioned by how many the panel already holds: with a row height of
                // 20, the third row sits at (20 + 4) * 2 = 48.
                legendItem.Location = new Point(0, (legendItem.Height + MARGIN) * pnlLegendItems.Controls.Count);
                pnlLegendItems.Controls.Add(legendItem);
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeldazaRasterLegendControl));
            this.pnlLegendItems = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlLegendItems
            // 
            resources.ApplyResources(this.pnlLegendItems, "pnlLegendItems");
            this.pnlLegendItems.Name = "pnlLegendItems";
            // 
            // $this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlLegendItems);
            this.Name = "BeldazaRasterLegendControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
