/*
 * Carries a detected text Encoding and a free-text Comment string, and neither setter raises a
 * change notification itself.
 */
using System.Text;

namespace Telvozo.MyFamilyTree
{
    public class EncodingInformation : PropertyChangedBase
    {
        public string Comment { get; set; }
        public Encoding DetectedEncoding { get; set; }

        public EncodingInformation()
            : base()
        {
        }
    }
}
