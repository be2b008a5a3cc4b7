/*
 * Draws one value cell. As a standalone control it paints its DataField text on a light gray
 * background with a black border. Render and RenderImage instead draw a supplied text or value
 * into a caller's Graphics and rectangle. Render passes text starting with "#IMAGE" on to
 * RenderImage, and RenderImage picks a shape or an embedded bitmap from ImageType. Setting
 * LayoutData places and sizes the control as percentages of its Parent and can replace its font,
 * and the layout's ForeColor overrides the text color in Render. Hidden stops OnPaint and Render
 * from drawing.
 */
using System;
using System.Windows.Forms;
using BXMobileClientFramework.Controls;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.Utilities;

namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXDataRepeaterValueElement : System.Windows.Forms.Control, ICustomLayoutControl
    {
        private HorizontalAlignment myTextAlign;
        private string myDataField;
        private BXMobileClientFrameworkWM6.Utilities.ImageType myImageType;
        private BXMobileClientFrameworkWM6.Utilities.Types myValueType;
        /// <summary>
        /// Stays null until LayoutData is set; while null, Render falls back to the control's own
        /// ForeColor.
        /// </summary>
        private BXMobileClientFramework.Utilities.CustomLayoutData myLayout = null;
        private UoMAlignment uomAlignment;
        private string customUoM;
        private int lines;
        private bool hidden;

        /// <summary>
        /// Changing Hidden does not call Invalidate, so the control only stops or resumes drawing
        /// at its next paint.
        /// </summary>
        public bool Hidden { get { return hidden; } set { hidden = value; } }

        public HorizontalAlignment TextAlign
        {
            get { return myTextAlign; }
            set
            {
                myTextAlign = value;
                // Invalidate queues a repaint with the new alignment. The Lines, Hidden and
                // ValueType setters do not repaint.
                Invalidate();
            }
        }

        public BXMobileClientFrameworkWM6.Utilities.Types ValueType
        {
            get
            {
                return myValueType;
            }
            set
            {
                myValueType = value;

            }
        }

        public BXMobileClientFrameworkWM6.Utilities.ImageType ImageType
        {
            get
            {
                return myImageType;
            }
            set
            {
                myImageType = value;
            }
        }

        public UoMAlignment UoMAlignment { get { return uomAlignment; } set { uomAlignment = value; } }
        public string UoM { get { return customUoM; } set { customUoM = value; } }

        public string DataField
        {
            get
            {
                return myDataField;
            }

            set
            {
                myDataField = value;
                // Invalidate makes OnPaint redraw, because OnPaint shows this string itself.
                Invalidate();
            }
        }

        public int Lines { get { return lines; } set { lines = value; } }

        /// <summary>
        /// The defaults give single-line, left-aligned text with an empty DataField and
        /// ImageType.Image.
        /// </summary>
        public BXDataRepeaterValueElement()
        {
            this.Lines = 1;
            myDataField = "";
            myTextAlign = HorizontalAlignment.Left;
            this.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Image;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.Hidden)
            {
                // base.OnPaint raises any Paint handlers before the Clear below, so whatever they
                // draw is covered by the gray fill.
                base.OnPaint(e);
                e.Graphics.Clear(System.Drawing.Color.LightGray);

                System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
                // A Lines value below 2 keeps the text on one unwrapped line. A value of 2 or more
                // lets it wrap, but only whole lines are shown.
                sf.FormatFlags = this.Lines < 2 ? System.Drawing.StringFormatFlags.NoWrap : System.Drawing.StringFormatFlags.LineLimit;
                // Left keeps StringFormat's default near alignment, Center centres the text, and
                // Right maps to Far.
                if (myTextAlign == HorizontalAlignment.Center)
                    sf.Alignment = System.Drawing.StringAlignment.Center;
                else if (myTextAlign == HorizontalAlignment.Right)
                    sf.Alignment = System.Drawing.StringAlignment.Far;

                using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(this.ForeColor))
                {
                    // This uses the control's own ForeColor; the LayoutData ForeColor is only
                    // applied in Render.
                    e.Graphics.DrawString(DataField, this.Font, textBrush, this.ClientRectangle, sf);
                }

                using (System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black))
                {
                    // Using Width - 1 and Height - 1 keeps the one-pixel border inside the client
                    // area. Drawing to Width or Height would push the right and bottom edges off
                    // the control.
                    e.Graphics.DrawRectangle(pen,
                    new System.Drawing.Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }
            }
        }

        /// <summary>
        /// Draws only into the given rectangle, with no background fill or border. A null text
        /// throws at ToUpper.
        /// </summary>
        public void Render(System.Drawing.Graphics g, System.Drawing.Rectangle rectangle, string text)
        {
            if (!this.Hidden)
            {
                // The prefix test ignores case, so "#image:checkbox" also takes the image path.
                if (!(text.ToUpper().StartsWith("#IMAGE")))
                {
                    System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
                    sf.FormatFlags = this.Lines < 2 ? System.Drawing.StringFormatFlags.NoWrap : System.Drawing.StringFormatFlags.LineLimit;

                    // Uses the same alignment mapping as OnPaint.
                    if (myTextAlign == HorizontalAlignment.Center)
                        sf.Alignment = System.Drawing.StringAlignment.Center;
                    else if (myTextAlign == HorizontalAlignment.Right)
                        sf.Alignment = System.Drawing.StringAlignment.Far;
                    System.Drawing.Color color;
                    if (myLayout != null && myLayout.ForeColor.HasValue)
                        color = myLayout.ForeColor.Value;
                    else
                        color = this.ForeColor;
                    using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(color))
                    {
                        g.DrawString(text, this.Font, textBrush, rectangle, sf);
                    }
                }
                else if (text.Split(':').Length > 1)
                {
                    // Only the segment after the first colon counts. "#IMAGE:CheckBox:x" still
                    // draws the check mark, while "#IMAGE" alone, or any other segment, draws
                    // nothing.
                    if (text.Split(':')[1].ToUpper() == "CHECKBOX")
                    {
                        // The stacked usings dispose the bitmap and then the stream. The PNG must
                        // be embedded under exactly this resource name for it to load.
                        using (System.IO.Stream bitmapStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BXMobileClientFramework.UI.check_mark_64.png"))
                        using (System.Drawing.Image img = new System.Drawing.Bitmap(bitmapStream))
                        {
                            // Because an Image is passed, RenderImage uses Image mode whatever
                            // ImageType is set to.
                            RenderImage(g, rectangle, img);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shape modes draw only when the value is a bool that is true. For false or any non-bool
        /// value they draw nothing.
        /// </summary>
        public void RenderImage(System.Drawing.Graphics g, System.Drawing.Rectangle rectangle, object value)
        {
            System.Drawing.Rectangle rect = rectangle;
            // Repairs a missing side from the other one. For example, 0x20 becomes a 20x20 square.
            // If both sides are zero or negative, they stay that way.
            if (rect.Width <= 0) rect.Width = rect.Height;
            if (rect.Height <= 0) rect.Height = rect.Width;

            BXMobileClientFrameworkWM6.Utilities.ImageType r_ImageType = ImageType;
            // An Image value forces Image mode, so bitmaps render even when ImageType names a
            // shape.
            if (value is System.Drawing.Image) r_ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Image;

            switch (r_ImageType)
            {
                case BXMobileClientFrameworkWM6.Utilities.ImageType.Image:
                    System.Drawing.Image img = value as System.Drawing.Image;
                    // If the width is still zero or negative, the image is drawn at natural size
                    // at the rectangle's top-left. Otherwise the whole source image is scaled into
                    // rect.
                    if (rect.Width <= 0)
                        g.DrawImage(img, rectangle.Left, rectangle.Top);
                    else
                        g.DrawImage(img, rect, new System.Drawing.Rectangle(0, 0, img.Width, img.Height),System.Drawing.GraphicsUnit.Pixel);
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.Ellipse:
                    if (value is bool && (bool)value)
                    {
                        using (System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.ForeColor))
                        {
                            // The fill is inset by one pixel on every side; a 20x20 rect gives an
                            // 18x18 ellipse at (1,1).
                            g.FillEllipse(sb, new System.Drawing.Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));
                        }
                    }
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.Details:
                    if (value is bool && (bool)value)
                    {
                        using (System.Drawing.Pen pn = new System.Drawing.Pen(this.ForeColor, 3))
                        {
                            // The two lines run from the left corners to the right edge's midpoint
                            // and form a ">" chevron. For a 20-pixel-high rect at top 0, both end
                            // at y = 10.
                            g.DrawLine(pn, rect.Left, rect.Top, rect.Right, rect.Top + rect.Height / 2);
                            g.DrawLine(pn, rect.Left, rect.Bottom, rect.Right, rect.Bottom - rect.Height / 2);
                        }
                    }
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.Rectangle:
                    if (value is bool && (bool)value)
                    {
                        using (System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.ForeColor))
                        {

                            g.FillRectangle(sb, new System.Drawing.Rectangle(rect.Left + 1, rect.Top + 1, rect.Width - 2, rect.Height - 2));
                        }
                    }
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark:
                    if (value is bool && (bool)value)
                    {
                        using (System.Drawing.Pen pn = new System.Drawing.Pen(this.ForeColor, 3))
                        {
                            // For a 30x30 rect at the origin, the short stroke runs (0,19)→(11,28)
                            // and the long stroke runs (29,0)→(9,28).
                            g.DrawLine(pn, rect.Left, rect.Top + (2 * rect.Height) / 3 - 1, rect.Left + rect.Width / 3 + 1, rect.Bottom - 2);
                            g.DrawLine(pn, rect.Right - 1, rect.Top, rect.Left + rect.Width / 3 - 1, rect.Bottom - 2);
                        }
                    }
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.Cross:
                    if (value is bool && (bool)value)
                    {
                        using (System.Drawing.Pen pn = new System.Drawing.Pen(this.ForeColor, 3))
                        {
                            // Draws both diagonals corner to corner, with no inset.
                            g.DrawLine(pn, rect.Left, rect.Top, rect.Right, rect.Bottom);
                            g.DrawLine(pn, rect.Left, rect.Bottom, rect.Right, rect.Top);
                        }
                    }
                    break;

                case BXMobileClientFrameworkWM6.Utilities.ImageType.POISet:
                    if (value is bool && (bool)value)
                    {
                        using (System.IO.Stream bitmapStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BXMobileClientFramework.UI.POI_mark_15.png"))
                        using (System.Drawing.Image img2 = new System.Drawing.Bitmap(bitmapStream))
                        {
                            // The bitmap is stretched over the full rect, with no inset.
                            g.DrawImage(img2, rect, new System.Drawing.Rectangle(0, 0, img2.Width, img2.Height), System.Drawing.GraphicsUnit.Pixel);
                        }
                    }
                    break;

                default:
                    // This is reached only for a value outside the seven declared ImageType
                    // members. The message reports the ImageType property.
                    throw new Exception("Invalid ImageType: " + ImageType.ToString());
            }
        }

        public CustomLayoutData LayoutData
        {
            get
            {
                return myLayout;
            }
            set
            {
                myLayout = value;

                if (myLayout != null)
                {
                    // Each value is computed on its own from the Parent's current size in integer
                    // math: 240 wide at 33 percent gives 7920 / 100 = 79. Parent must be set
                    // before any percent value is applied.
                    if (myLayout.LeftPercent.HasValue) this.Left = Parent.Width * myLayout.LeftPercent.Value / 100;
                    if (myLayout.TopPercent.HasValue) this.Top = Parent.Height * myLayout.TopPercent.Value / 100;
                    if (myLayout.HeightPercent.HasValue) this.Height = Parent.Height * myLayout.HeightPercent.Value / 100;
                    if (myLayout.WidthPercent.HasValue) this.Width = Parent.Width * myLayout.WidthPercent.Value / 100;
                    // The font size is replaced while the face name and style are kept; no redraw
                    // is requested here.
                    if (myLayout.FontSize.HasValue) this.Font = new System.Drawing.Font(this.Font.Name, myLayout.FontSize.Value, this.Font.Style);
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BXDataRepeaterValueElement
            // 
            this.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.ForeColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);
        }
    }
}
