namespace RenmeRo
{
    partial class PictureFrameForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ProportionComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.PoperSizeTextY = new System.Windows.Forms.TextBox();
            this.PoperSizeTextX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.A4RadioButton = new System.Windows.Forms.RadioButton();
            this.A0RadioButton = new System.Windows.Forms.RadioButton();
            this.A1RadioButton = new System.Windows.Forms.RadioButton();
            this.A2RadioButton = new System.Windows.Forms.RadioButton();
            this.A3RadioButton = new System.Windows.Forms.RadioButton();
            this.VerticalRadioButton = new System.Windows.Forms.RadioButton();
            this.HorizontalRadioButton = new System.Windows.Forms.RadioButton();
            this.PoperAddComboBox = new System.Windows.Forms.ComboBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.InsertFrameButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.OpenFileButton = new System.Windows.Forms.Button();
            this.FileTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.InsertCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.ProportionComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.PoperSizeTextY);
            this.groupBox1.Controls.Add(this.PoperSizeTextX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.VerticalRadioButton);
            this.groupBox1.Controls.Add(this.HorizontalRadioButton);
            this.groupBox1.Controls.Add(this.PoperAddComboBox);
            this.groupBox1.Location = new System.Drawing.Point(7, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(193, 154);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图幅";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(65, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 16;
            this.label4.Text = "比例1：";
            // 
            // ProportionComboBox
            // 
            this.ProportionComboBox.FormattingEnabled = true;
            this.ProportionComboBox.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "20",
            "25",
            "30",
            "50",
            "100",
            "150",
            "200",
            "250",
            "300",
            "500",
            "1000"});
            this.ProportionComboBox.Location = new System.Drawing.Point(113, 123);
            this.ProportionComboBox.Name = "ProportionComboBox";
            this.ProportionComboBox.Size = new System.Drawing.Size(66, 20);
            this.ProportionComboBox.TabIndex = 15;
            this.ProportionComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ProportionComboBox_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(65, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "加长：";
            // 
            // PoperSizeTextY
            // 
            this.PoperSizeTextY.Location = new System.Drawing.Point(113, 72);
            this.PoperSizeTextY.Name = "PoperSizeTextY";
            this.PoperSizeTextY.ReadOnly = true;
            this.PoperSizeTextY.Size = new System.Drawing.Size(66, 21);
            this.PoperSizeTextY.TabIndex = 13;
            // 
            // PoperSizeTextX
            // 
            this.PoperSizeTextX.Location = new System.Drawing.Point(113, 46);
            this.PoperSizeTextX.Name = "PoperSizeTextX";
            this.PoperSizeTextX.ReadOnly = true;
            this.PoperSizeTextX.Size = new System.Drawing.Size(66, 21);
            this.PoperSizeTextX.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(65, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "图宽：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(65, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "图长：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.A4RadioButton);
            this.groupBox2.Controls.Add(this.A0RadioButton);
            this.groupBox2.Controls.Add(this.A1RadioButton);
            this.groupBox2.Controls.Add(this.A2RadioButton);
            this.groupBox2.Controls.Add(this.A3RadioButton);
            this.groupBox2.Location = new System.Drawing.Point(6, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(50, 133);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            // 
            // A4RadioButton
            // 
            this.A4RadioButton.AutoSize = true;
            this.A4RadioButton.Location = new System.Drawing.Point(5, 109);
            this.A4RadioButton.Name = "A4RadioButton";
            this.A4RadioButton.Size = new System.Drawing.Size(35, 16);
            this.A4RadioButton.TabIndex = 6;
            this.A4RadioButton.TabStop = true;
            this.A4RadioButton.Text = "A4";
            this.A4RadioButton.UseVisualStyleBackColor = true;
            this.A4RadioButton.Click += new System.EventHandler(this.PoperONClick);
            // 
            // A0RadioButton
            // 
            this.A0RadioButton.AutoSize = true;
            this.A0RadioButton.Location = new System.Drawing.Point(5, 13);
            this.A0RadioButton.Name = "A0RadioButton";
            this.A0RadioButton.Size = new System.Drawing.Size(35, 16);
            this.A0RadioButton.TabIndex = 2;
            this.A0RadioButton.TabStop = true;
            this.A0RadioButton.Text = "A0";
            this.A0RadioButton.UseVisualStyleBackColor = true;
            this.A0RadioButton.Click += new System.EventHandler(this.PoperONClick);
            // 
            // A1RadioButton
            // 
            this.A1RadioButton.AutoSize = true;
            this.A1RadioButton.Location = new System.Drawing.Point(5, 37);
            this.A1RadioButton.Name = "A1RadioButton";
            this.A1RadioButton.Size = new System.Drawing.Size(35, 16);
            this.A1RadioButton.TabIndex = 3;
            this.A1RadioButton.TabStop = true;
            this.A1RadioButton.Text = "A1";
            this.A1RadioButton.UseVisualStyleBackColor = true;
            this.A1RadioButton.Click += new System.EventHandler(this.PoperONClick);
            // 
            // A2RadioButton
            // 
            this.A2RadioButton.AutoSize = true;
            this.A2RadioButton.Location = new System.Drawing.Point(5, 61);
            this.A2RadioButton.Name = "A2RadioButton";
            this.A2RadioButton.Size = new System.Drawing.Size(35, 16);
            this.A2RadioButton.TabIndex = 4;
            this.A2RadioButton.TabStop = true;
            this.A2RadioButton.Text = "A2";
            this.A2RadioButton.UseVisualStyleBackColor = true;
            this.A2RadioButton.Click += new System.EventHandler(this.PoperONClick);
            // 
            // A3RadioButton
            // 
            this.A3RadioButton.AutoSize = true;
            this.A3RadioButton.Location = new System.Drawing.Point(5, 85);
            this.A3RadioButton.Name = "A3RadioButton";
            this.A3RadioButton.Size = new System.Drawing.Size(35, 16);
            this.A3RadioButton.TabIndex = 5;
            this.A3RadioButton.TabStop = true;
            this.A3RadioButton.Text = "A3";
            this.A3RadioButton.UseVisualStyleBackColor = true;
            this.A3RadioButton.Click += new System.EventHandler(this.PoperONClick);
            // 
            // VerticalRadioButton
            // 
            this.VerticalRadioButton.AutoSize = true;
            this.VerticalRadioButton.Location = new System.Drawing.Point(132, 23);
            this.VerticalRadioButton.Name = "VerticalRadioButton";
            this.VerticalRadioButton.Size = new System.Drawing.Size(47, 16);
            this.VerticalRadioButton.TabIndex = 8;
            this.VerticalRadioButton.TabStop = true;
            this.VerticalRadioButton.Text = "竖向";
            this.VerticalRadioButton.UseVisualStyleBackColor = true;
            this.VerticalRadioButton.Click += new System.EventHandler(this.RotateOnClick);
            // 
            // HorizontalRadioButton
            // 
            this.HorizontalRadioButton.AutoSize = true;
            this.HorizontalRadioButton.Location = new System.Drawing.Point(65, 23);
            this.HorizontalRadioButton.Name = "HorizontalRadioButton";
            this.HorizontalRadioButton.Size = new System.Drawing.Size(47, 16);
            this.HorizontalRadioButton.TabIndex = 7;
            this.HorizontalRadioButton.TabStop = true;
            this.HorizontalRadioButton.Text = "横向";
            this.HorizontalRadioButton.UseVisualStyleBackColor = true;
            this.HorizontalRadioButton.Click += new System.EventHandler(this.RotateOnClick);
            // 
            // PoperAddComboBox
            // 
            this.PoperAddComboBox.FormattingEnabled = true;
            this.PoperAddComboBox.Items.AddRange(new object[] {
            "A0",
            "A0+0.125",
            "A0+0.25",
            "A0+0.375",
            "A0+0.5",
            "A0+0.625",
            "A0+0.75",
            "A0+0.875",
            "A0+1"});
            this.PoperAddComboBox.Location = new System.Drawing.Point(113, 98);
            this.PoperAddComboBox.Name = "PoperAddComboBox";
            this.PoperAddComboBox.Size = new System.Drawing.Size(66, 20);
            this.PoperAddComboBox.TabIndex = 1;
            this.PoperAddComboBox.Text = "A0";
            this.PoperAddComboBox.SelectedIndexChanged += new System.EventHandler(this.PoperAddComboBox_SelectedIndexChanged);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(7, 243);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 6;
            this.CloseButton.Text = "取消";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // InsertFrameButton
            // 
            this.InsertFrameButton.Location = new System.Drawing.Point(125, 243);
            this.InsertFrameButton.Name = "InsertFrameButton";
            this.InsertFrameButton.Size = new System.Drawing.Size(75, 23);
            this.InsertFrameButton.TabIndex = 5;
            this.InsertFrameButton.Text = "插入";
            this.InsertFrameButton.UseVisualStyleBackColor = true;
            this.InsertFrameButton.Click += new System.EventHandler(this.InsertFrameButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.OpenFileButton);
            this.groupBox3.Controls.Add(this.FileTextBox);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.InsertCheckBox);
            this.groupBox3.Location = new System.Drawing.Point(7, 165);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(193, 72);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "插入图签";
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.Location = new System.Drawing.Point(142, 41);
            this.OpenFileButton.Name = "OpenFileButton";
            this.OpenFileButton.Size = new System.Drawing.Size(37, 23);
            this.OpenFileButton.TabIndex = 3;
            this.OpenFileButton.Text = "浏览";
            this.OpenFileButton.UseVisualStyleBackColor = true;
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // FileTextBox
            // 
            this.FileTextBox.Location = new System.Drawing.Point(9, 42);
            this.FileTextBox.Name = "FileTextBox";
            this.FileTextBox.Size = new System.Drawing.Size(127, 21);
            this.FileTextBox.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "图签位置";
            // 
            // InsertCheckBox
            // 
            this.InsertCheckBox.AutoSize = true;
            this.InsertCheckBox.Location = new System.Drawing.Point(111, 20);
            this.InsertCheckBox.Name = "InsertCheckBox";
            this.InsertCheckBox.Size = new System.Drawing.Size(72, 16);
            this.InsertCheckBox.TabIndex = 0;
            this.InsertCheckBox.Text = "插入图签";
            this.InsertCheckBox.UseVisualStyleBackColor = true;
            this.InsertCheckBox.CheckedChanged += new System.EventHandler(this.InsertCheckBox_CheckedChanged);
            // 
            // PictureFrameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(208, 277);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.InsertFrameButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PictureFrameForm";
            this.Text = "插入图框";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PictureFrameForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ProportionComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PoperSizeTextY;
        private System.Windows.Forms.TextBox PoperSizeTextX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton A4RadioButton;
        private System.Windows.Forms.RadioButton A0RadioButton;
        private System.Windows.Forms.RadioButton A1RadioButton;
        private System.Windows.Forms.RadioButton A2RadioButton;
        private System.Windows.Forms.RadioButton A3RadioButton;
        private System.Windows.Forms.RadioButton VerticalRadioButton;
        private System.Windows.Forms.RadioButton HorizontalRadioButton;
        private System.Windows.Forms.ComboBox PoperAddComboBox;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button InsertFrameButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button OpenFileButton;
        private System.Windows.Forms.TextBox FileTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox InsertCheckBox;
    }
}
