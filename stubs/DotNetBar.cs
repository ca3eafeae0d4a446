// Stand-in for the toolbar controls of the report library's desktop package, built on the
// Windows Forms ToolStrip family. The properties that have no ToolStrip meaning are kept as plain
// properties so that the designer code sets them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar
{
    public enum eButtonStyle
    {
        ImageAndText
    }

    public enum eItemAlignment
    {
    }

    public enum eBarType
    {
    }

    public enum eDotNetBarStyle
    {
    }

    public enum eGrabHandleStyle
    {
    }

    public enum eMenuVisibility
    {
        VisibleAlways
    }

    public class Bar : ToolStrip, ISupportInitialize
    {
        public eDotNetBarStyle Style { get; set; }

        public eGrabHandleStyle GrabHandleStyle { get; set; }

        public eBarType BarType { get; set; }

        public bool RoundCorners { get; set; }

        public bool AntiAlias { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// A bar holds the controls that its ControlContainerItems show.
        /// </summary>
        protected override ControlCollection CreateControlsInstance()
        {
            return new ControlCollection(this);
        }
    }

    public class BaseItem : ToolStripMenuItem
    {
    }

    public class ButtonItem : BaseItem
    {
        private bool closedByButtonClick;

        public ButtonItem()
        {
            this.DropDown.Closed += (sender, e) => this.closedByButtonClick = e.CloseReason == ToolStripDropDownCloseReason.AppClicked
                && this.Owner != null && this.Bounds.Contains(this.Owner.PointToClient(Control.MousePosition));
        }

        public string Tooltip
        {
            get
            {
                return this.ToolTipText;
            }
            set
            {
                this.ToolTipText = value;
            }
        }

        public bool AutoCheckOnClick
        {
            get
            {
                return this.CheckOnClick;
            }
            set
            {
                this.CheckOnClick = value;
            }
        }

        public ToolStripItemCollection SubItems
        {
            get
            {
                return this.DropDownItems;
            }
        }

        public bool AutoCollapseOnClick { get; set; } = true;

        /// <summary>
        /// A fixed width; the height stays the bar's (the designer gives 1 for it).
        /// </summary>
        public Size FixedSize { get; set; }

        public eButtonStyle ButtonStyle { get; set; }

        public eItemAlignment ItemAlignment { get; set; }

        public bool PopupPositionAdjusted { get; set; }

        public bool BeginGroup { get; set; }

        public bool AutoExpandOnClick { get; set; }

        /// <summary>
        /// An item whose AutoCollapseOnClick is false shows its owner's open drop-down again once
        /// the click has closed it, so the menu stays open for that click only.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            ButtonItem owner = this.OwnerItem as ButtonItem;
            bool keepOpen = !this.AutoCollapseOnClick && owner != null && owner.DropDown.Visible;
            base.OnClick(e);
            if (keepOpen)
            {
                owner.DropDown.BeginInvoke(new MethodInvoker(owner.ShowDropDown));
            }
        }

        /// <summary>
        /// A click on the button closes its open drop-down: the click has closed it before it
        /// reaches the button, so the button does not open it again.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!this.closedByButtonClick)
            {
                base.OnMouseDown(e);
            }
            this.closedByButtonClick = false;
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            Size size = base.GetPreferredSize(constrainingSize);
            if (!this.FixedSize.IsEmpty)
            {
                size.Width = this.FixedSize.Width;
            }
            return size;
        }
    }

    public class LabelItem : BaseItem
    {
    }

    public class ControlContainerItem : BaseItem
    {
        public Control Control { get; set; }

        public bool AllowItemResize { get; set; }

        public eMenuVisibility MenuVisibility { get; set; }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            return this.Control == null ? base.GetPreferredSize(constrainingSize) : this.Control.Size;
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (this.Control != null)
            {
                this.Control.Location = this.Bounds.Location;
            }
        }

        protected override void SetVisibleCore(bool visible)
        {
            base.SetVisibleCore(visible);
            if (this.Control != null)
            {
                this.Control.Visible = visible;
            }
        }
    }
}
