/*
 * A keyword entry with only a Name, which stays null until it is set.
 */
namespace NETIntelli
{
    public class IntellisenseKeyword
    {
        private string m_Name;

        public IntellisenseKeyword()
        {
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
    }
}
