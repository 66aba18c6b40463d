namespace plugins_package_1
{
    partial class SVP_MEDIT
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
            this.btProtoMark = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btProcess = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btApplyLastInfo = new System.Windows.Forms.Button();
            this.chbGroup = new System.Windows.Forms.CheckBox();
            this.tbGroup = new System.Windows.Forms.TextBox();
            this.chbVal = new System.Windows.Forms.CheckBox();
            this.tbVal = new System.Windows.Forms.TextBox();
            this.chInfo = new System.Windows.Forms.CheckBox();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.chLink = new System.Windows.Forms.CheckBox();
            this.btTargetChannel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rbABS = new System.Windows.Forms.RadioButton();
            this.tbABSleft = new System.Windows.Forms.TextBox();
            this.tbABSright = new System.Windows.Forms.TextBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.rbMove = new System.Windows.Forms.RadioButton();
            this.rbExpand = new System.Windows.Forms.RadioButton();
            this.tbMove = new System.Windows.Forms.TextBox();
            this.tbExpandL = new System.Windows.Forms.TextBox();
            this.tbExpandR = new System.Windows.Forms.TextBox();
            this.rbDelete = new System.Windows.Forms.RadioButton();
            this.tbOffset = new System.Windows.Forms.TextBox();
            this.rbOffset = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btProtoMark
            // 
            this.btProtoMark.AllowDrop = true;
            this.btProtoMark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btProtoMark.Location = new System.Drawing.Point(0, 0);
            this.btProtoMark.Margin = new System.Windows.Forms.Padding(5);
            this.btProtoMark.Name = "btProtoMark";
            this.btProtoMark.Padding = new System.Windows.Forms.Padding(10);
            this.btProtoMark.Size = new System.Drawing.Size(485, 45);
            this.btProtoMark.TabIndex = 18;
            this.btProtoMark.Text = "(Click to select mark/s)";
            this.btProtoMark.UseVisualStyleBackColor = true;
            this.btProtoMark.Click += new System.EventHandler(this.btProtoMark_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btProcess);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 603);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(485, 38);
            this.panel1.TabIndex = 20;
            // 
            // btProcess
            // 
            this.btProcess.AllowDrop = true;
            this.btProcess.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btProcess.Location = new System.Drawing.Point(0, 0);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(485, 38);
            this.btProcess.TabIndex = 19;
            this.btProcess.Text = "Accept";
            this.btProcess.UseVisualStyleBackColor = true;
            this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btProtoMark);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(485, 45);
            this.panel2.TabIndex = 21;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(10);
            this.groupBox1.Size = new System.Drawing.Size(485, 558);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select operation";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btApplyLastInfo);
            this.groupBox3.Controls.Add(this.chbGroup);
            this.groupBox3.Controls.Add(this.tbGroup);
            this.groupBox3.Controls.Add(this.chbVal);
            this.groupBox3.Controls.Add(this.tbVal);
            this.groupBox3.Controls.Add(this.chInfo);
            this.groupBox3.Controls.Add(this.tbInfo);
            this.groupBox3.Controls.Add(this.chLink);
            this.groupBox3.Controls.Add(this.btTargetChannel);
            this.groupBox3.Location = new System.Drawing.Point(13, 243);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(459, 302);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Additional information";
            // 
            // btApplyLastInfo
            // 
            this.btApplyLastInfo.AllowDrop = true;
            this.btApplyLastInfo.Location = new System.Drawing.Point(14, 110);
            this.btApplyLastInfo.Name = "btApplyLastInfo";
            this.btApplyLastInfo.Size = new System.Drawing.Size(417, 59);
            this.btApplyLastInfo.TabIndex = 23;
            this.btApplyLastInfo.Text = "Apply last INFO ";
            this.btApplyLastInfo.UseVisualStyleBackColor = true;
            this.btApplyLastInfo.Click += new System.EventHandler(this.btApplyLastInfo_Click);
            // 
            // chbGroup
            // 
            this.chbGroup.AutoSize = true;
            this.chbGroup.Location = new System.Drawing.Point(14, 269);
            this.chbGroup.Name = "chbGroup";
            this.chbGroup.Size = new System.Drawing.Size(118, 17);
            this.chbGroup.TabIndex = 22;
            this.chbGroup.Text = "Set GROUP field to";
            this.chbGroup.UseVisualStyleBackColor = true;
            // 
            // tbGroup
            // 
            this.tbGroup.Location = new System.Drawing.Point(145, 267);
            this.tbGroup.Name = "tbGroup";
            this.tbGroup.Size = new System.Drawing.Size(286, 20);
            this.tbGroup.TabIndex = 21;
            this.tbGroup.Tag = "group:Text";
            this.tbGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbGroup_KeyPress);
            // 
            // chbVal
            // 
            this.chbVal.AutoSize = true;
            this.chbVal.Location = new System.Drawing.Point(14, 236);
            this.chbVal.Name = "chbVal";
            this.chbVal.Size = new System.Drawing.Size(127, 17);
            this.chbVal.TabIndex = 20;
            this.chbVal.Text = "Set VALIDITY field to";
            this.chbVal.UseVisualStyleBackColor = true;
            // 
            // tbVal
            // 
            this.tbVal.Location = new System.Drawing.Point(145, 234);
            this.tbVal.Name = "tbVal";
            this.tbVal.Size = new System.Drawing.Size(286, 20);
            this.tbVal.TabIndex = 19;
            this.tbVal.Tag = "validity:Text";
            this.tbVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVal_KeyPress);
            // 
            // chInfo
            // 
            this.chInfo.AutoSize = true;
            this.chInfo.Location = new System.Drawing.Point(14, 24);
            this.chInfo.Name = "chInfo";
            this.chInfo.Size = new System.Drawing.Size(104, 17);
            this.chInfo.TabIndex = 17;
            this.chInfo.Text = "Set INFO field to";
            this.chInfo.UseVisualStyleBackColor = true;
            // 
            // tbInfo
            // 
            this.tbInfo.Location = new System.Drawing.Point(14, 46);
            this.tbInfo.Multiline = true;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.Size = new System.Drawing.Size(417, 58);
            this.tbInfo.TabIndex = 9;
            this.tbInfo.Tag = "infofield:Text";
            this.tbInfo.Click += new System.EventHandler(this.tbInfo_Click);
            this.tbInfo.CausesValidationChanged += new System.EventHandler(this.tbInfo_CausesValidationChanged);
            this.tbInfo.TextChanged += new System.EventHandler(this.tbInfo_TextChanged);
            this.tbInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbInfo_KeyPress);
            // 
            // chLink
            // 
            this.chLink.AutoSize = true;
            this.chLink.Location = new System.Drawing.Point(14, 197);
            this.chLink.Name = "chLink";
            this.chLink.Size = new System.Drawing.Size(132, 17);
            this.chLink.TabIndex = 18;
            this.chLink.Text = "Set channel linkage to";
            this.chLink.UseVisualStyleBackColor = true;
            // 
            // btTargetChannel
            // 
            this.btTargetChannel.AllowDrop = true;
            this.btTargetChannel.Location = new System.Drawing.Point(145, 186);
            this.btTargetChannel.Name = "btTargetChannel";
            this.btTargetChannel.Size = new System.Drawing.Size(286, 37);
            this.btTargetChannel.TabIndex = 16;
            this.btTargetChannel.Text = "(Drag a channel here)";
            this.btTargetChannel.UseVisualStyleBackColor = true;
            this.btTargetChannel.Click += new System.EventHandler(this.btTargetChannel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.rbABS);
            this.groupBox2.Controls.Add(this.tbABSleft);
            this.groupBox2.Controls.Add(this.tbABSright);
            this.groupBox2.Controls.Add(this.radioButton2);
            this.groupBox2.Controls.Add(this.rbMove);
            this.groupBox2.Controls.Add(this.rbExpand);
            this.groupBox2.Controls.Add(this.tbMove);
            this.groupBox2.Controls.Add(this.tbExpandL);
            this.groupBox2.Controls.Add(this.tbExpandR);
            this.groupBox2.Controls.Add(this.rbDelete);
            this.groupBox2.Controls.Add(this.tbOffset);
            this.groupBox2.Controls.Add(this.rbOffset);
            this.groupBox2.Location = new System.Drawing.Point(13, 25);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(459, 203);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Position [samples]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(336, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Right";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(153, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Left";
            // 
            // rbABS
            // 
            this.rbABS.AutoSize = true;
            this.rbABS.Location = new System.Drawing.Point(21, 52);
            this.rbABS.Name = "rbABS";
            this.rbABS.Size = new System.Drawing.Size(66, 17);
            this.rbABS.TabIndex = 10;
            this.rbABS.Text = "Absolute";
            this.rbABS.UseVisualStyleBackColor = true;
            this.rbABS.CheckedChanged += new System.EventHandler(this.rbABS_CheckedChanged);
            // 
            // tbABSleft
            // 
            this.tbABSleft.Location = new System.Drawing.Point(117, 51);
            this.tbABSleft.Name = "tbABSleft";
            this.tbABSleft.Size = new System.Drawing.Size(93, 20);
            this.tbABSleft.TabIndex = 11;
            this.tbABSleft.Tag = "";
            this.tbABSleft.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbABSleft_KeyPress);
            // 
            // tbABSright
            // 
            this.tbABSright.Location = new System.Drawing.Point(304, 52);
            this.tbABSright.Name = "tbABSright";
            this.tbABSright.Size = new System.Drawing.Size(93, 20);
            this.tbABSright.TabIndex = 12;
            this.tbABSright.Tag = "";
            this.tbABSright.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbABSleft_KeyPress);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(21, 21);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(96, 17);
            this.radioButton2.TabIndex = 9;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Do not change";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // rbMove
            // 
            this.rbMove.AutoSize = true;
            this.rbMove.Location = new System.Drawing.Point(21, 84);
            this.rbMove.Name = "rbMove";
            this.rbMove.Size = new System.Drawing.Size(69, 17);
            this.rbMove.TabIndex = 1;
            this.rbMove.Text = "Move by ";
            this.rbMove.UseVisualStyleBackColor = true;
            this.rbMove.CheckedChanged += new System.EventHandler(this.rbMove_CheckedChanged);
            // 
            // rbExpand
            // 
            this.rbExpand.AutoSize = true;
            this.rbExpand.Location = new System.Drawing.Point(21, 147);
            this.rbExpand.Name = "rbExpand";
            this.rbExpand.Size = new System.Drawing.Size(75, 17);
            this.rbExpand.TabIndex = 2;
            this.rbExpand.Text = "Expand by";
            this.rbExpand.UseVisualStyleBackColor = true;
            // 
            // tbMove
            // 
            this.tbMove.Location = new System.Drawing.Point(117, 84);
            this.tbMove.Name = "tbMove";
            this.tbMove.Size = new System.Drawing.Size(93, 20);
            this.tbMove.TabIndex = 4;
            this.tbMove.Tag = "moveBy:Text";
            this.tbMove.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMove_KeyPress);
            // 
            // tbExpandL
            // 
            this.tbExpandL.Location = new System.Drawing.Point(117, 146);
            this.tbExpandL.Name = "tbExpandL";
            this.tbExpandL.Size = new System.Drawing.Size(93, 20);
            this.tbExpandL.TabIndex = 5;
            this.tbExpandL.Tag = "expandByLeft:Text";
            this.tbExpandL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbExpandL_KeyPress);
            // 
            // tbExpandR
            // 
            this.tbExpandR.Location = new System.Drawing.Point(304, 147);
            this.tbExpandR.Name = "tbExpandR";
            this.tbExpandR.Size = new System.Drawing.Size(93, 20);
            this.tbExpandR.TabIndex = 6;
            this.tbExpandR.Tag = "expandByRight:Text";
            this.tbExpandR.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbExpandL_KeyPress);
            // 
            // rbDelete
            // 
            this.rbDelete.AutoSize = true;
            this.rbDelete.Location = new System.Drawing.Point(21, 176);
            this.rbDelete.Name = "rbDelete";
            this.rbDelete.Size = new System.Drawing.Size(56, 17);
            this.rbDelete.TabIndex = 3;
            this.rbDelete.Text = "Delete";
            this.rbDelete.UseVisualStyleBackColor = true;
            this.rbDelete.CheckedChanged += new System.EventHandler(this.rbDelete_CheckedChanged);
            // 
            // tbOffset
            // 
            this.tbOffset.Location = new System.Drawing.Point(117, 116);
            this.tbOffset.Name = "tbOffset";
            this.tbOffset.Size = new System.Drawing.Size(93, 20);
            this.tbOffset.TabIndex = 8;
            this.tbOffset.Tag = "newByOffset:Text";
            this.tbOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbOffset_KeyPress);
            // 
            // rbOffset
            // 
            this.rbOffset.AutoSize = true;
            this.rbOffset.Location = new System.Drawing.Point(21, 115);
            this.rbOffset.Name = "rbOffset";
            this.rbOffset.Size = new System.Drawing.Size(90, 17);
            this.rbOffset.TabIndex = 7;
            this.rbOffset.Text = "New by offset";
            this.rbOffset.UseVisualStyleBackColor = true;
            // 
            // SVP_MEDIT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SVP_MEDIT";
            this.Size = new System.Drawing.Size(485, 641);
            this.Load += new System.EventHandler(this.SVP_MEDIT_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btProtoMark;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btProcess;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbMove;
        private System.Windows.Forms.RadioButton rbDelete;
        private System.Windows.Forms.RadioButton rbExpand;
        private System.Windows.Forms.RadioButton rbMove;
        private System.Windows.Forms.TextBox tbInfo;
        private System.Windows.Forms.TextBox tbOffset;
        private System.Windows.Forms.RadioButton rbOffset;
        private System.Windows.Forms.TextBox tbExpandR;
        private System.Windows.Forms.TextBox tbExpandL;
        private System.Windows.Forms.Button btTargetChannel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chLink;
        private System.Windows.Forms.CheckBox chInfo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chbVal;
        private System.Windows.Forms.TextBox tbVal;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.CheckBox chbGroup;
        private System.Windows.Forms.TextBox tbGroup;
        private System.Windows.Forms.RadioButton rbABS;
        private System.Windows.Forms.TextBox tbABSleft;
        private System.Windows.Forms.TextBox tbABSright;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btApplyLastInfo;
    }
}
