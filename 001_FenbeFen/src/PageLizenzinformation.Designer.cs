namespace FenbeFen
{
    partial class PageLizenzinformation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // The nodes are made here: a TreeNode read from the .resx loses its Name under Mono.
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Kunde");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Module");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("System");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLizenzinformation));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeview = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeview
            // 
            resources.ApplyResources(this.treeview, "treeview");
            this.treeview.Name = "treeview";
            treeNode1.Name = "NodeKunde";
            treeNode2.Name = "NodeModule";
            treeNode3.Name = "NodeSystem";
            this.treeview.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.toolTip1.SetToolTip(this.treeview, resources.GetString("treeview.ToolTip"));
            this.treeview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeview_AfterSelect);
            // 
            // PageLizenzinformation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeview);
            this.HelpId = 1025;
            this.Name = "PageLizenzinformation";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.TreeView treeview;
    }
}
