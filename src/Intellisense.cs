/*
 * Holds an IntellisenseKeywordCollection, which is created empty in the constructor and can be
 * replaced through the property.
 */
namespace NETIntelli
{
    public class Intellisense
    {
        public Intellisense()
        {
            m_IntellisenseKeywords = new IntellisenseKeywordCollection();
        }
        private IntellisenseKeywordCollection m_IntellisenseKeywords;
        public IntellisenseKeywordCollection IntellisenseKeywords
        {
            get
            {
                return m_IntellisenseKeywords;
            }
            set
            {
                m_IntellisenseKeywords = value;
            }
        }
    }
}
