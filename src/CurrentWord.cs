/*
 * Holds values that describe a word in relation to the cursor: its text up to the cursor and in
 * full, a type string, and start, end, cursor and length figures. Each figure comes in an "All"
 * and a "Line" variant.
 */
namespace NETIntelli
{
    /// <summary>
    /// Every property is a plain get/set over its own backing field, with no checks. Nothing keeps
    /// start, end, cursor and length consistent with each other, so callers must set them together.
    /// Until they are set, the ints read 0 and the strings read null.
    /// </summary>
    public class CurrentWord
    {
        public CurrentWord()
        {
        }
        private string m_TypeWord;
        public string TypeWord
        {
            set
            {
                m_TypeWord = value;
            }
            get
            {
                return m_TypeWord;
            }
        }
        private int m_AllStart;
        public int AllStart
        {
            set
            {
                m_AllStart = value;
            }
            get
            {
                return m_AllStart;
            }
        }
        private int m_LineStart;
        public int LineStart
        {
            set
            {
                m_LineStart = value;
            }
            get
            {
                return m_LineStart;
            }
        }
        private int m_AllEnd;
        public int AllEnd
        {
            set
            {
                m_AllEnd = value;
            }
            get
            {
                return m_AllEnd;
            }
        }
        private int m_LineEnd;
        public int LineEnd
        {
            set
            {
                m_LineEnd = value;
            }
            get
            {
                return m_LineEnd;
            }
        }
        /// <summary>
        /// This field backs LineCursorPosition. AllCursorPosition uses m_AllCursorPosition, which
        /// is declared further down.
        /// </summary>
        private int m_LineCursorPosition;
        public int AllCursorPosition
        {
            set
            {
                m_AllCursorPosition = value;
            }
            get
            {
                return m_AllCursorPosition;
            }
        }
        public int LineCursorPosition
        {
            set
            {
                m_LineCursorPosition = value;
            }
            get
            {
                return m_LineCursorPosition;
            }
        }
        private int m_AllCursorPosition;
        /// <summary>
        /// Length is stored on its own and is not computed from AllEnd minus AllStart, so it can
        /// disagree with them.
        /// </summary>
        private int m_Length;
        public int Length
        {
            set
            {
                m_Length = value;
            }
            get
            {
                return m_Length;
            }
        }
        private string m_ValueCompleteWord;
        public string ValueCompleteWord
        {
            set
            {
                m_ValueCompleteWord = value;
            }
            get
            {
                return m_ValueCompleteWord;
            }
        }
        private string m_ValueStartToCursorWord;
        public string ValueStartToCursorWord
        {
            set
            {
                m_ValueStartToCursorWord = value;
            }
            get
            {
                return m_ValueStartToCursorWord;
            }
        }
    }
}
