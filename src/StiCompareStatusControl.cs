using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Stimulsoft.Report.Compare;
using Stimulsoft.Report;

namespace ReportComparer
{
	/// <summary>
	/// Holds the comparison results split by status. It filters them by the checked categories and
	/// shows one page of cards at a time.
	/// </summary>
	[ToolboxItem(false)]
	public class StiCompareStatusControl : UserControl
	{
		private int pageIndex;

		/// <summary>
		/// Page size. Each page shows up to 50 cards.
		/// </summary>
		private int range = 50;

		private List<StiCompare> highList;
		private List<StiCompare> lowList;
		private List<StiCompare> middleList;

		private List<StiCompareControl> listVisibleControls;

		#region Compared types
		/// <summary>
		/// The flags start true, so the short BuildCompares overload shows every category until a
		/// full call overwrites them.
		/// </summary>
		private bool checkReport = true;
		private bool checkComponents = true;
		private bool checkDataSources = true;
		private bool checkDataColumns = true;
		private bool checkDataRelations = true;
		private bool checkBusinessObjects = true;
		private bool checkBusinessObjectsDataColumns = true;
		private bool checkVariables = true;
		private bool checkStyles = true;
		#endregion 

		#region Handlers
		private void buttonPrevious_Click(object sender, EventArgs e)
		{
			// There is no bound check here. The Enabled state of the buttons keeps pageIndex in
			// range, and BuildVisibleList pulls an index past the end back to the last page.
			this.pageIndex--;
			this.BuildVisibleList();
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			this.pageIndex++;
			this.BuildVisibleList();
		}
		#endregion 

		public StiCompareStatusControl()
		{
		    this.InitializeComponent();
		    this.Localize();
		}

        private void Localize()
        {
            buttonNext.Text = Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparerViewer", "Next");
            buttonPrevious.Text = Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparerViewer", "Previous");
        }

		public void BuildCompares(StiReport report1, StiReport report2)
		{ 
			// Reuses the flags stored by the last full call.
			BuildCompares(report1, report2, checkReport, checkComponents, checkDataSources, checkDataColumns,
				checkDataRelations, checkBusinessObjects, checkBusinessObjectsDataColumns, checkVariables,
				checkStyles);
		}

		public void BuildCompares(StiReport report1, StiReport report2, bool checkBoxReport, bool checkBoxComponents,
			bool checkBoxDataSources, bool checkBoxDataColumns, bool checkBoxDataRelations, bool checkBoxBusinessObjects,
			bool checkBoxBusinessObjectsDataColumns, bool checkBoxVariables, bool checkBoxStyles)
		{
			this.checkReport = checkBoxReport;
			this.checkComponents = checkBoxComponents;
			this.checkDataSources = checkBoxDataSources;
			this.checkDataColumns = checkBoxDataColumns;
			this.checkDataRelations = checkBoxDataRelations;
			this.checkBusinessObjects = checkBoxBusinessObjects;
			this.checkBusinessObjectsDataColumns = checkBoxBusinessObjectsDataColumns;
			this.checkVariables = checkBoxVariables;
			this.checkStyles = checkBoxStyles;

			// A new comparison always starts on the first page.
			this.pageIndex = 0;
			List<StiCompare> listCompares = new StiCompareEngine().CompareReport(report1, report2);
			
			this.highList = new List<StiCompare>();
			this.lowList = new List<StiCompare>();
			this.middleList = new List<StiCompare>();

			// A compare whose status is none of the three is dropped and never shown.
			foreach (StiCompare compare in listCompares)
			{
				switch (compare.Status)
				{
					case StiCompareStatus.High:
						this.highList.Add(compare);
						break;

					case StiCompareStatus.Low:
						this.lowList.Add(compare);
						break;

					case StiCompareStatus.Middle:
						this.middleList.Add(compare);
						break;
				}
			}

			this.BuildVisibleList();
		}

		/// <summary>
		/// Taking the compare out of its list hides it from the next rebuild and from the counts.
		/// The card itself only turns disabled. Before the first BuildCompares the lists are null,
		/// and the null checks make this call do nothing.
		/// </summary>
		internal void RemoveCompareControl(StiCompareControl control, StiCompare compare)
		{
			if (this.highList != null)
			{
				if (this.highList.Contains(compare))
				{
					this.highList.Remove(compare);
				}
			}

			if (this.lowList != null)
			{
				if (this.lowList.Contains(compare))
				{
					this.lowList.Remove(compare);
				}
			}

			if (this.middleList != null)
			{
				if (this.middleList.Contains(compare))
				{
					this.middleList.Remove(compare);
				}
			}

			control.Enabled = false;
		}

