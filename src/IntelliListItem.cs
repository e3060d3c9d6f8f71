/*
 * Holds the text and image index of one list entry. IntelliList reads both to draw the entry, and
 * ToString returns the text so non-owner-drawn lists show it too.
 */
namespace NETIntelli
{
    public class IntelliListItem 
    {
        private string m_Value;
        /// <summary>
        /// The value -1 tells IntelliList to draw no icon.
        /// </summary>
        private int m_ImageIndex;

        public IntelliListItem(string sText, int nImageIndex) 
        {
            m_Value = sText;
            m_ImageIndex = nImageIndex;
        }

        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        public int ImageIndex
        {
            get
            {
                return m_ImageIndex;
            }
            set
            {
                m_ImageIndex = value;
            }
        }

        public override string ToString() 
        {
            return m_Value;
        }

    }
}
