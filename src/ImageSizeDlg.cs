/*
 * Resizes and moves the image currently selected on the canvas (Form1.pictureBox1). ShowValues
 * reads the image's size and position and shows them in the units chosen by the static
 * Form1.imagesize and Form1.imagepos, which the radio buttons change. Form1.sizeRatio makes the
 * height follow the width. Apply reads the current image again, turns the fields into pixels and a
 * position, and calls DrawShape, then reads the image once more to refresh the fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 選択中の画像の寸法と位置を指定するダイアログ (モードレス)
	/// Form1.imagesize 0:パーセント, 1:ピクセル / Form1.imagepos 0:移動量, 1:座標 /
	/// Form1.sizeRatio 縦横比を保つ
	/// </summary>
	public class ImageSizeDlg : Form
	{
		private Form1 myForm;
		/// <summary>
		/// These are the pixel sizes that the kept aspect ratio is computed from in pixel mode.
		/// </summary>
		private int width0, height0;		// 現在の画像の寸法
		private Point pos0;					// 現在の画像の位置

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDown2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numericUpDown3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numericUpDown4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		public ImageSizeDlg(Form1 form)
		{
			myForm = form;
			InitializeComponent();
			ShowValues();
		}

		/// <summary>
		/// 現在の画像の寸法と位置を読み、選んだ単位で表示する。
		/// </summary>
		private void ShowValues()
		{
			Canvas canvas = myForm.pictureBox1;
			width0 = canvas.GetImageSize(0);
			height0 = canvas.GetImageSize(1);
			pos0 = canvas.GetImagePosition();
			// Starting at 100% and an offset of 0 means Apply without edits keeps the image's size
			// and position.
			numericUpDown1.Value = (Form1.imagesize == 0) ? 100 : width0;
			numericUpDown2.Value = (Form1.imagesize == 0) ? 100 : height0;
			numericUpDown3.Value = (Form1.imagepos == 0) ? 0 : pos0.X;
			numericUpDown4.Value = (Form1.imagepos == 0) ? 0 : pos0.Y;
		}

		private void sizeRadio_CheckedChanged(object sender, EventArgs e)
		{
			// Switching units raises CheckedChanged on both radio buttons, and both compute the
			// same value.
			Form1.imagesize = radioButton2.Checked ? 1 : 0;
			ShowValues();
		}

		private void posRadio_CheckedChanged(object sender, EventArgs e)
		{
			Form1.imagepos = radioButton4.Checked ? 1 : 0;
			ShowValues();
		}

		// With the ratio kept, the height follows the width and cannot be typed.
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			Form1.sizeRatio = checkBox1.Checked;
			numericUpDown2.Enabled = !Form1.sizeRatio;
			// Enabling the ratio corrects the height at once from the current width.
			numericUpDown1_ValueChanged(sender, e);
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			if(!Form1.sizeRatio) return;
			// In pixel mode a 640×480 image with width 320 gives height 320×480/640 = 240. In
			// percent mode the height takes the same percentage as the width.
			numericUpDown2.Value = (Form1.imagesize == 0) ? numericUpDown1.Value
			                       : Math.Round(numericUpDown1.Value * height0 / width0);
		}

		// Apply: the selected image is taken again, since the user may have clicked another one
		// while this dialog stayed open; then it is redrawn at the given size and position.
		private void button1_Click(object sender, EventArgs e)
		{
			Canvas canvas = myForm.pictureBox1;
			// When no image is current, nothing is changed.
			if(!canvas.GetCurrentImage()) return;
			int w = canvas.GetImageSize(0);
			int h = canvas.GetImageSize(1);
			Point pos = canvas.GetImagePosition();
			// Percent is relative to the image's size now, not to width0. For example, 200 px at
			// 150% gives 300, and 201 px at 50% gives 100.5, which rounds to 100 (decimal
			// Math.Round rounds to even).
			int x0 = (Form1.imagesize == 0) ? (int)Math.Round(w * numericUpDown1.Value / 100) : (int)numericUpDown1.Value;
			int y0 = (Form1.imagesize == 0) ? (int)Math.Round(h * numericUpDown2.Value / 100) : (int)numericUpDown2.Value;
			int x = (int)numericUpDown3.Value;
			int y = (int)numericUpDown4.Value;
			// In offset mode the values are added to the current position. In coordinate mode they
			// are the new position.
			canvas.DrawShape(x0, y0, (Form1.imagepos == 0) ? new Point(pos.X + x, pos.Y + y) : new Point(x, y));
			// DrawShape leaves the canvas' current size unchanged; reading the image again
			// shows the new size and position.
			canvas.GetCurrentImage();
			ShowValues();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			int language = Form1.org_lang;
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.numericUpDown3 = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// groupBox1 サイズ
			// 
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.numericUpDown1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.numericUpDown2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 124);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "サイズ" : "Size";
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(14, 20);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = language == 0 ? "パーセント(%)" : "Percent (%)";
			this.radioButton1.Checked = Form1.imagesize == 0;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.sizeRadio_CheckedChanged);
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(150, 20);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = language == 0 ? "ピクセル" : "Pixels";
			this.radioButton2.Checked = Form1.imagesize == 1;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.sizeRadio_CheckedChanged);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 50);
			this.label1.Name = "label1";
			this.label1.Text = language == 0 ? "幅" : "Width";
			this.numericUpDown1.Location = new System.Drawing.Point(80, 48);
			this.numericUpDown1.Maximum = 10000000;
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown1.TabIndex = 2;
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 74);
			this.label2.Name = "label2";
			this.label2.Text = language == 0 ? "高さ" : "Height";
			this.numericUpDown2.Enabled = !Form1.sizeRatio;
			this.numericUpDown2.Location = new System.Drawing.Point(80, 72);
			this.numericUpDown2.Maximum = 10000000;
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown2.TabIndex = 3;
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = Form1.sizeRatio;
			this.checkBox1.Location = new System.Drawing.Point(14, 98);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 4;
			this.checkBox1.Text = language == 0 ? "縦横比を保つ" : "Keep aspect ratio";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// groupBox2 位置
			// 
			this.groupBox2.Controls.Add(this.radioButton3);
			this.groupBox2.Controls.Add(this.radioButton4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.numericUpDown3);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.numericUpDown4);
			this.groupBox2.Location = new System.Drawing.Point(12, 144);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(300, 100);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = language == 0 ? "位置" : "Position";
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(14, 20);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 0;
			this.radioButton3.Text = language == 0 ? "移動量" : "Offset";
			this.radioButton3.Checked = Form1.imagepos == 0;
			this.radioButton3.CheckedChanged += new System.EventHandler(this.posRadio_CheckedChanged);
			this.radioButton4.AutoSize = true;
			this.radioButton4.Location = new System.Drawing.Point(150, 20);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.TabIndex = 1;
			this.radioButton4.Text = language == 0 ? "座標" : "Coordinates";
			this.radioButton4.Checked = Form1.imagepos == 1;
			this.radioButton4.CheckedChanged += new System.EventHandler(this.posRadio_CheckedChanged);
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 50);
			this.label3.Name = "label3";
			this.label3.Text = "X";
			this.numericUpDown3.Location = new System.Drawing.Point(80, 48);
			this.numericUpDown3.Maximum = 10000000;
			this.numericUpDown3.Minimum = -10000000;
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown3.TabIndex = 2;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 74);
			this.label4.Name = "label4";
			this.label4.Text = "Y";
			this.numericUpDown4.Location = new System.Drawing.Point(80, 72);
			this.numericUpDown4.Maximum = 10000000;
			this.numericUpDown4.Minimum = -10000000;
			this.numericUpDown4.Name = "numericUpDown4";
			this.numericUpDown4.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown4.TabIndex = 3;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(76, 256);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = language == 0 ? "適用" : "Apply";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(166, 256);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 3;
			this.button2.Text = language == 0 ? "閉じる" : "Close";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// ImageSizeDlg
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 292);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "ImageSizeDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "画像サイズ/位置" : "Image Size/Offset";
			this.ResumeLayout(false);
		}
	}
}
