using System;
using System.Drawing;
using System.Windows.Forms;
using NETIntelli;

namespace Example
{
    /// <summary>
    /// Shows an Editor holding a few lines of SQL beside an IntelliList of SQL keywords.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                NETIntelli.Stubs.RichEdit.Install();
            }

            Intellisense oIntellisense = new Intellisense();
            foreach (string sName in new string[] { "SELECT", "FROM", "WHERE", "ORDER", "BY", "MAX" })
            {
                IntellisenseKeyword oKeyword = new IntellisenseKeyword();
                oKeyword.Name = sName;
                oIntellisense.IntellisenseKeywords.Add(oKeyword);
            }

            // One blank placeholder icon: a white square with a grey border.
            Bitmap oIcon = new Bitmap(16, 16);
            using (Graphics oGraphics = Graphics.FromImage(oIcon))
            {
                oGraphics.Clear(Color.White);
                oGraphics.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
            }
            ImageList oImageList = new ImageList();
            oImageList.Images.Add(oIcon);

            IntelliList oList = new IntelliList();
            oList.Dock = DockStyle.Right;
            oList.DrawMode = DrawMode.OwnerDrawFixed;
            oList.ImageList = oImageList;
            foreach (IntellisenseKeyword oKeyword in oIntellisense.IntellisenseKeywords)
            {
                // Every item uses image index 0, the only image added to the list above.
                oList.Items.Add(new IntelliListItem(oKeyword.Name, 0));
            }

            Editor oEditor = new Editor();
            oEditor.Dock = DockStyle.Fill;
            oEditor.Font = new Font(FontFamily.GenericMonospace, 10);
            oEditor.Text = "select id, max(total) from orders\n\nwhere customer = 12\norder by id";

            Form oForm = new Form();
            oForm.Text = "NETIntelli";
            oForm.Size = new Size(520, 240);
            oForm.Controls.Add(oEditor);
            // WinForms docks controls starting from the end of the collection, so the list takes
            // the right edge first and the editor fills what is left; added in the other order,
            // the editor would cover the list.
            oForm.Controls.Add(oList);
            // Colouring waits for Shown, when the editor's window exists; the tests likewise
            // colour only after showing the form.
            oForm.Shown += delegate { oEditor.ColorAll(); };
            Application.Run(oForm);
        }
    }
}
