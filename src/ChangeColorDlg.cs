/*
 * Edits two colours of the correlation diagram on pictureBox1: the line colour and the item colour
 * of keyword changeitem. InitializeComponent seeds both colour buttons from GetCurrentItemColor. A
 * click opens a ColorDialog for that button, and OK writes the pair back before the items are
 * rebuilt and the diagram redrawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 相関図の線の色と、選んだキーワードの項目の色を変更するダイアログ
	/// </summary>
	public class ChangeColorDlg : Form
	{
		private Form1 myForm;
		private int changeitem;			// 色を変えるキーワード番号 (0から)

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;

		public ChangeColorDlg(Form1 form, int changeitem)
		{
			myForm = form;
			// changeitem must be set before InitializeComponent, which shows it counted from 1 (0
			// appears as Keyword1).
			this.changeitem = changeitem;
			InitializeComponent();
		}

		// The colour buttons show their colour; a click lets the user choose another.
		private void colorButton_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			ColorDialog dlg = new ColorDialog();
			dlg.Color = button.BackColor;
			// Cancelling the ColorDialog keeps the button's current colour.
			if(dlg.ShowDialog() == DialogResult.OK) button.BackColor = dlg.Color;
			dlg.Dispose();
		}

		// OK: [0] is the line colour, [1] the keyword's item colour. The item bitmaps of that
		// keyword are made again in the new colour and the diagram is redrawn.
		private void button3_Click(object sender, EventArgs e)
		{
			Canvas canvas = myForm.pictureBox1;
			canvas.SetCurrentItemColor(new Color[] { button1.BackColor, button2.BackColor });
			canvas.SetNetworkItems(1);
			canvas.DrawCanvas(0);
		}

		private void InitializeComponent()
		{
			int language = Form1.org_lang;
			Color[] color = myForm.pictureBox1.GetCurrentItemColor();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1, button1: 相関線の色
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 20);
			this.label1.Name = "label1";
			this.label1.Text = language == 0 ? "相関線の色" : "Line color";
			this.button1.BackColor = color[0];
			this.button1.Location = new System.Drawing.Point(170, 14);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(60, 23);
			this.button1.TabIndex = 0;
			this.button1.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// label2, button2: キーワード項目の色
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 52);
			this.label2.Name = "label2";
			this.label2.Text = language == 0 ? string.Format("キーワード{0} の項目の色", changeitem + 1) : string.Format("Keyword{0} item color", changeitem + 1);
			this.button2.BackColor = color[1];
			this.button2.Location = new System.Drawing.Point(170, 46);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(60, 23);
			this.button2.TabIndex = 1;
			this.button2.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button3.Location = new System.Drawing.Point(40, 88);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 2;
			this.button3.Text = "OK";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button4.Location = new System.Drawing.Point(130, 88);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 3;
			this.button4.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button4.UseVisualStyleBackColor = true;
			// 
			// ChangeColorDlg
			// 
			this.AcceptButton = this.button3;
			this.CancelButton = this.button4;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(246, 124);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button4);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "ChangeColorDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "相関図の色" : "Items Color";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
