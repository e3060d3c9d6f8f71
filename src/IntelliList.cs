/*
 * Renders each entry of a ListBox as an IntelliListItem, drawing an optional icon from an assigned
 * ImageList followed by its text. The base raises OnDrawItem only when DrawMode is OwnerDrawFixed
 * or OwnerDrawVariable. Items must be IntelliListItem instances, and ImageList must be set before
 * drawing, or the draw is abandoned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace NETIntelli
{
    public class IntelliList : System.Windows.Forms.ListBox
    {
        private System.ComponentModel.IContainer components = null;

        public IntelliList()
        {
            InitializeComponent();
        }

        public IntelliList(System.ComponentModel.IContainer container)
            : this()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }
        /// <summary>
        /// This supplies the icons and the image width used to indent text. It must be set before
        /// items are drawn.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                return m_ImageList;
            }
            set
            {
                m_ImageList = value;
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // A null ImageList, an item of another type, or e.Index of -1 throws inside this
            // block. The exception is caught, so that item is left with only whatever was painted
            // before the exception.
            try
            {
                IntelliListItem oCurrentItem;
                Rectangle oRectangle = e.Bounds;
                Size oImageSize = m_ImageList.ImageSize;

                e.DrawBackground();
                e.DrawFocusRectangle();

                oCurrentItem = (IntelliListItem) this.Items[e.Index];

                // The brush is disposed once the item is drawn.
                using (SolidBrush oBrush = new SolidBrush(e.ForeColor))
                {
                    // An ImageIndex of -1 means no icon, so the text starts at the left edge.
                    // Otherwise the text moves right by the image width; with 16-pixel images and
                    // a left bound of 0, the text starts at x = 16.
                    if (oCurrentItem.ImageIndex != -1)
                    {
                        m_ImageList.Draw(e.Graphics,
                                        oRectangle.Left,
                                        oRectangle.Top,
                                        oCurrentItem.ImageIndex);

                        e.Graphics.DrawString(oCurrentItem.Value,
                            e.Font,
                            oBrush,
                            oRectangle.Left + oImageSize.Width ,
                            oRectangle.Top);
                    }
                    else
                    {
                        e.Graphics.DrawString(oCurrentItem.Value,
                            e.Font,
                            oBrush,
                            oRectangle.Left ,
                            oRectangle.Top);
                    }
                }
            }
            catch
            {
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // IntelliList
            //
            this.SuspendLayout();

            this.Size=new System.Drawing.Size(120, 95);
            this.ResumeLayout(false);

        }
        #endregion
        private ImageList m_ImageList;
    }
}
