using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Stimulsoft.Report.Compare;

namespace ReportComparer
{
	/// <summary>
	/// One card per StiCompare result, showing an icon, a numbered message and one button per
	/// action.
	/// </summary>
	[ToolboxItem(false)]
	public class StiCompareControl : UserControl
	{
		public StiCompare Compare
		{
			get
			{
				return this.compare;
			}
		}

		internal StiCompare compare;
		private StiCompareStatusControl comparesControl;
		internal static bool Lock;

		/// <summary>
		/// number is the 1-based position shown in front of the text, e.g. "3. High! ...". A status
		/// outside the three cases gets no prefix.
		/// </summary>
		public StiCompareControl(StiCompare compare, int number, StiCompareStatusControl compareStatusControl)
		{
			this.InitializeComponent();
			this.compare = compare;
			this.comparesControl = compareStatusControl;

			var shortMessage = new System.Text.StringBuilder();
			shortMessage.Append(number.ToString() + ". ");

			switch (compare.Status)
			{
				case StiCompareStatus.High:
					shortMessage.Append("High! ");
					break;

				case StiCompareStatus.Low:
					shortMessage.Append("Low! ");
					break;

				case StiCompareStatus.Middle:
					shortMessage.Append("Middle! ");
					break;
			}

			// The icon is chosen by the simple runtime type name. A type not listed here leaves
			// the picture box empty, so this list must be kept in step with the filter in
			// StiCompareStatusControl.BuildVisibleList.
			string compareName = compare.GetType().Name;

			switch (compareName)
			{
				case "StiReportPropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.Report;
					break;
				case "StiReportDifferentComponentsCompare":
					pictureBoxMessage.Image = Properties.Resources.Component;
					break;
				case "StiReportDifferentVariableCompare":
					pictureBoxMessage.Image = Properties.Resources.Variable;
					break;
				case "StiReportDifferentDataSourceCompare":
					pictureBoxMessage.Image = Properties.Resources.DataSource;
					break;
				case "StiReportDifferentDataRelationCompare":
					pictureBoxMessage.Image = Properties.Resources.DataRelation;
					break;
				case "StiDataSourceDifferentColumnCompare":
					pictureBoxMessage.Image = Properties.Resources.DataColumn;
					break;
				case "StiReportDifferentBusinessObjectCompare":
					pictureBoxMessage.Image = Properties.Resources.BusinessObject;
					break;
				case "StiBusinessObjectDifferentColumnCompare":
					pictureBoxMessage.Image = Properties.Resources.DataColumn;
					break;
				case "StiComponentPropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.Component;
					break;
				case "StiVariablePropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.Variable;
					break;
				case "StiDataSourcePropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.DataSource;
					break;
				case "StiBusinessObjectPropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.BusinessObject;
					break;
				case "StiDataRelationPropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.DataRelation;
					break;
				case "StiReportDifferentStyleCompare":
					pictureBoxMessage.Image = Properties.Resources.Style;
					break;
				case "StiStylePropertiesCompare":
					pictureBoxMessage.Image = Properties.Resources.Style;
					break;
			}

			shortMessage.Append(compare.ShortMessage);
			this.textBlockShortMessage.Text = shortMessage.ToString();

			this.textBlockLongMessage.Text = compare.LongMessage;

			// 53 leaves room for the title row and the button strip. For example, a one-line long
			// message 13 pixels high gives a height of 66.
			this.Height = this.textBlockLongMessage.Height + 53;

			// panelActions flows right to left, so the first control added ends up rightmost.
			// Adding the actions from last to first makes the buttons read left to right in list
			// order.
			for (int index = compare.Actions.Count - 1; index >= 0; index--)
			{
				StiAction action = compare.Actions[index];

				Button actionButton = new Button
				{
					Size = new System.Drawing.Size(75, 23),
					AutoSize = true,
					AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
					Text = action.Name,
					Tag = action,
					Margin = new Padding(2),
					Enabled = action.Enabled
				};

				// Only one comment label exists. When several actions are disabled, the last one
				// handled wins, which is the lowest index.
				if (!action.Enabled)
				{
					this.labelComment.Text = action.Comment;
					this.labelComment.Visible = true;
					this.labelComment.Height = 100;
				}

				// The tooltips are owned by components, so Dispose releases them with the card.
				var toolTip = new ToolTip(this.components);
				toolTip.SetToolTip(actionButton, action.Description);

				// Copy-all is shown only when at least two compares of this type share Report1.
				// The count is taken once, so later removals do not hide the button again.
				if (compareStatusControl.CountCompares(compare.GetType().Name, compare.Report1) < 2 && action is StiCopyAllAction)
				{
					actionButton.Visible = false;
				}

				actionButton.Click += (sender, e) =>
				{
					StiAction act = (sender as Button).Tag as StiAction;

					if (act is StiCopyAllAction)
					{
						// The type is passed as the full name from ToString, while the matching
						// below uses the simple Name.
						act.Invoke(this.compare.Report1, compareStatusControl.GetCompareList(), this.compare.Report2, this.compare.GetType().ToString());

						// Only cards on the current page are checked. RemoveCompareControl only
						// disables a card, so this list is not changed while it is being iterated.
						// The loop also matches this card itself.
						foreach (StiCompareControl control in this.comparesControl.GetVisibleControls())
						{
							if (control.compare.GetType().Name == this.compare.GetType().Name && control.compare.Report1 == this.compare.Report1)
							{
								bool isAction = true;

								foreach (StiAction controlAction in control.compare.Actions)
								{
									// A matching card that has any disabled action stays listed
									// and enabled.
									if (!controlAction.Enabled)
									{
										isAction = false;
										break;
									}
								}

								if (isAction && this.compare.Report1 == control.compare.Report1)
								{
									this.comparesControl.RemoveCompareControl(control, control.compare);
								}
							}
						}
					}
					else
					{
						act.Invoke(this.compare.Report1, this.compare.Element1, this.compare.Report2, this.compare.Element2);

						// The card is disabled, not removed. It stays on screen until the page is
						// rebuilt.
						this.comparesControl.RemoveCompareControl(this, this.compare);
					}
				};
				
				this.panelActions.Controls.Add(actionButton);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBoxMessage;
		private System.Windows.Forms.FlowLayoutPanel panelActions;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label textBlockShortMessage;
		private System.Windows.Forms.Label textBlockLongMessage;
		private Label labelComment;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBoxMessage = new System.Windows.Forms.PictureBox();
			this.panelActions = new System.Windows.Forms.FlowLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.textBlockShortMessage = new System.Windows.Forms.Label();
			this.textBlockLongMessage = new System.Windows.Forms.Label();
			this.labelComment = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMessage)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.pictureBoxMessage);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.MaximumSize = new System.Drawing.Size(36, 0);
			this.panel1.MinimumSize = new System.Drawing.Size(36, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(36, 75);
			this.panel1.TabIndex = 0;
			// 
			// pictureBoxMessage
			// 
			this.pictureBoxMessage.Location = new System.Drawing.Point(2, 2);
			this.pictureBoxMessage.Name = "pictureBoxMessage";
			this.pictureBoxMessage.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxMessage.TabIndex = 0;
			this.pictureBoxMessage.TabStop = false;
			// 
			// panelActions
			// 
			this.panelActions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelActions.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.panelActions.Location = new System.Drawing.Point(36, 47);
			this.panelActions.Name = "panelActions";
			this.panelActions.Size = new System.Drawing.Size(522, 28);
			this.panelActions.TabIndex = 8;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.Controls.Add(this.textBlockShortMessage);
			this.flowLayoutPanel1.Controls.Add(this.textBlockLongMessage);
			this.flowLayoutPanel1.Controls.Add(this.labelComment);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(36, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(522, 47);
			this.flowLayoutPanel1.TabIndex = 9;
			this.flowLayoutPanel1.WrapContents = false;
			// 
			// textBlockShortMessage
			// 
			this.textBlockShortMessage.AutoSize = true;
			this.textBlockShortMessage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.textBlockShortMessage.Location = new System.Drawing.Point(3, 0);
			this.textBlockShortMessage.Name = "textBlockShortMessage";
			this.textBlockShortMessage.Size = new System.Drawing.Size(108, 15);
			this.textBlockShortMessage.TabIndex = 2;
			this.textBlockShortMessage.Text = "1.   Short Message";
			// 
			// textBlockLongMessage
			// 
			this.textBlockLongMessage.AutoSize = true;
			this.textBlockLongMessage.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.textBlockLongMessage.Location = new System.Drawing.Point(3, 18);
			this.textBlockLongMessage.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.textBlockLongMessage.MaximumSize = new System.Drawing.Size(522, 0);
			this.textBlockLongMessage.Name = "textBlockLongMessage";
			this.textBlockLongMessage.Size = new System.Drawing.Size(142, 13);
			this.textBlockLongMessage.TabIndex = 3;
			this.textBlockLongMessage.Text = "It\'s a very long description";
			// 
			// labelComment
			// 
			this.labelComment.AutoSize = true;
			this.labelComment.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelComment.Location = new System.Drawing.Point(3, 34);
			this.labelComment.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.labelComment.MaximumSize = new System.Drawing.Size(522, 0);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new System.Drawing.Size(54, 13);
			this.labelComment.TabIndex = 4;
			this.labelComment.Text = "comment";
			this.labelComment.Visible = false;
			// 
			// StiCompareControl
			// 
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.panelActions);
			this.Controls.Add(this.panel1);
			this.MaximumSize = new System.Drawing.Size(560, 0);
			this.MinimumSize = new System.Drawing.Size(560, 0);
			this.Name = "StiCompareControl";
			this.Size = new System.Drawing.Size(558, 75);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMessage)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
