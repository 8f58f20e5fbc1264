using System;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A sound or video file of the tree.
    /// </summary>
    [Serializable]
    public class AudioVideo : PackagedFile
    {
        public override PackagedFileType Type => PackagedFileType.AudioVideo;


        public AudioVideo()
        {
        }

        public AudioVideo(string path, DataCollection dataCollection) : base(path, dataCollection)
        {
        }

        public AudioVideo(string path, string fileName, bool isExternal) : base(path, fileName, isExternal)
        {
        }
    }
}
