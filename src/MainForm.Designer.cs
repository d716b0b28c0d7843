namespace LorsaNo
{
    partial class MainForm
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
            this.btn_etalon = new System.Windows.Forms.Button();
            this.label_runtime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_etalon
            // 
            this.btn_etalon.Location = new System.Drawing.Point(20, 20);
            this.btn_etalon.Name = "btn_etalon";
            this.btn_etalon.Size = new System.Drawing.Size(121, 30);
            this.btn_etalon.TabIndex = 0;
            this.btn_etalon.Text = "Etalon";
            this.btn_etalon.UseVisualStyleBackColor = true;
            this.btn_etalon.Click += new System.EventHandler(this.btn_etalon_Click);
            // 
            // label_runtime
            // 
            this.label_runtime.AutoSize = true;
            this.label_runtime.Location = new System.Drawing.Point(20, 65);
            this.label_runtime.Name = "label_runtime";
            this.label_runtime.Size = new System.Drawing.Size(101, 12);
            this.label_runtime.TabIndex = 1;
            this.label_runtime.Text = "运行时间：00:00:00";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.Controls.Add(this.label_runtime);
            this.Controls.Add(this.btn_etalon);
            this.Name = "MainForm";
            this.Text = "LorsaNo";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_etalon;
        private System.Windows.Forms.Label label_runtime;
    }
}
