using System.Drawing;
using System.Windows.Forms;
using System.IO;
using WelviVio.LIB;

namespace WelviVio.Plumbing
{
    partial class SystemSet
    {
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string path = Path.Combine(Product.DataLocation, "History.xml");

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxCold = new System.Windows.Forms.CheckBox();
            this.checkBoxHotWater = new System.Windows.Forms.CheckBox();
            this.checkBoxRainWater = new System.Windows.Forms.CheckBox();
            this.checkBoxSewage = new System.Windows.Forms.CheckBox();
            this.checkBoxFireWater = new System.Windows.Forms.CheckBox();
            this.buttonSetParameter = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "快速系统设置";
            // 
            // checkBoxCold
            // 
            this.checkBoxCold.AutoSize = true;
            this.checkBoxCold.Location = new System.Drawing.Point(86, 11);
            this.checkBoxCold.Name = "checkBoxCold";
            this.checkBoxCold.Size = new System.Drawing.Size(48, 16);
            this.checkBoxCold.TabIndex = 2;
            this.checkBoxCold.Text = "给水";
            this.checkBoxCold.UseVisualStyleBackColor = true;
            // 
            // checkBoxHotWater
            // 
            this.checkBoxHotWater.AutoSize = true;
            this.checkBoxHotWater.Location = new System.Drawing.Point(86, 33);
            this.checkBoxHotWater.Name = "checkBoxHotWater";
            this.checkBoxHotWater.Size = new System.Drawing.Size(84, 16);
            this.checkBoxHotWater.TabIndex = 3;
            this.checkBoxHotWater.Text = "热水给水";
            this.checkBoxHotWater.UseVisualStyleBackColor = true;
            // 
            // checkBoxRainWater
            // 
            this.checkBoxRainWater.AutoSize = true;
            this.checkBoxRainWater.Location = new System.Drawing.Point(86, 55);
            this.checkBoxRainWater.Name = "checkBoxRainWater";
            this.checkBoxRainWater.Size = new System.Drawing.Size(84, 16);
            this.checkBoxRainWater.TabIndex = 4;
            this.checkBoxRainWater.Text = "雨水排水";
            this.checkBoxRainWater.UseVisualStyleBackColor = true;
            // 
            // checkBoxSewage
            // 
            this.checkBoxSewage.AutoSize = true;
            this.checkBoxSewage.Location = new System.Drawing.Point(86, 77);
            this.checkBoxSewage.Name = "checkBoxSewage";
            this.checkBoxSewage.Size = new System.Drawing.Size(48, 16);
            this.checkBoxSewage.TabIndex = 5;
            this.checkBoxSewage.Text = "污水";
            this.checkBoxSewage.UseVisualStyleBackColor = true;
            // 
            // checkBoxFireWater
            // 
            this.checkBoxFireWater.AutoSize = true;
            this.checkBoxFireWater.Location = new System.Drawing.Point(86, 99);
            this.checkBoxFireWater.Name = "checkBoxFireWater";
            this.checkBoxFireWater.Size = new System.Drawing.Size(60, 16);
            this.checkBoxFireWater.TabIndex = 6;
            this.checkBoxFireWater.Text = "消火栓";
            this.checkBoxFireWater.UseVisualStyleBackColor = true;
            // 
            // buttonSetParameter
            // 
            this.buttonSetParameter.Location = new System.Drawing.Point(4, 121);
            this.buttonSetParameter.Name = "buttonSetParameter";
            this.buttonSetParameter.Size = new System.Drawing.Size(75, 23);
            this.buttonSetParameter.TabIndex = 7;
            this.buttonSetParameter.Text = "详细设置";
            this.buttonSetParameter.UseVisualStyleBackColor = true;
            this.buttonSetParameter.Click += new System.EventHandler(this.buttonSetParameter_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(95, 121);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 8;
            this.OK.Text = "确定";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Location = new System.Drawing.Point(172, 121);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(75, 23);
            this.buttonQuit.TabIndex = 9;
            this.buttonQuit.Text = "取消";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // SystemSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 148);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.buttonSetParameter);
            this.Controls.Add(this.checkBoxFireWater);
            this.Controls.Add(this.checkBoxSewage);
            this.Controls.Add(this.checkBoxRainWater);
            this.Controls.Add(this.checkBoxHotWater);
            this.Controls.Add(this.checkBoxCold);
            this.Controls.Add(this.label7);
            this.Name = "SystemSet";
            this.Text = "系统设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Label label7;
        private CheckBox checkBoxCold;
        private CheckBox checkBoxHotWater;
        private CheckBox checkBoxRainWater;
        private CheckBox checkBoxSewage;
        private CheckBox checkBoxFireWater;
        private Button buttonSetParameter;
        private Button OK;
        private Button buttonQuit;

    }
}
