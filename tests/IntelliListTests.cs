/*
 * Checks that an IntelliList item is drawn with its icon in the left 16 pixels and its text to the
 * right. DrawnList calls OnDrawItem directly to paint one item onto a 120 by 16 bitmap. HasInk
 * then scans column ranges of that bitmap for dark pixels.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace NETIntelli.Tests
{
    public class IntelliListTests
    {
        /// <summary>
        /// Raises the drawing of one item onto a bitmap.
        /// </summary>
        private class DrawnList : IntelliList
        {
            public Bitmap Draw(int index)
            {
                Bitmap oBitmap = new Bitmap(120, 16);
                using (Graphics oGraphics = Graphics.FromImage(oBitmap))
                {
                    OnDrawItem(new DrawItemEventArgs(oGraphics, this.Font, new Rectangle(0, 0, 120, 16),
                        index, DrawItemState.None, Color.Black, Color.White));
                }
                return oBitmap;
            }
        }

        /// <summary>
        /// Returns true if any pixel in columns left up to, but not including, right is opaque and
        /// has every channel below 128; the red icon (R = 255) therefore never counts as ink.
        /// </summary>
        private static bool HasInk(Bitmap bitmap, int left, int right)
        {
            for (int x = left; x < right; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Color oColor = bitmap.GetPixel(x, y);
                    if (oColor.A != 0 && oColor.R < 128 && oColor.G < 128 && oColor.B < 128)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [Fact]
        public void OnDrawItemDrawsTheIconAndText()
        {
            DrawnList oList = new DrawnList();
            oList.DrawMode = DrawMode.OwnerDrawFixed;
            oList.Items.Add(new IntelliListItem("select", 0));
            oList.Items.Add(new IntelliListItem("from", -1));

            // No ImageList yet: the error is swallowed.
            oList.Draw(0);

            Bitmap oIcon = new Bitmap(16, 16);
            using (Graphics oGraphics = Graphics.FromImage(oIcon))
            {
                oGraphics.Clear(Color.Red);
            }
            oList.ImageList = new ImageList();
            oList.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            oList.ImageList.Images.Add(oIcon);
            using (Form oForm = new Form())
            {
                oForm.Controls.Add(oList);
                oForm.Show();

                Bitmap oWithIcon = oList.Draw(0);
                // The icon fills the first 16 columns: its centre is red, no text reaches into it,
                // and the text appears from column 16 on.
                Assert.Equal(Color.Red.ToArgb(), oWithIcon.GetPixel(8, 8).ToArgb());
                Assert.False(HasInk(oWithIcon, 0, 16));
                Assert.True(HasInk(oWithIcon, 16, 120));

                Bitmap oWithout = oList.Draw(1);
                // Index -1 draws no icon, and dark ink then appears within the first 16 columns.
                Assert.NotEqual(Color.Red.ToArgb(), oWithout.GetPixel(8, 8).ToArgb());
                Assert.True(HasInk(oWithout, 0, 16));
            }
        }
    }
}
