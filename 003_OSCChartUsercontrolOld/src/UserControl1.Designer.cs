namespace OSCChartUsercontrolOld
{
    partial class UserControl1
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl1));
            this.plotView1 = new OxyPlot.WindowsForms.PlotView();
            this.label_low = new System.Windows.Forms.Label();
            this.label_Mid = new System.Windows.Forms.Label();
            this.label_High = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // plotView1
            // 
            resources.ApplyResources(this.plotView1, "plotView1");
            this.plotView1.Name = "plotView1";
            this.plotView1.PanCursor = System.Windows.Forms.Cursors.Hand;
            this.plotView1.ZoomHorizontalCursor = System.Windows.Forms.Cursors.SizeWE;
            this.plotView1.ZoomRectangleCursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.plotView1.ZoomVerticalCursor = System.Windows.Forms.Cursors.SizeNS;
            // 
            // label_low
            // 
            resources.ApplyResources(this.label_low, "label_low");
            this.label_low.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.label_low.Name = "label_low";
            // 
            // label_Mid
            // 
            resources.ApplyResources(this.label_Mid, "label_Mid");
            this.label_Mid.BackColor = System.Drawing.Color.Cyan;
            this.label_Mid.Name = "label_Mid";
            // 
            // label_High
            // 
            resources.ApplyResources(this.label_High, "label_High");
            this.label_High.BackColor = System.Drawing.Color.Lime;
            this.label_High.Name = "label_High";
            // 
            // UserControl1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_High);
            this.Controls.Add(this.label_Mid);
            this.Controls.Add(this.label_low);
            this.Controls.Add(this.plotView1);
            this.Name = "UserControl1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private OxyPlot.WindowsForms.PlotView plotView1;
        private System.Windows.Forms.Label label_low;
        private System.Windows.Forms.Label label_Mid;
        private System.Windows.Forms.Label label_High;
    }
}
