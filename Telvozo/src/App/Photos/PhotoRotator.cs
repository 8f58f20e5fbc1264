/*
 * Applies crop, flip and rotate options to a Photo, writing each edit to a new image file and
 * pointing the photo's RelativePath at it. ApplyPhotoOptions turns localized flip and rotation
 * labels into two flags and a quarter-turn count. ApplyRotationState then runs the edits in a
 * fixed order: crop, horizontal flip, vertical flip, rotation. Each edit copies the file at the
 * photo's full path to a fresh file and writes its result to another fresh file. It updates the
 * path only when that result file exists.
 */
using System;
using System.IO;
using Telvozo.MyFamilyTree;
using FileIo;
using Localization3;
using PhotoEffects;

namespace App.Photos
{
    internal static class PhotoRotator
    {
        internal static void ApplyPhotoOptions(Photo photo, int left, int top, int right, int bottom, string flip, string rotation)
        {
            bool flipHorizontal = false;
            bool flipVertical = false;

            // Labels are compared with localized StringTable entries, so unrecognized text leaves
            // both flags false. Either of two different labels sets both flags.
            if (flip == StringTable.GetString(140798))
            {
                flipHorizontal = true;
            }
            else if (flip == StringTable.GetString(140812))
            {
                flipVertical = true;
            }
            else if (flip == StringTable.GetString(140824) || flip == StringTable.GetString(140846))
            {
                flipHorizontal = true;
                flipVertical = true;
            }

            // Values 1, 2 and 3 select Rotate90, Rotate180 and Rotate270. An unmatched label
            // leaves 0, and no rotation is done.
            int rotationStep = 0;
            if (rotation == StringTable.GetString(140868))
            {
                rotationStep = 1;
            }
            else if (rotation == StringTable.GetString(140876))
            {
                rotationStep = 2;
            }
            else if (rotation == StringTable.GetString(140886))
            {
                rotationStep = 3;
            }

            ApplyRotationState(photo, left, top, right, bottom, flipHorizontal, flipVertical, rotationStep);
        }

        internal static void ApplyRotationState(Photo photo, int left, int top, int right, int bottom, bool flipHorizontal, bool flipVertical, int rotationStep)
        {
            // Cropping runs only if at least one margin is positive, so all-zero or all-negative
            // margins skip it.
            if (left > 0 || top > 0 || right > 0 || bottom > 0)
            {
                ResizePhoto(photo, left, top, right, bottom);
            }

            // When both flags are set, two separate flip passes run, and each produces its own
            // file.
            if (flipHorizontal)
            {
                RotateFile(photo, PhotoRotateFlip.RotateNoneFlipX);
            }

            if (flipVertical)
            {
                RotateFile(photo, PhotoRotateFlip.RotateNoneFlipY);
            }

            switch (rotationStep)
            {
                case 1:
                    RotateFile(photo, PhotoRotateFlip.Rotate90);
                    break;
                case 2:
                    RotateFile(photo, PhotoRotateFlip.Rotate180);
                    break;
                case 3:
                    RotateFile(photo, PhotoRotateFlip.Rotate270);
                    break;
            }
        }

        /// <summary>
        /// Multiplies by 96/160, which is 0.6, and rounds down: 100 becomes 60 and 7 becomes 4.
        /// Negative values round toward negative infinity, so -1 becomes -1.
        /// </summary>
        internal static int ScaleDimension(int value)
        {
            return (int)Math.Floor(value * 96d / 160d);
        }

        internal static void ResizePhoto(Photo photo, int left, int top, int right, int bottom)
        {
            // The current file is copied to sourcePath first, so the crop reads a copy and leaves
            // the file at FullyQualifiedPath unchanged. The result lands in targetPath.
            string targetPath = photo.GetNewFilePath();
            string sourcePath = photo.GetNewFilePath();
            FileHelpers.Copy(photo.FullyQualifiedPath, sourcePath, false);
            PhotoEditor.CropFileBetween(sourcePath, targetPath,
                ScaleDimension(left), ScaleDimension(top), ScaleDimension(right), ScaleDimension(bottom));
            UpdateRelativePath(photo, targetPath);
        }

        internal static void RotateFile(Photo photo, PhotoRotateFlip rotateFlip)
        {
            string targetPath = photo.GetNewFilePath();
            string sourcePath = photo.GetNewFilePath();
            FileHelpers.Copy(photo.FullyQualifiedPath, sourcePath, false);
            PhotoEditor.RotateFlipFile(sourcePath, targetPath, rotateFlip);
            UpdateRelativePath(photo, targetPath);
        }

        private static void UpdateRelativePath(PackagedFile file, string path)
        {
            // If the edit produced no file, RelativePath keeps its old value. File.Exists also
            // returns false for null or empty paths, so those cases return here as well.
            if (!File.Exists(path) || string.IsNullOrEmpty(path))
            {
                return;
            }

            // Only the target's file name is kept, placed under a folder taken from a StringTable
            // entry; the rest of the target's directory is dropped.
            file.RelativePath = Path.Combine(StringTable.GetString(137486), Path.GetFileName(path));
        }
    }
}