		private void BuildVisibleList()
		{
			// Display numbering follows this order: all High, then Low, then Middle, regardless of
			// the order the engine returned.
			List<StiCompare> listCompares = new List<StiCompare>();
			listCompares.AddRange(this.highList);
			listCompares.AddRange(this.lowList);
			listCompares.AddRange(this.middleList);
            			
			List<StiCompare> list = new List<StiCompare>();

			foreach (StiCompare compare in listCompares)
			{
				string compareName = compare.GetType().Name;

				// A type name not listed here is never shown. The name-to-flag pairing must match
				// the CountCompare helpers.
				switch (compareName)
				{
					case "StiReportPropertiesCompare":
						{
							if (this.checkReport)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentComponentsCompare":
						{
							if (this.checkComponents)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentVariableCompare":
						{
							if (this.checkVariables)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentDataSourceCompare":
						{
							if (this.checkDataSources)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentDataRelationCompare":
						{
							if (this.checkDataRelations)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiDataSourceDifferentColumnCompare":
						{
							if (this.checkDataColumns)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentBusinessObjectCompare":
						{
							if (this.checkBusinessObjects)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiBusinessObjectDifferentColumnCompare":
						{
							if (this.checkBusinessObjectsDataColumns)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiComponentPropertiesCompare":
						{
							if (this.checkComponents)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiVariablePropertiesCompare":
						{
							if (this.checkVariables)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiDataSourcePropertiesCompare":
						{
							if (this.checkDataSources)
							{
								list.Add(compare);
							}
						}
						break;
					
					case "StiBusinessObjectPropertiesCompare":
						{
							if (this.checkBusinessObjects)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiDataRelationPropertiesCompare":
						{
							if (this.checkDataRelations)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiReportDifferentStyleCompare":
						{
							if (this.checkStyles)
							{
								list.Add(compare);
							}
						}
						break;

					case "StiStylePropertiesCompare":
						{
							if (this.checkStyles)
							{
								list.Add(compare);
							}
						}
						break;
				}
			}

			List<StiCompareControl> visibleControls = new List<StiCompareControl>();
			// start and end are 1-based and inclusive. For example, pageIndex 1 gives 51 to 100,
			// and with 73 items end is then cut to 73.
			int start = this.pageIndex * this.range + 1;
			int end = this.pageIndex * this.range + this.range;

			if (end > list.Count)
			{
				end = list.Count;
			}

			// When removals leave start past the end, this jumps to the last page. 100 items give
			// pageIndex 1, and 73 items give 1 as well. end is already clamped to the count. With
			// no items the loop does not run and the range reads "start - 0".
			if (start > list.Count && list.Count != 0)
			{
				if (list.Count % this.range == 0)
				{
					this.pageIndex = (list.Count / this.range) - 1;
				}
				else
				{
					this.pageIndex = (list.Count / this.range);
				}

				start = this.pageIndex * this.range + 1;
			}

			for (int index = start; index <= end; index++)
			{
				StiCompareControl itemView = new StiCompareControl(list[index - 1], index, this);
				visibleControls.Add(itemView);

				if (index == start)
				{
					// FlowLayoutPanel derives from Panel, so the action strip is searched too. The
					// break leaves only the inner loop.
					foreach (Control control in itemView.Controls)
					{
						if (control is Panel)
						{
							foreach (Control child in control.Controls)
							{
								if (child is Button)
								{
									child.Focus();
									break;
								}
							}
						}
					}
				}
			}

			// The previous page's items are released; Clear below only takes them off the panel.
			this.listVisibleControls?.ForEach(control => control.Dispose());
			this.listVisibleControls = visibleControls;

			// Suspending layout means the whole page is laid out once instead of once per added
			// card.
			this.listBoxItems.SuspendLayout();
			this.listBoxItems.Controls.Clear();
			foreach (StiCompareControl control in visibleControls)
			{
				this.listBoxItems.Controls.Add(control);
			}
			
			this.listBoxItems.ResumeLayout();
			this.listBoxItems.Visible = list.Count > 0;

			// The paging bar appears only when there is more than one page of items.
			this.panelButtons.Visible = list.Count > this.range;

			this.textBlockRange.Text = $"{Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Total")}:{list.Count}. {start} - {end}";
			// These two states are what keeps pageIndex within the pages that exist.
			this.buttonPrevious.Enabled = this.pageIndex > 0;
			this.buttonNext.Enabled = end < list.Count;
		}

		/// <summary>
		/// Returns the live list, not a copy. It is null before the first build.
		/// </summary>
		public List<StiCompareControl> GetVisibleControls()
		{
			return this.listVisibleControls;
		}

		/// <summary>
		/// Returns a new list on each call, unfiltered, in High, Low, Middle order.
		/// </summary>
		public List<StiCompare> GetCompareList()
		{
			List<StiCompare> listCompares = new List<StiCompare>();
			listCompares.AddRange(this.highList);
			listCompares.AddRange(this.lowList);
			listCompares.AddRange(this.middleList);

			return listCompares;
		}

		/// <summary>
		/// Each counter pairs type names the same way BuildVisibleList groups them under one flag.
		/// The counters ignore the flags.
		/// </summary>
		public int CountCompareReport(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				if (compare.GetType().Name == "StiReportPropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareComponent(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentComponentsCompare" || compareName == "StiComponentPropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareVariable(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentVariableCompare" || compareName == "StiVariablePropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareDataSource(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentDataSourceCompare" || compareName == "StiDataSourcePropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}
		
		public int CountCompareDataRelation(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentDataRelationCompare" || compareName == "StiDataRelationPropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareDataColumn(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				if (compare.GetType().Name == "StiDataSourceDifferentColumnCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareBusinessObject(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentBusinessObjectCompare"
					|| compareName == "StiBusinessObjectPropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareBusinessObjectDataColumns(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				if (compare.GetType().Name == "StiBusinessObjectDifferentColumnCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		public int CountCompareStyle(List<StiCompare> compareList)
		{
			int count = 0;

			foreach (StiCompare compare in compareList)
			{
				string compareName = compare.GetType().Name;

				if (compareName == "StiReportDifferentStyleCompare" || compareName == "StiStylePropertiesCompare")
				{
					count += 1;
				}
			}

			return count;
		}

		/// <summary>
		/// Valid only after BuildCompares has filled the three lists.
		/// </summary>
		public int CountCompares()
		{
			return this.highList.Count + this.lowList.Count + this.middleList.Count;
		}

		/// <summary>
		/// Matches on the simple type name and on the same Report1 reference. Categories that are
		/// filtered out are still counted.
		/// </summary>
		public int CountCompares(string nameTypeCompare, StiReport report)
		{
			List<StiCompare> lists = this.GetCompareList();

			int count = 0;

			foreach (StiCompare compare in lists)
			{
				if (compare.GetType().Name == nameTypeCompare && compare.Report1 == report)
				{
					count++;
				}
			}

			return count;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Label textBlockRange;
		private System.Windows.Forms.Button buttonPrevious;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.GroupBox groupBoxCompareList;
		internal System.Windows.Forms.FlowLayoutPanel listBoxItems;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelButtons = new System.Windows.Forms.Panel();
			this.textBlockRange = new System.Windows.Forms.Label();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.groupBoxCompareList = new System.Windows.Forms.GroupBox();
			this.listBoxItems = new System.Windows.Forms.FlowLayoutPanel();
			this.panelButtons.SuspendLayout();
			this.groupBoxCompareList.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.textBlockRange);
			this.panelButtons.Controls.Add(this.buttonPrevious);
			this.panelButtons.Controls.Add(this.buttonNext);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 448);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(661, 35);
			this.panelButtons.TabIndex = 1;
			this.panelButtons.Visible = false;
			// 
			// textBlockRange
			// 
			this.textBlockRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.textBlockRange.Location = new System.Drawing.Point(372, 6);
			this.textBlockRange.Name = "textBlockRange";
			this.textBlockRange.Size = new System.Drawing.Size(160, 23);
			this.textBlockRange.TabIndex = 4;
			this.textBlockRange.Text = "1-100";
			this.textBlockRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPrevious.Location = new System.Drawing.Point(246, 6);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(120, 23);
			this.buttonPrevious.TabIndex = 3;
			this.buttonPrevious.Text = "Previous";
			this.buttonPrevious.UseVisualStyleBackColor = true;
			this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Location = new System.Drawing.Point(538, 6);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(120, 23);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.Text = "Next";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// groupBoxCompareList
			// 
			this.groupBoxCompareList.Controls.Add(this.listBoxItems);
			this.groupBoxCompareList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxCompareList.Location = new System.Drawing.Point(0, 0);
			this.groupBoxCompareList.Name = "groupBoxCompareList";
			this.groupBoxCompareList.Size = new System.Drawing.Size(661, 448);
			this.groupBoxCompareList.TabIndex = 18;
			this.groupBoxCompareList.TabStop = false;
			this.groupBoxCompareList.Text = "Compare List";
			// 
			// listBoxItems
			// 
			this.listBoxItems.AutoScroll = true;
			this.listBoxItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxItems.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.listBoxItems.Location = new System.Drawing.Point(3, 16);
			this.listBoxItems.Name = "listBoxItems";
			this.listBoxItems.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.listBoxItems.Size = new System.Drawing.Size(655, 429);
			this.listBoxItems.TabIndex = 9;
			this.listBoxItems.Visible = false;
			this.listBoxItems.WrapContents = false;
			// 
			// StiCompareStatusControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxCompareList);
			this.Controls.Add(this.panelButtons);
			this.Name = "StiCompareStatusControl";
			this.Size = new System.Drawing.Size(661, 483);
			this.panelButtons.ResumeLayout(false);
			this.groupBoxCompareList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
