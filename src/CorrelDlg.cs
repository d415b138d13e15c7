/*
 * Edits the correlation diagram parameters held in Form1's static fields: mode, focus, arrangement
 * and three line ranges. InitializeComponent checks the radio buttons from the current values and
 * builds the label and NumericUpDown pairs in a loop. OK copies them back and asks the canvas to
 * recalculate, while Cancel writes nothing.
 */
using System;
using System.Windows.Forms;

namespace CatchFileII
{
	/// <summary>
	/// 相関図算出パラメータを指定するダイアログ
	/// </summary>
	public class CorrelDlg : Form
	{
		private Form1 myForm;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label[] label;
		private System.Windows.Forms.NumericUpDown[] numericUpDown;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		public CorrelDlg(Form1 form)
		{
			myForm = form;
			InitializeComponent();
		}

		// OK: the parameters go to Form1 and the canvas redraws the diagram with them.
		private void button1_Click(object sender, EventArgs e)
		{
			// Each radio button pair maps to 0 or 1: the second button checked gives 1, otherwise
			// 0.
			Form1.correlmode = radioButton2.Checked ? 1 : 0;
			Form1.correlfocus = radioButton4.Checked ? 1 : 0;
			Form1.correlarrange = radioButton6.Checked ? 1 : 0;
			// The NumericUpDowns keep their default 0-100 whole-number range, filling
			// correlRange[0..2] in thin, medium and thick order.
			for(int i=0; i<3; i++) Form1.correlRange[i] = (int)numericUpDown[i].Value;
			myForm.pictureBox1.ResetCorrelation();
		}

		private void InitializeComponent()
		{
			int language = Form1.org_lang;
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioButton6 = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label = new System.Windows.Forms.Label[3];
			this.numericUpDown = new System.Windows.Forms.NumericUpDown[3];
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// groupBox1 相関モード (0:相関コール数, 1:規格化相関比)
			// 
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(330, 68);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = language == 0 ? "相関モード" : "Correlation Mode";
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(14, 20);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = language == 0 ? "1: 相関コール数" : "1: Correlation calls";
			this.radioButton1.Checked = Form1.correlmode == 0;
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(14, 42);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = language == 0 ? "2: 規格化相関比" : "2: Normalized correlation ratio";
			this.radioButton2.Checked = Form1.correlmode == 1;
			// 
			// groupBox2 注目度モード (0:non-focus, 1:hide)
			// 
			this.groupBox2.Controls.Add(this.radioButton3);
			this.groupBox2.Controls.Add(this.radioButton4);
			this.groupBox2.Location = new System.Drawing.Point(12, 86);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(330, 68);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = language == 0 ? "注目度モード" : "Focus Mode";
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(14, 20);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.TabIndex = 0;
			this.radioButton3.Text = language == 0 ? "表示する (Non-Focus)" : "Show (Non-Focus)";
			this.radioButton3.Checked = Form1.correlfocus == 0;
			this.radioButton4.AutoSize = true;
			this.radioButton4.Location = new System.Drawing.Point(14, 42);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.TabIndex = 1;
			this.radioButton4.Text = language == 0 ? "隠す (Focus)" : "Hide (Focus)";
			this.radioButton4.Checked = Form1.correlfocus == 1;
			// 
			// groupBox3 表示整理モード (0:Display, 1:Rearrange)
			// 
			this.groupBox3.Controls.Add(this.radioButton5);
			this.groupBox3.Controls.Add(this.radioButton6);
			this.groupBox3.Location = new System.Drawing.Point(12, 160);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(330, 68);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = language == 0 ? "表示整理モード" : "Arrangement Mode";
			this.radioButton5.AutoSize = true;
			this.radioButton5.Location = new System.Drawing.Point(14, 20);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.TabIndex = 0;
			this.radioButton5.Text = language == 0 ? "表示 (Display)" : "Display";
			this.radioButton5.Checked = Form1.correlarrange == 0;
			this.radioButton6.AutoSize = true;
			this.radioButton6.Location = new System.Drawing.Point(14, 42);
			this.radioButton6.Name = "radioButton6";
			this.radioButton6.TabIndex = 1;
			this.radioButton6.Text = language == 0 ? "再配置 (Rearrange)" : "Rearrange";
			this.radioButton6.Checked = Form1.correlarrange == 1;
			// 
			// groupBox4 相関範囲率: 組み合わせ毎の最大値に対する % (細線, 中線, 太線)
			// 
			this.groupBox4.Location = new System.Drawing.Point(12, 234);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(330, 96);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = language == 0 ? "相関線の範囲 (最大値に対する%以上)" : "Line Ranges (% of maximum or more)";
			string[] jtext = { "細線 (表示の下限)", "中線", "太線" };
			string[] etext = { "Thin (lowest shown)", "Medium", "Thick" };
			for(int i=0; i<3; i++) {
				this.label[i] = new System.Windows.Forms.Label();
				this.label[i].AutoSize = true;
				this.label[i].Location = new System.Drawing.Point(14, 22 + i * 24);
				this.label[i].Text = language == 0 ? jtext[i] : etext[i];
				this.numericUpDown[i] = new System.Windows.Forms.NumericUpDown();
				this.numericUpDown[i].Location = new System.Drawing.Point(200, 20 + i * 24);
				this.numericUpDown[i].Size = new System.Drawing.Size(60, 19);
				this.numericUpDown[i].TabIndex = i;
				this.numericUpDown[i].Value = Form1.correlRange[i];
				this.groupBox4.Controls.Add(this.label[i]);
				this.groupBox4.Controls.Add(this.numericUpDown[i]);
			}
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(96, 342);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(186, 342);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = language == 0 ? "キャンセル" : "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// CorrelDlg
			// 
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(354, 378);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "CorrelDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = language == 0 ? "相関図算出パラメータ" : "Correlation Parameters";
			this.ResumeLayout(false);
		}
	}
}
