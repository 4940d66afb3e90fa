/*
 * Shows a dialog where the user picks one base service plus any additional and
 * delivery-instruction codes from the given records, with an optional free text and count, and
 * turns the choice into one space-separated code string. The codes list mirrors the checks in the
 * three list boxes: SaveUserChoice fills it from the boxes and RestoreUserChoice pushes it back
 * into them. Each change starts an AsyncThread that calls BarCodeWebService.Validate, and only the
 * most recently started worker posts its result to the UI thread. OK is enabled only when that
 * result passed and the text and count are in range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Quanotra.BatchTool.SwissPostWebServices
{
	public class BarCodeWebServiceSelectionForm : Form
	{
		/// <summary>
		/// With hideOptions, every control in table rows 2 and below is removed (free text, count
		/// and the two check boxes), and the form loses 64 pixels of height.
		/// </summary>
		public BarCodeWebServiceSelectionForm(IEnumerable<BarCodeServiceRecord> serviceRecords, bool hideOptions)
		{
			this.serviceRecords = new List<BarCodeServiceRecord>(serviceRecords);
			this.codes = new List<string>();

			this.InitializeComponent();
			FormSupport.SetFont(this);
			if (hideOptions)
			{
				List<Control> controlsToRemove = this.tableLayoutPanel1.Controls.OfType<Control>().Where((x) => this.tableLayoutPanel1.GetRow(x) >= 2).ToList();
				this.tableLayoutPanel1.RowCount = 2;
				controlsToRemove.ForEach((x) => this.tableLayoutPanel1.Controls.Remove(x));
				this.ClientSize -= new Size(0, 64);
			}
			// Changes the height by 18 pixels for each record above or below 23, clamped to
			// -100..180. For example, 10 records give -234, which is clamped to -100, and 30
			// records give +126.
			int delta = (this.serviceRecords.Count - 23) * 18;
			if (delta < -100)
			{
				delta = -100;
			}
			if (delta > 180)
			{
				delta = 180;
			}
			this.ClientSize += new Size(0, delta);
			this.checkedListBox1.Items.AddRange(this.serviceRecords.Select((rec) => new BarCodePrestation(rec.BasicServiceCodeVector, rec.BasicService)).ToArray());
			this.RestoreUserChoice();
		}

		/// <summary>
		/// Appends _AUTO#n and/or _GROUP#n after the chosen codes, both with the same count. A
		/// count of 3 with both boxes ticked ends in "_AUTO#3 _GROUP#3".
		/// </summary>
		public string ServiceCodes
		{
			get
			{
				List<string> localCodes = new List<string>(this.codes);
				if (this.checkBoxAutoCount.Checked)
				{
					localCodes.Add("_AUTO#" + this.numericUpDown.Value.ToString(CultureInfo.InvariantCulture));
				}
				if (this.checkBoxGroup.Checked)
				{
					localCodes.Add("_GROUP#" + this.numericUpDown.Value.ToString(CultureInfo.InvariantCulture));
				}
				return String.Join(" ", localCodes.ToArray());
			}
			set
			{
				if (this.ServiceCodes != value)
				{
					int maxMatch = 0;
					// The added space lets a vector match the whole value or a prefix followed by
					// more tokens. The longest matching vector wins, so for input "A B C" a vector
					// "A B" beats "A".
					string codesMatch = value + " ";
					string prefix = "";
					foreach (BarCodeServiceRecord rec in this.serviceRecords)
					{
						if (codesMatch.StartsWith(rec.BasicServiceCodeVector + " "))
						{
							int len = rec.BasicServiceCodeVector.Length;
							if (len > maxMatch)
							{
								maxMatch = len;
								prefix = rec.BasicServiceCodeVector;
							}
						}
					}
					this.codes.Clear();
					if (prefix.Length > 0)
					{
						this.codes.Add(prefix);
					}
					List<string> rest = new List<string>(value.Substring(maxMatch).Split(' '));
					var auto = rest.Find((x) => x.StartsWith("_AUTO#"));
					var group = rest.Find((x) => x.StartsWith("_GROUP#"));
					// List.Remove returns false when Find gave null, so each box is ticked only if
					// its token was present.
					this.checkBoxAutoCount.Checked = rest.Remove(auto);
					this.checkBoxGroup.Checked = rest.Remove(group);
					if (auto != null || group != null)
					{
						// When both tokens are present, the count comes from _AUTO#. int.Parse
						// throws if the text after '#' is not an integer.
						this.numericUpDown.Value = int.Parse((auto ?? group).Split('#')[1], CultureInfo.InvariantCulture);
					}
					this.codes.AddRange(rest);
					this.RestoreUserChoice();
				}
			}
		}

		public string FreeText
		{
			get { return this.textBoxFreeText.Text; }
			set { this.textBoxFreeText.Text = value; }
		}

		internal BarCodeWebService BarCodeWebService { get; set; }

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// The first check starts only once the handle exists, because the worker reports back
			// through BeginInvoke.
			this.OnServiceCodesChanged();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			// The worker checks asyncThread under this same lock, so clearing it here stops a
			// running worker from posting to the closed form.
			lock (this)
			{
				this.asyncThread = null;
			}
		}

		private void CheckedListBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnServiceCodesChanged();
		}

		/// <summary>
		/// Keeps only the selected base item checked. The choice is saved before the secondary
		/// lists are rebuilt, so codes already chosen are checked again when they appear in the new
		/// lists.
		/// </summary>
		private void CheckedListBoxBaseServiceSelectedIndexChanged(object sender, EventArgs e)
		{
			BarCodeWebServiceSelectionForm.CheckOnlySelectedItem(this.checkedListBox1);
			this.SaveUserChoice();
			this.UpdateSecondaryLists();
			this.RestoreUserChoice(this.checkedListBox2);
			this.RestoreUserChoice(this.checkedListBox3);

			this.OnServiceCodesChanged();
		}

		private void UpdateSecondaryLists()
		{
			// Compares the checked base item's Name with each record's BasicServiceCodes joined by
			// spaces. With no match, both secondary lists stay empty.
			string active = this.checkedListBox1.CheckedItems.Cast<BarCodePrestation>().Select((x) => x.Name).FirstOrDefault();
			BarCodeServiceRecord rec = this.serviceRecords.Where((x) => String.Join(" ", x.BasicServiceCodes) == active).FirstOrDefault();

			this.checkedListBox2.Items.Clear();
			this.checkedListBox3.Items.Clear();
			if (rec != null)
			{
				this.checkedListBox2.Items.AddRange(rec.AdditionalServiceCodes.ToArray());
				this.checkedListBox3.Items.AddRange(rec.DeliveryInstructionCodes.ToArray());
			}
		}

		private void SaveUserChoice()
		{
			// Rebuilds codes in base, additional, delivery order, so codes that are not shown as
			// list items are dropped.
			this.codes.Clear();

			foreach (BarCodePrestation item in this.checkedListBox1.CheckedItems.Cast<BarCodePrestation>())
			{
				this.codes.Add(item.Name);
			}
			foreach (BarCodePrestation item in this.checkedListBox2.CheckedItems.Cast<BarCodePrestation>())
			{
				this.codes.Add(item.Name);
			}
			foreach (BarCodePrestation item in this.checkedListBox3.CheckedItems.Cast<BarCodePrestation>())
			{
				this.codes.Add(item.Name);
			}
		}

		/// <summary>
		/// The base list goes first because UpdateSecondaryLists reads its checked item to decide
		/// what the other two lists contain.
		/// </summary>
		private void RestoreUserChoice()
		{
			if (this.checkedListBox1 != null)
			{
				this.RestoreUserChoice(this.checkedListBox1);
				this.UpdateSecondaryLists();
				this.RestoreUserChoice(this.checkedListBox2);
				this.RestoreUserChoice(this.checkedListBox3);
			}
		}

		private void RestoreUserChoice(CheckedListBox checkedListBox)
		{
			for (int i = 0; i < checkedListBox.Items.Count; i++)
			{
				// Items are cast with as, so an item that is not a BarCodePrestation throws when
				// its Name is read.
				checkedListBox.SetItemCheckState(i, this.codes.Contains((checkedListBox.Items[i] as BarCodePrestation).Name) ? CheckState.Checked : CheckState.Unchecked);
			}
		}

		private static void CheckOnlySelectedItem(CheckedListBox checkedListBox)
		{
			for (int i = 0; i < checkedListBox.Items.Count; i++)
			{
				checkedListBox.SetItemCheckState(i, checkedListBox.GetSelected(i) ? CheckState.Checked : CheckState.Unchecked);
			}
		}

		/// <summary>
		/// Without a BarCodeWebService, no check runs and isCodeValid keeps its last value.
		/// </summary>
		private void OnServiceCodesChanged()
		{
			this.SaveUserChoice();
			if (this.BarCodeWebService != null)
			{
				new AsyncThread(this, this.ServiceCodes);
			}
			EventHandler handler = this.ServiceCodesChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private static Color ColorGreen
		{
			get { return Color.FromArgb(200, 255, 200); }
		}

		private static Color ColorRed
		{
			get { return Color.FromArgb(255, 200, 200); }
		}

		public event EventHandler ServiceCodesChanged;

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void textBoxFreeText_TextChanged(object sender, EventArgs e)
		{
			this.UpdateEnable();
		}

		private void UpdateEnable()
		{
			// The text must have at most 27 characters when the 1/n text is added, otherwise at
			// most 33. The count must lie between 1 and Maximum, which InitializeComponent sets to
			// 99.
			int maxTextLen = this.checkBoxAutoCount.Checked ? 28 : 34;
			bool validText = this.textBoxFreeText.Text.Length < maxTextLen;
			bool validNum = this.numericUpDown.Value > 0 && this.numericUpDown.Value <= this.numericUpDown.Maximum;
			// isCodeValid is set only by a worker result, so OK stays disabled until a check
			// passes.
			this.buttonOK.Enabled = this.isCodeValid && validText && validNum;
			this.errorProvider.SetError(this.textBoxFreeText, validText ? "" : "Texte trop long");
			this.errorProvider.SetError(this.numericUpDown, validNum ? "" : String.Format("Le nombre d'envois doit être compris entre {0} et {1}", this.numericUpDown.Minimum, this.numericUpDown.Maximum));
			this.textBoxFreeText.BackColor = validText ? SystemColors.Window : ColorRed;
			this.numericUpDown.BackColor = validNum ? SystemColors.Window : ColorRed;
		}

		private void numericUpDown_ValueChanged(object sender, EventArgs e)
		{
			this.UpdateEnable();
		}

		private void checkBoxAutoCount_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateEnable();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rows 0 and 1 of tableLayoutPanel1 hold the three list groups, and rows 2 and 3 hold the
		/// optional inputs. The constructor's hideOptions branch relies on this split.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.groupBoxBase = new GroupBox();
			this.checkedListBox1 = new CheckedListBox();
			this.groupBoxAdd = new GroupBox();
			this.checkedListBox2 = new CheckedListBox();
			this.groupBox1 = new GroupBox();
			this.checkedListBox3 = new CheckedListBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label2 = new Label();
			this.label1 = new Label();
			this.textBoxFreeText = new TextBox();
			this.numericUpDown = new NumericUpDown();
			this.checkBoxGroup = new CheckBox();
			this.checkBoxAutoCount = new CheckBox();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.textBoxStatus = new TextBox();
			this.errorProvider = new ErrorProvider(this.components);
			this.groupBoxBase.SuspendLayout();
			this.groupBoxAdd.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.numericUpDown).BeginInit();
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxBase
			// 
			this.groupBoxBase.Controls.Add(this.checkedListBox1);
			this.groupBoxBase.Dock = DockStyle.Fill;
			this.groupBoxBase.Location = new Point(3, 3);
			this.groupBoxBase.Name = "groupBoxBase";
			this.groupBoxBase.Padding = new Padding(3, 8, 3, 3);
			this.tableLayoutPanel1.SetRowSpan(this.groupBoxBase, 2);
			this.groupBoxBase.Size = new Size(218, 387);
			this.groupBoxBase.TabIndex = 0;
			this.groupBoxBase.TabStop = false;
			this.groupBoxBase.Text = "Prestation de base";
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.BackColor = SystemColors.Control;
			this.checkedListBox1.BorderStyle = BorderStyle.None;
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Dock = DockStyle.Fill;
			this.checkedListBox1.FormattingEnabled = true;
			this.checkedListBox1.HorizontalScrollbar = true;
			this.checkedListBox1.Location = new Point(3, 21);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new Size(212, 363);
			this.checkedListBox1.TabIndex = 3;
			this.checkedListBox1.SelectedIndexChanged += new EventHandler(this.CheckedListBoxBaseServiceSelectedIndexChanged);
			// 
			// groupBoxAdd
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBoxAdd, 2);
			this.groupBoxAdd.Controls.Add(this.checkedListBox2);
			this.groupBoxAdd.Dock = DockStyle.Fill;
			this.groupBoxAdd.Location = new Point(227, 3);
			this.groupBoxAdd.Name = "groupBoxAdd";
			this.groupBoxAdd.Padding = new Padding(3, 8, 3, 3);
			this.groupBoxAdd.Size = new Size(444, 218);
			this.groupBoxAdd.TabIndex = 1;
			this.groupBoxAdd.TabStop = false;
			this.groupBoxAdd.Text = "Prestations complémentaires";
			// 
			// checkedListBox2
			// 
			this.checkedListBox2.BackColor = SystemColors.Control;
			this.checkedListBox2.BorderStyle = BorderStyle.None;
			this.checkedListBox2.CheckOnClick = true;
			this.checkedListBox2.Dock = DockStyle.Fill;
			this.checkedListBox2.FormattingEnabled = true;
			this.checkedListBox2.HorizontalScrollbar = true;
			this.checkedListBox2.Location = new Point(3, 21);
			this.checkedListBox2.Name = "checkedListBox2";
			this.checkedListBox2.Size = new Size(438, 194);
			this.checkedListBox2.TabIndex = 0;
			this.checkedListBox2.SelectedIndexChanged += new EventHandler(this.CheckedListBoxSelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.checkedListBox3);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Location = new Point(227, 227);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new Padding(3, 8, 3, 3);
			this.groupBox1.Size = new Size(444, 163);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Instructions de distribution";
			// 
			// checkedListBox3
			// 
			this.checkedListBox3.BackColor = SystemColors.Control;
			this.checkedListBox3.BorderStyle = BorderStyle.None;
			this.checkedListBox3.CheckOnClick = true;
			this.checkedListBox3.Dock = DockStyle.Fill;
			this.checkedListBox3.FormattingEnabled = true;
			this.checkedListBox3.HorizontalScrollbar = true;
			this.checkedListBox3.Location = new Point(3, 21);
			this.checkedListBox3.Name = "checkedListBox3";
			this.checkedListBox3.Size = new Size(438, 139);
			this.checkedListBox3.TabIndex = 0;
			this.checkedListBox3.SelectedIndexChanged += new EventHandler(this.CheckedListBoxSelectedIndexChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33332F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.20106F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.59789F));
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.groupBoxBase, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBoxAdd, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.textBoxFreeText, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.numericUpDown, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxGroup, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxAutoCount, 2, 2);
			this.tableLayoutPanel1.Location = new Point(12, 12);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 56.99746F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 43.00254F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new Size(674, 438);
			this.tableLayoutPanel1.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = DockStyle.Fill;
			this.label2.Location = new Point(3, 417);
			this.label2.Name = "label2";
			this.label2.Size = new Size(218, 21);
			this.label2.TabIndex = 4;
			this.label2.Text = "Nombre d'étiquettes à produire :";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Location = new Point(3, 393);
			this.label1.Name = "label1";
			this.label1.Size = new Size(218, 24);
			this.label1.TabIndex = 3;
			this.label1.Text = "Texte libre : ";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// textBoxFreeText
			// 
			this.textBoxFreeText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxFreeText.Location = new Point(227, 396);
			this.textBoxFreeText.Margin = new Padding(3, 3, 23, 3);
			this.textBoxFreeText.Name = "textBoxFreeText";
			this.textBoxFreeText.Size = new Size(197, 20);
			this.textBoxFreeText.TabIndex = 3;
			this.textBoxFreeText.TextChanged += new EventHandler(this.textBoxFreeText_TextChanged);
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new Point(227, 420);
			this.numericUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
			this.numericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new Size(45, 20);
			this.numericUpDown.TabIndex = 5;
			this.numericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown.ValueChanged += new EventHandler(this.numericUpDown_ValueChanged);
			// 
			// checkBoxGroup
			// 
			this.checkBoxGroup.AutoSize = true;
			this.checkBoxGroup.Location = new Point(450, 420);
			this.checkBoxGroup.Name = "checkBoxGroup";
			this.checkBoxGroup.Size = new Size(173, 15);
			this.checkBoxGroup.TabIndex = 6;
			this.checkBoxGroup.Text = "les envois doivent être groupés";
			this.checkBoxGroup.UseVisualStyleBackColor = true;
			// 
			// checkBoxAutoCount
			// 
			this.checkBoxAutoCount.AutoSize = true;
			this.checkBoxAutoCount.Location = new Point(450, 396);
			this.checkBoxAutoCount.Name = "checkBoxAutoCount";
			this.checkBoxAutoCount.Size = new Size(133, 17);
			this.checkBoxAutoCount.TabIndex = 7;
			this.checkBoxAutoCount.Text = "ajoute texte libre \"1/n\"";
			this.checkBoxAutoCount.UseVisualStyleBackColor = true;
			this.checkBoxAutoCount.CheckedChanged += new EventHandler(this.checkBoxAutoCount_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(615, 507);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Annuler";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(615, 478);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// textBoxStatus
			// 
			this.textBoxStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxStatus.BackColor = SystemColors.Control;
			this.textBoxStatus.ForeColor = SystemColors.ControlText;
			this.textBoxStatus.Location = new Point(12, 457);
			this.textBoxStatus.Multiline = true;
			this.textBoxStatus.Name = "textBoxStatus";
			this.textBoxStatus.ReadOnly = true;
			this.textBoxStatus.ScrollBars = ScrollBars.Vertical;
			this.textBoxStatus.Size = new Size(584, 73);
			this.textBoxStatus.TabIndex = 6;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// BarCodeWebServiceSelectionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(702, 542);
			this.Controls.Add(this.textBoxStatus);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "BarCodeWebServiceSelectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Sélection des codes de prestation pour les codes-barres pour La Poste - Logistique";
			this.groupBoxBase.ResumeLayout(false);
			this.groupBoxAdd.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.numericUpDown).EndInit();
			((ISupportInitialize)this.errorProvider).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private readonly List<BarCodeServiceRecord> serviceRecords;
		/// <summary>
		/// Holds the chosen code tokens, without the _AUTO# and _GROUP# tokens that the getter
		/// adds.
		/// </summary>
		private readonly List<string> codes;
		private bool isCodeValid;
		/// <summary>
		/// The worker whose result may still be shown. It is cleared when that worker posts or the
		/// form closes.
		/// </summary>
		private AsyncThread asyncThread;
		/// <summary>
		/// Workers only ever increment this, so only a form's first worker waits 250 ms before
		/// validating.
		/// </summary>
		private int asyncRunCounter;

		private IContainer components;
		private GroupBox groupBoxBase;
		private CheckedListBox checkedListBox1;
		private GroupBox groupBoxAdd;
		private CheckedListBox checkedListBox2;
		private GroupBox groupBox1;
		private CheckedListBox checkedListBox3;
		private TableLayoutPanel tableLayoutPanel1;
		private Button buttonCancel;
		private Button buttonOK;
		private TextBox textBoxStatus;
		private Label label1;
		private TextBox textBoxFreeText;
		private Label label2;
		private NumericUpDown numericUpDown;
		private CheckBox checkBoxGroup;
		private CheckBox checkBoxAutoCount;
		private ErrorProvider errorProvider;

		private class AsyncThread
		{
			public AsyncThread(BarCodeWebServiceSelectionForm form, string codes)
			{
				this.form = form;
				this.codes = codes;
				// Replacing the registered worker makes any older worker's result be discarded.
				this.form.asyncThread = this;
				this.form.buttonOK.Enabled = false;
				this.form.textBoxStatus.Text = "Vérification en cours...";
				this.form.textBoxStatus.BackColor = SystemColors.Control;
				this.thread = new Thread(this.Run);
				this.thread.Name = "AsyncThread/" + codes;
				this.thread.Start();
			}

			private void Run()
			{
				EvnoRix.WebServiceBarcode.Client.ValidationResponse result = null;

				if (Interlocked.Increment(ref this.form.asyncRunCounter) == 1)
				{
					Thread.Sleep(250);
				}

				// Locking on the shared service lets only one Validate call run at a time.
				lock (this.form.BarCodeWebService)
				{
					result = this.form.BarCodeWebService.Validate(this.codes);
				}

				lock (this.form)
				{
					if (this.form.asyncThread == this)
					{
						Action action = () =>
						{
							// invalid is true when the result is missing or has errors. In that
							// case OK stays disabled and the status turns red.
							bool invalid = result == null || result.HasErrors();
							string resultError = result == null ? "Aucun code spécifié" : invalid ? result.GetErrors().First().Message : "";
							this.form.isCodeValid = !invalid;
							this.form.UpdateEnable();
							// Doubles each line break in the error message shown in the status
							// box.
							this.form.textBoxStatus.Text = !invalid ? "Combinaison de prestations valide." : resultError.Replace("\n", "\n\n");
							this.form.textBoxStatus.BackColor = invalid ? ColorRed : ColorGreen;
						};
						// BeginInvoke does not wait for the UI thread, which may itself be waiting
						// for this lock in OnFormClosed.
						this.form.BeginInvoke(action);
						this.form.asyncThread = null;
					}
				}
			}

			private readonly BarCodeWebServiceSelectionForm form;
			private readonly string codes;
			private readonly Thread thread;
		}
	}
}
