/*
 * Extends RichTextBox into an editor that colours SQL keywords blue on a white background through
 * the rich edit control's text object model. The editor tracks the caret's line in CurrentLign
 * whenever the text or selection changes. On key release it recolours that line, starting at the
 * character offset from GetStartLineToPrecedingLine, or it recolours every line after a Ctrl+V
 * paste. The ITextDocument is fetched lazily and cached. It is released and cleared whenever the
 * window handle is created or destroyed, so the next use fetches the interface of the current
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

namespace NETIntelli
{
    public class Editor : System.Windows.Forms.RichTextBox
    {
        private System.ComponentModel.IContainer components = null;

        public Editor()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Field initializers run before this constructor body, so Keywords already holds the
            // pattern here. Matching ignores case, so "select" and "Select" are both coloured.
            oRegexKey = new Regex(Keywords, RegexOptions.IgnoreCase);
        }

        public Editor(System.ComponentModel.IContainer container) : this()
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }

        Regex oRegexKey;

        private tom.ITextDocument m_Itextdocument;
        /// <summary>
        /// The getter sends EM_GETOLEINTERFACE only while the cache is empty. Later reads reuse the
        /// same COM object until it is set to null.
        /// </summary>
        private tom.ITextDocument ITextDocument
        {
            get
            {
                if(m_Itextdocument==null)
                {
                    this.m_Itextdocument = Api.GetOLEInterface(this);
                }
                return m_Itextdocument;
            }
            set
            {
                // Only setting null releases the COM object. Assigning a new non-null value
                // replaces the reference without releasing the old one.
                if(value==null && m_Itextdocument!=null)
                {
                    Marshal.ReleaseComObject(m_Itextdocument);
                }
                this.m_Itextdocument = value;
            }
        }


        /// <summary>
        /// This is the zero-based index of the line holding the caret. The key handler uses it to
        /// pick the line to recolour.
        /// </summary>
        private int m_CurrentLign;
        public int CurrentLign
        {
            set
            {
                m_CurrentLign = value;
            }
            get
            {
                return m_CurrentLign;
            }
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged (e);
            // Taking the first character of the caret's line and converting it back gives that
            // line's index, whatever the caret's column is.
            int iFirst = this.GetFirstCharIndexOfCurrentLine();
            CurrentLign = this.GetLineFromCharIndex(iFirst);

        }
        public override string Text
        {
            get
            {
                // Once a window exists, the text is read straight from it with WM_GETTEXT instead
                // of the base property.
                if (this.IsHandleCreated)
                {
                    return Api.GetText(this);
                }
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Clearing undo after a programmatic load stops Ctrl+Z from reverting to the
                // earlier contents.
                this.ClearUndo();
            }
        }


        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp (e);
            // Lines[CurrentLign] or the COM calls can throw. Any exception is caught and ignored,
            // so a key release never surfaces an error.
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                        ColorLine(GetStartLineToPrecedingLine(), this.Lines[CurrentLign]);
                        break;
                    // Enter, Ctrl, Space and the arrow keys do not recolour anything.
                    case Keys.Return:
                        break;
                    case Keys.ControlKey:
                        break;
                    case Keys.Space:
                        break;
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                        break;
                    case Keys.V:
                        // Only Ctrl on its own triggers the full recolour, since a paste can span
                        // many lines. Any other V is typed text and recolours the current line.
                        if(e.Modifiers==Keys.Control)
                        {
                            ColorAll();
                        }
                        else
                        {
                            ColorLine(GetStartLineToPrecedingLine(), this.Lines[CurrentLign]);
                        }
                        break;

                    default:
                        ColorLine(GetStartLineToPrecedingLine(), this.Lines[CurrentLign]);
                        break;
                }
            }
            catch(Exception)
            {
            }
        }
        protected override void CreateHandle()
        {
            // Clearing before the base creates the handle means the next ITextDocument read
            // fetches the interface of the new window.
            ITextDocument = null;
            base.CreateHandle();
        }
        protected override void DestroyHandle()
        {
            ITextDocument = null;
            base.DestroyHandle();
        }
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged (e);
            int iFirst = this.GetFirstCharIndexOfCurrentLine();
            CurrentLign = this.GetLineFromCharIndex(iFirst);
        }
        /// <summary>
        /// This adds each earlier line's length plus one for its line break, which gives the
        /// document offset where the caret's line starts. For the lines "ab", "cde" and "f" with
        /// CurrentLign 2, the result is (2+1)+(3+1) = 7. If CurrentLign is at or past the line
        /// count, the method returns the total of all lines.
        /// </summary>
        public int GetStartLineToPrecedingLine()
        {
            int iStartLineToPrecedingLine = 0;
            int nLineIndex = 0;
            System.Collections.IEnumerator it = this.Lines.GetEnumerator();
            while (it.MoveNext())
            {
                if(nLineIndex==CurrentLign)
                    return iStartLineToPrecedingLine;

                iStartLineToPrecedingLine += it.Current.ToString().Length + 1;
                nLineIndex++;
            }
            return iStartLineToPrecedingLine;
        }
        private string GetText()
        {
            return Api.GetText(this);
        }
        public void HighightRange(int start , int _end , Color color)
        {
            // Only the background of characters start to _end changes. The foreground is left as
            // it is.
            this.ITextDocument.Range(start,_end).Font.BackColor=ColorToRGB(color);
        }
        /// <summary>
        /// Offset is the line's start in the whole document, and each match index is relative to
        /// the line, so the two are added. For "select x,from" at offset 20, "from" matches at
        /// index 9 and gets the range 29 to 33. Nothing happens before the window is created.
        /// </summary>
        public void ColorLine(int offset, string sCurrentLine)
        {
            if (this.Created)
            {
                int iEndOfLine = offset + sCurrentLine.Length;
                tom.ITextRange r = this.ITextDocument.Range(offset, iEndOfLine);
                // Only this reset to black on white is guarded by CanChange. The keyword colouring
                // below runs without that check.
                if (r.Font.CanChange() != 0)
                {
                    r.Font.ForeColor =ColorToRGB(System.Drawing.Color.Black) ;
                    r.Font.BackColor = ColorToRGB(System.Drawing.Color.White) ;
                }

                foreach (Match oMatch in oRegexKey.Matches(sCurrentLine))
                {
                    r.SetRange(offset + oMatch.Index, offset + oMatch.Index + oMatch.Length);
                    r.Font.BackColor = ColorToRGB(System.Drawing.Color.White) ;
                    r.Font.ForeColor = ColorToRGB(System.Drawing.Color.Blue) ;
                }
            }
        }

        public void ColorAll()
        {

            // The offset advances by length plus one for every line, including empty ones, so
            // later lines keep the same positions that GetStartLineToPrecedingLine computes.
            int iOffset = 0;
            System.Collections.IEnumerator it = this.Lines.GetEnumerator();
            // Freeze and Hide stop repainting while every line is restyled. Unfreeze and Show at
            // the end undo them, and the focus that Hide moved away comes back.
            bool bFocused = this.Focused;
            this.ITextDocument.Freeze();
            this.Hide();

            string sInstructionLine = string.Empty;
            while (it.MoveNext())
            {
                sInstructionLine = it.Current.ToString();
                if (!string.IsNullOrEmpty(sInstructionLine))
                {
  					ColorLine(iOffset, sInstructionLine);
                }
                iOffset = iOffset + sInstructionLine.Length + 1;
            }
            this.ITextDocument.Unfreeze();
            this.Show();
            if (bFocused)
            {
                // Focus is restored only if the editor had it before Hide.
                this.Focus();
            }
        }
        public int ColorToRGB(Color color)
        {
            // Packs the colour into the Win32 COLORREF layout, which is 0x00BBGGRR. Color.Blue (R
            // 0, G 0, B 255) gives 255 << 16 = 0xFF0000.
            return (color.B << 16) | (color.G << 8) | (color.R);
        } 

        /// <summary>
        /// The lookbehind requires a keyword to follow whitespace, a brace, a parenthesis, a comma,
        /// '=' or the start of the line. The trailing \b forces a whole word, so in "CHARACTER" the
        /// regex backtracks from CHAR, whose \b fails, to CHARACTER.
        /// </summary>
        private string Keywords = @"(?<=\s|{|}|\(|\)|,|\=|^)("
            + @"ABSOLUTE|ACTION|ADD|ALL|ALLOCATE|ALTER|AND|ANY|ARE|AS|ASC|ASSERTION|AT|"
            + @"AUTHORIZATION|AVG|BEGIN|BETWEEN|BIT|BIT_LENGTH|BOTH|BY|CASCADE|CASCADED|"
            + @"CASE|CAST|CATALOG|CHAR|CHARACTER|CHAR_LENGTH|CHARACTER_LENGTH|CHECK|CLOSE|"
            + @"COALESCE|COLLATE|COLLATION|COLUMN|COMMIT|CONNECT|CONNECTION|CONSTRAINT|"
            + @"CONSTRAINTS|CONTINUE|CONVERT|CORRESPONDING|COUNT|CREATE|CROSS|CURRENT|"
            + @"CURRENT_DATE|CURRENT_TIME|CURRENT_TIMESTAMP|CURRENT_USER|CURSOR|DATE|DAY|"
            + @"DEALLOCATE|DEC|DECIMAL|DECLARE|DEFAULT|DEFERRABLE|DEFERRED|DELETE|DESC|"
            + @"DESCRIBE|DESCRIPTOR|DIAGNOSTICS|DISCONNECT|DISTINCT|DOMAIN|DOUBLE|DROP|"
            + @"ELSE|END|END-EXEC|ESCAPE|EXCEPT|EXCEPTION|EXEC|EXECUTE|EXISTS|EXTERNAL|"
            + @"EXTRACT|FALSE|FETCH|FIRST|FLOAT|FOR|FOREIGN|FOUND|FROM|FULL|GET|"
            + @"GLOBAL|GO|GOTO|GRANT|GROUP|HAVING|HOUR|IDENTITY|IMMEDIATE|IF|IN|INDICATOR|"
            + @"INITIALLY|INNER|INPUT|INSENSITIVE|INSERT|INT|INTEGER|INTERSECT|INTERVAL|"
            + @"INTO|IS|ISOLATION|JOIN|KEY|LANGUAGE|LAST|LEADING|LEFT|LEVEL|LIKE|LOCAL|"
            + @"LOWER|MATCH|MAX|MIN|MINUTE|MODULE|MONTH|NAMES|NATIONAL|NATURAL|NCHAR|NEXT|"
            + @"NO|NOT|NULL|NULLIF|NUMERIC|OCTET_LENGTH|OF|ON|ONLY|OPEN|OPTION|OR|ORDER|"
            + @"OUTER|OUTPUT|OVERLAPS|PAD|PARTIAL|POSITION|PRECISION|PREPARE|PRESERVE|"
            + @"PRIMARY|PRIOR|PRIVILEGES|PROCEDURE|PUBLIC|READ|REAL|REFERENCES|RELATIVE|"
            + @"RESTRICT|REVOKE|RIGHT|ROLLBACK|ROWS|SCHEMA|SCROLL|SECOND|SECTION|SELECT|"
            + @"SESSION|SESSION_USER|SET|SIZE|SMALLINT|SOME|SPACE|SQL|SQLCODE|SQLERROR|"
            + @"SQLSTATE|SUBSTRING|SUM|SYSTEM_USER|TABLE|TEMPORARY|THEN|TIME|TIMESTAMP|"
            + @"TIMEZONE_HOUR|TIMEZONE_MINUTE|TO|TRAILING|TRANSACTION|TRANSLATE|TRANSLATION|"
            + @"TRIM|TRUE|UNION|UNIQUE|UNKNOWN|UPDATE|UPPER|USAGE|USER|USING|VALUE|VALUES|"
            + @"VARCHAR|VARYING|VIEW|WHEN|WHENEVER|WHERE|WITH|WORK|WRITE|YEAR|ZONE"
            + @")\b";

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
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
