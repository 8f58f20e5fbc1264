/*
 * Strips metadata from an image file in place. The format is read with GDI+, a cleaned copy is
 * written to a temporary path from FoldersManager.GetExtractTarget, and then the original is
 * deleted, the copy is copied back over it and the temporary file is removed. JPEGs are rewritten
 * at byte level without their APP0–APP15 segments; other formats are cloned as bitmaps with every
 * property item removed.
 */
using System.IO;
using System.Drawing;
using System.Windows;
using System.Drawing.Imaging;

namespace Telvozo.MyFamilyTree
{
    internal class MetadataHelper
    {
        internal static void RemoveEXIF( string filePathToRemove )
        {
            ImageFormat imgFormat = null;
            string tempFilePath = null;

            Image imgToRemove = null;
            FileStream imgToCopy = null;

            // The image is opened only to learn its format and is disposed at once, so GDI+
            // releases the file before it is reopened below.
            imgToRemove = Image.FromFile( filePathToRemove );

            try
            {
                imgFormat = imgToRemove.RawFormat;
            }
            finally
            {
                if( imgToRemove != null )
                {
                    imgToRemove.Dispose();
                }
            }

            tempFilePath = FoldersManager.GetExtractTarget( filePathToRemove );

            if( imgFormat.Equals( ImageFormat.Jpeg ) == true )
            {
                imgToCopy = new FileStream( filePathToRemove, FileMode.Open, FileAccess.Read, FileShare.Read );

                try
                {
                    FileStream tempFile = new FileStream( tempFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite );

                    try
                    {
                        TransformerJPG( imgToCopy, tempFile );
                    }
                    finally
                    {
                        if( tempFile != null )
                        {
                            tempFile.Dispose();
                        }
                    }
                }
                finally
                {
                    if( imgToCopy != null )
                    {
                        imgToCopy.Dispose();
                    }
                }
            }
            else
            {
                Image imgToCopyOriginal = Image.FromFile( filePathToRemove );

                try
                {
                    // Properties are removed from a clone, which is then saved in the original
                    // format while the loaded original is left untouched.
                    Image imgRemovedExif = (Bitmap)imgToCopyOriginal.Clone();

                    foreach( int propId in imgRemovedExif.PropertyIdList )
                    {
                        imgRemovedExif.RemovePropertyItem( propId );
                    }

                    try
                    {
                        imgRemovedExif.Save( tempFilePath, imgFormat );
                    }
                    finally
                    {
                        if( imgRemovedExif != null )
                        {
                            imgRemovedExif.Dispose();
                        }
                    }
                }
                finally
                {
                    if( imgToCopyOriginal != null )
                    {
                        imgToCopyOriginal.Dispose();
                    }
                }
            }

            IOHelper.DeleteFile( filePathToRemove );

            File.Copy( tempFilePath, filePathToRemove, true );

            IOHelper.DeleteFile( tempFilePath );
        }

        private static void TransformerJPG( Stream stream, Stream output )
        {
            byte[] buffer;
            byte[] copyBuffer;
            int bytesRead;

            buffer = new byte[2];

            buffer[0] = (byte)stream.ReadByte();
            buffer[1] = (byte)stream.ReadByte();

            // 255, 216 is the JPEG start-of-image marker (FF D8); APP segments are skipped only
            // when it is present.
            if( buffer[0] == 255 && buffer[1] == 216 )
            {
                SkipAppSegments( stream );
            }

            // The start-of-image marker was consumed above, so it is written back before the rest
            // of the stream is copied unchanged.
            output.WriteByte( 255 );
            output.WriteByte( 216 );

            copyBuffer = new byte[4096];

            while( ( bytesRead = stream.Read( copyBuffer, 0, copyBuffer.Length ) ) > 0 )
            {
                output.Write( copyBuffer, 0, bytesRead );
            }
        }

        private static void SkipAppSegments( Stream stream )
        {
            byte[] buffer = new byte[2];

            buffer[0] = (byte)stream.ReadByte();
            buffer[1] = (byte)stream.ReadByte();

            // Markers FF E0 to FF EF are the APP0–APP15 segments, which carry EXIF and other
            // application data.
            while( buffer[0] == 255 && buffer[1] >= 224 && buffer[1] <= 239 )
            {
                // The segment length is two big-endian bytes that count themselves, so for bytes
                // 0x00 0x10 the length is 16 and 14 payload bytes are skipped.
                int num = stream.ReadByte();

                num <<= 8;

                num |= stream.ReadByte();

                for( int i = 0; i < num - 2; i++ )
                {
                    stream.ReadByte();
                }

                buffer[0] = (byte)stream.ReadByte();
                buffer[1] = (byte)stream.ReadByte();
            }

            // The loop has read the first marker that is not an APP segment; stepping back two
            // bytes keeps it in the copied output, which requires a seekable stream.
            stream.Position -= 2;
        }
    }
}
