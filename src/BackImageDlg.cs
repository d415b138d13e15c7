/*
 * Lets the user set how opaque the selected view's background image is and which colour shows
 * through it, redrawing the view on every change. The constructor maps the selected tab to a view
 * index and starts the specified colour at listView1's back colour. RedrawBkgImage blends
 * Form1.bkgImage[view] over a solid colour and assigns the result to that view's BackgroundImage.
 * The radio buttons, colour button and track bar all lead to RedrawBkgImage, and the track bar
 * also writes the new opacity into the shared Form1.imageAlpha array.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 背景画像の不透明度と下地の色を指定するダイアログ
	/// The view is the one on the selected tab: 0 listView1, 1 listView2, 2 listView3,
	/// 3 pictureBox1. Form1.bkgImage[view] is the image set through the property grid;
	/// the view shows it drawn at Form1.imageAlpha[view] over the back colour.
	/// </summary>
	public class BackImageDlg : Form
	{
		private Form1 myForm;
		private int language;
		private int view;
		// The colour chosen for radioButton2; radioButton1 uses listView1.BackColor as the
		// property-grid callers do.
		private Color backColor;

		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button2;

		public BackImageDlg(Form1 form)
		{
			myForm = form;
			language = Form1.org_lang;
			TabPage tp = form.tabControl1.SelectedTab;
			// Any tab other than tabPage7, tabPage8 or tabPage5 falls through to view 0.
			if (tp == form.tabPage7) {
				view = 1;
			} else if (tp == form.tabPage8) {
				view = 2;
			} else if (tp == form.tabPage5) {
				view = 3;
			} else {
				view = 0;
			}
			backColor = form.listView1.BackColor;
			InitializeComponent();
		}

		/// <summary>
		/// Draws bkgImage[view] at imageAlpha[view] over a plane of the given colour and makes the
		/// result the view's BackgroundImage; bkgImage keeps the original for the next redraw.
		/// </summary>
		public void RedrawBkgImage(int view, Color back)
		{
			Bitmap image = Form1.bkgImage[view];
			// The image is null after BackgroundImage was reset in the property grid.
			if (image == null) {
				return;
			}
			// The blend is drawn into a new bitmap, so bkgImage[view] keeps the unblended original
			// for later redraws.
			Bitmap bmp = new Bitmap(image.Width, image.Height);
			Graphics g = Graphics.FromImage(bmp);
			// Clearing to back first supplies the colour that shows through wherever the image's
			// alpha is reduced.
			g.Clear(back);
			ColorMatrix matrix = new ColorMatrix();
			// Matrix33 scales each pixel's alpha: 0.4 draws the image at 40% over the cleared
			// colour, and 1 draws it as it is.
			matrix.Matrix33 = Form1.imageAlpha[view];
			ImageAttributes attr = new ImageAttributes();
			attr.SetColorMatrix(matrix);
			g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
			g.Dispose();
			// A view outside 0-3 leaves every control's BackgroundImage unchanged.
			switch (view) {
			case 0:
				myForm.listView1.BackgroundImage = bmp;
				break;
			case 1:
				myForm.listView2.BackgroundImage = bmp;
				break;
			case 2:
				myForm.listView3.BackgroundImage = bmp;
				break;
			case 3:
				myForm.pictureBox1.BackgroundImage = bmp;
				break;
			}
		}

		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires on the button that loses its check; this test keeps it to
			// one redraw per switch.
			if (radioButton1.Checked) {
				RedrawBkgImage(view, myForm.listView1.BackColor);
			}
		}

		private void radioButton2_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButton2.Checked) {
				RedrawBkgImage(view, backColor);
			}
		}

		// 色の指定
		private void button1_Click(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			cd.Color = backColor;
			if (cd.ShowDialog() == DialogResult.OK) {
				backColor = cd.Color;
				if (radioButton2.Checked) {
					RedrawBkgImage(view, backColor);
				} else {
					// Checking radioButton2 raises radioButton2_CheckedChanged, which redraws with
					// the new colour, so no direct call is needed here.
					radioButton2.Checked = true;
				}
			}
			cd.Dispose();
		}

		private void trackBar1_Scroll(object sender, EventArgs e)
		{
			// The track bar runs 0-100, so a value of 40 stores alpha 0.4 and shows "40%".
			Form1.imageAlpha[view] = trackBar1.Value / 100f;
			label2.Text = string.Format("{0}%", trackBar1.Value);
			RedrawBkgImage(view, radioButton1.Checked ? myForm.listView1.BackColor : backColor);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.label2 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// groupBox1
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Location = new System.Drawing.Point(12, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(220, 70);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "下地の色" : "Back Color";
			// radioButton1
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(10, 18);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = language == 0 ? "標準の背景色(&S)" : "&Standard";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// radioButton2
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(10, 43);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = language == 0 ? "指定した色(&P)" : "S&pecified";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// button1
			this.button1.Location = new System.Drawing.Point(120, 39);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(90, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = language == 0 ? "色の指定(&K)..." : "Colo&r...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 90);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = language == 0 ? "不透明度(&O):" : "&Opacity:";
			// trackBar1
			this.trackBar1.Location = new System.Drawing.Point(12, 107);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(220, 45);
			this.trackBar1.TabIndex = 2;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.Value = (int)(Form1.imageAlpha[view] * 100f);
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(240, 111);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = string.Format("{0}%", this.trackBar1.Value);
			// button2
			this.button2.Location = new System.Drawing.Point(250, 14);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = language == 0 ? "閉じる" : "Close";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// BackImageDlg
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 160);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "BackImageDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = language == 0 ? "背景画像" : "Background Image";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
