/*
 * Finds faces in an image file and turns them into enlarged, clipped face boxes. Both public
 * methods call GetFaceRectInternal, which decodes the file, shrinks tall images and runs the
 * platform face detector, then pass each raw rectangle through ToScaledFaceBox. The detector is
 * created on first use and kept in a static field that every later call shares. All asynchronous
 * platform calls are blocked on, so callers run synchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Windows.Graphics.Imaging;
using Windows.Media.FaceAnalysis;
using Windows.Storage;
using Windows.Storage.Streams;
using Telvozo.MyFamilyTree;
using Imaging;

namespace FaceDetection
{
  internal class FaceLocator
  {
    //only a single detected face is taken as the main face
    static internal FaceBox DetectMainFace(object imageSource, double scale = 3.0)
    {
      // Any failure, such as a bad path or a decode error, returns null and never throws.
      try
      {
        var rawRects = GetFaceRectInternal(imageSource);
        var rects = rawRects?.ToList();
        // Zero faces or two or more faces both count as no main face.
        if (rects == null || rects.Count != 1)
        {
          return null; //not detected
        }

        return ToScaledFaceBox(imageSource, scale, rects.FirstOrDefault());
      }
      catch
      {
        return null;
      }
    }

    static internal IEnumerable<FaceBox> DetectAllFaces(object imageSource, double scale = 3.0)
    {
      // On any exception the caller gets an empty list, so the result is never null.
      try
      {
        var rawRects = GetFaceRectInternal(imageSource);
        var rects = rawRects?.ToList();
        var result = new List<FaceBox>();
        if (rects != null)
        {
          if (rects.Any())
          {
            foreach (var s in rects)
            {
              var fbx = ToScaledFaceBox(imageSource, scale, s);
              // Rectangles that are empty or have no area are skipped rather than added as null.
              if (fbx != null)
              {
                result.Add(fbx);
              }
            }
          }
        }
        return result;
      }
      catch
      {
        return new List<FaceBox>();
      }
    }

    /// <summary>
    /// Grows the rectangle around its centre by scale, then clips it to the image bounds.
    /// </summary>
    static private FaceBox ToScaledFaceBox(object imageSource, double scale, Rect rect)
    {
      if (rect.IsEmpty)
      {
        //not detected
        return null;
      }
      if (rect.Height <= 0)
      {
        //not detected
        return null;
      }
      if (rect.Width <= 0)
      {
        //not detected
        return null;
      }

      // Example: a 100x100 rect at (200,200) with scale 3 becomes 300x300 at (100,100), keeping
      // the same centre.
      double cx = rect.Width * scale;
      double cy = rect.Height * scale;
      double left = rect.X - (cx - rect.Width) * 0.5;
      double top = rect.Y - (cy - rect.Height) * 0.5;

      var scaled = new Rect(left, top, cx, cy);
      var imageSz = ImageHelper.ReadImageDimensions(imageSource);
      // When a dimension can't be read, that bound falls back to 1.
      var bounds = new Rect(0, 0, imageSz.Item1 ?? 1, imageSz.Item2 ?? 1);
      scaled.Intersect(bounds);

      var result = new FaceBox();
      // The int casts truncate the fractional coordinates.
      result.X = (int)scaled.X;
      result.Y = (int)scaled.Y;
      result.Width = (int)scaled.Width;
      result.Height = (int)scaled.Height;

      return result;
    }

    //顔の領域を取得します。
    static private IEnumerable<Rect> GetFaceRectInternal(object imageSource)
    {
      // imageSource must be a string path. Any other type throws, and the public callers catch it.
      StorageFile file = StorageFile.GetFileFromPathAsync(System.IO.Path.GetFullPath((string)imageSource)).GetAwaiter().GetResult();
      using (IRandomAccessStream stream = file.OpenAsync(FileAccessMode.Read).GetAwaiter().GetResult())
      {
        BitmapDecoder decoder = BitmapDecoder.CreateAsync(stream).GetAwaiter().GetResult();
        BitmapTransform transform = new BitmapTransform();

        //大きすぎる画像は検知がタイムアウトするため、解像度を下げる
        double scaleImg = 1;
        // Example: a 2560-pixel-tall image gets scaleImg 0.5 and is decoded at half size.
        if (decoder.PixelHeight > 1280)
        {
          scaleImg = 1280.0f / decoder.PixelHeight;
          transform.ScaledWidth = (uint)Math.Floor(decoder.PixelWidth * scaleImg);
          transform.ScaledHeight = (uint)Math.Floor(decoder.PixelHeight * scaleImg);
        }

        //画像から顔認識用SoftwareBitmapを生成
        SoftwareBitmap software = decoder.GetSoftwareBitmapAsync(
            decoder.BitmapPixelFormat,
            BitmapAlphaMode.Premultiplied,
            transform,
            ExifOrientationMode.IgnoreExifOrientation,
            ColorManagementMode.DoNotColorManage).GetAwaiter().GetResult();

        //BitmapPixelFormatがGray8またはNv12である必要がある
        SoftwareBitmap convertedSoftware;
        //現在のフォーマットがGray8またはNv12でない場合
        if (!FaceDetector.IsBitmapPixelFormatSupported(software.BitmapPixelFormat))
        {
          //Gray8に変換
          convertedSoftware = SoftwareBitmap.Convert(software, BitmapPixelFormat.Gray8);
        }
        else
        {
          convertedSoftware = software;
        }

        //顔認識を実行
        if (FaceDetector_SYNC == null)
        {
          // The detector is created once and reused by all later detections.
          FaceDetector_SYNC = FaceDetector.CreateAsync().GetAwaiter().GetResult();
        }
        var faceDetector = FaceDetector_SYNC;
        var faceDetecterTask = faceDetector.DetectFacesAsync(convertedSoftware);
        IList<DetectedFace> detectedFaces = faceDetecterTask.GetAwaiter().GetResult();

        //リソースを解放
        software.Dispose();
        stream.Dispose();
        convertedSoftware.Dispose();

        //顔の領域を返却
        return detectedFaces.Select(face => new Rect(face.FaceBox.X / scaleImg, face.FaceBox.Y / scaleImg, face.FaceBox.Width / scaleImg, face.FaceBox.Height / scaleImg));
      }
    }
    static private FaceDetector FaceDetector_SYNC;
  }
}
