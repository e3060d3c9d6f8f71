using System.Drawing;
using System.Windows.Forms;
using NETIntelli.Stubs;
using Xunit;

namespace NETIntelli.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Raises key releases as the control would.
        /// </summary>
        private class KeyEditor : Editor
        {
            public void RaiseKeyUp(Keys keyData)
            {
                OnKeyUp(new KeyEventArgs(keyData));
            }
        }

        /// <summary>
        /// Install runs before the form is created. The text is set after Show so the handle
        /// already exists, and DoEvents handles pending messages before any assertion runs.
        /// </summary>
        private static Form Show(Control control, string sText)
        {
            RichEdit.Install();
            Form oForm = new Form();
            oForm.Controls.Add(control);
            oForm.Show();
            control.Text = sText;
            Application.DoEvents();
            return oForm;
        }

        /// <summary>
        /// Compares by ARGB because Color equality also compares names, so Color.Blue would not
        /// equal an unnamed colour with the same value.
        /// </summary>
        private static void AssertColor(Color expected, Editor editor, int index)
        {
            editor.Select(index, 1);
            Assert.Equal(expected.ToArgb(), editor.SelectionColor.ToArgb());
        }

        [Fact]
        public void ColorAllColoursKeywordsOnEveryLine()
        {
            Editor oEditor = new Editor();
            using (Show(oEditor, "select max(id) from t\n\nselected name, a.select\nwhere x=1"))
            {
                oEditor.ColorAll();

                AssertColor(Color.Blue, oEditor, 0);
                AssertColor(Color.Blue, oEditor, 7);
                AssertColor(Color.Blue, oEditor, 15);
                // Offsets in this text: "max" starts at 7, "from" at 15, the single letter "t" at
                // 20, and "where" at 47, after the newline at 46.
                AssertColor(Color.Black, oEditor, 20);
                // After the empty line: "selected name, a.select" starts at 23.
                AssertColor(Color.Black, oEditor, 23);
                AssertColor(Color.Black, oEditor, 32);
                // At 40, "select" follows "a." and stays black, as does "selected" at 23, so only
                // whole keywords standing apart are coloured.
                AssertColor(Color.Black, oEditor, 40);
                AssertColor(Color.Blue, oEditor, 47);
                AssertColor(Color.Black, oEditor, 53);
            }
        }

        [Fact]
        public void KeyUpRecoloursTheCurrentLine()
        {
            KeyEditor oEditor = new KeyEditor();
            using (Show(oEditor, "select a\nselect b"))
            {
                // The caret on the second line makes it the current one.
                oEditor.Select(12, 0);
                // The second line starts at 9, so after the key release only it turns blue while
                // the first line stays black.
                oEditor.RaiseKeyUp(Keys.B);
                AssertColor(Color.Black, oEditor, 0);
                AssertColor(Color.Blue, oEditor, 9);

                oEditor.Select(2, 0);
                // With the caret on the first line, none of these keys recolour it.
                foreach (Keys key in new Keys[] { Keys.Return, Keys.Space, Keys.Up, Keys.Down, Keys.Left, Keys.Right })
                {
                    oEditor.RaiseKeyUp(key);
                }
                AssertColor(Color.Black, oEditor, 0);

                // Control+V does recolour the current line, which holds the caret at 2.
                oEditor.RaiseKeyUp(Keys.Control | Keys.V);
                AssertColor(Color.Blue, oEditor, 0);

                // "select" on the second line becomes "selectx", no keyword.
                oEditor.Select(15, 0);
                oEditor.SelectedText = "x";
                oEditor.RaiseKeyUp(Keys.X);
                AssertColor(Color.Black, oEditor, 9);
                // The first line keeps the blue it got from the paste.
                AssertColor(Color.Blue, oEditor, 0);
            }
        }

        [Fact]
        public void HighightRangeSetsTheBackColor()
        {
            Editor oEditor = new Editor();
            using (Show(oEditor, "select a"))
            {
                oEditor.HighightRange(2, 5, Color.Yellow);
                // Mono's RichTextBox keeps one SelectionBackColor for the whole control.
                oEditor.Select(3, 1);
                // Index 3 lies inside the highlighted range 2 to 5.
                Assert.Equal(Color.Yellow.ToArgb(), oEditor.SelectionBackColor.ToArgb());
            }
        }

        [Fact]
        public void TextComesBackWholeThroughTheWindow()
        {
            Editor oEditor = new Editor();
            using (Show(oEditor, "select a\nfrom b\n\nwhere c"))
            {
                Assert.True(oEditor.IsHandleCreated);
                Assert.Equal("select a\nfrom b\n\nwhere c", oEditor.Text);
            }
        }

        [Fact]
        public void GetStartLineToPrecedingLineSumsEarlierLines()
        {
            Editor oEditor = new Editor();
            using (Show(oEditor, "ab\ncde"))
            {
                oEditor.CurrentLign = 1;
                // Each earlier line counts its length plus one for its break: "ab" gives 2 + 1 =
                // 3.
                Assert.Equal(3, oEditor.GetStartLineToPrecedingLine());
                oEditor.CurrentLign = 2;
                Assert.Equal(7, oEditor.GetStartLineToPrecedingLine());
            }
        }

        [Fact]
        public void ColorToRGBGivesAColorRef()
        {
            Editor oEditor = new Editor();
            // A COLORREF packs the colour as 0x00BBGGRR, so blue is 0xFF0000 and R 0x12, G 0x34, B
            // 0x56 become 0x563412.
            Assert.Equal(0xFF0000, oEditor.ColorToRGB(Color.Blue));
            Assert.Equal(0x563412, oEditor.ColorToRGB(Color.FromArgb(0x12, 0x34, 0x56)));
        }
    }
}
