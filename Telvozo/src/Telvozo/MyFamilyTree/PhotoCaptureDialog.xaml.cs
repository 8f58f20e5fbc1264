/*
 * A webcam capture panel: it previews the camera into imgVideo, freezes a frame, and saves it as a
 * photo in the family's multimedia, optionally tagged to a chosen person. Preview creates and
 * starts a Webcam, capture stops it, and result encodes the image still in imgVideo as a PNG file
 * and builds a Photo from it. The _wc field is the shared state: it is set by preview and cleared
 * by capture or SetViewMode. Closing the panel switches the multimedia view back and resets the
 * panel through SetViewMode.
 */
namespace Telvozo.MyFamilyTree {
    using MessageBox;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using WPFWebcam;
    
    
    /// <summary>
    /// Interaction logic for PhotoCaptureDialog.xaml
    /// </summary>
    public partial class PhotoCaptureDialog : System.Windows.Controls.UserControl, System.IDisposable {
        
        /// <summary>
        /// Non-null from a preview click until capture or SetViewMode. settings_Click calls it
        /// directly, so it relies on the settings button being shown only after a successful start.
        /// </summary>
        private Webcam _wc;
        
        /// <summary>
        /// PhotoCaptureDialog
        /// </summary>
        public PhotoCaptureDialog() {
            this.InitializeComponent();
            // The person picker lists every person in the family and shows each one's DisplayName.
            FilterTextBox1.FilterTextBox.ItemsSource = Data.Instance.Family.PeopleCollection;
            FilterTextBox1.FilterTextBox.DisplayMemberPath = nameof(Person.DisplayName);
        }
        
        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            MultimediaViewManager.Instance.CurrentView = MultimediaViewManager.MultimediaView.MultimediaView;
            SetViewMode();
        }
        
        private void FilterTextBox_ResetFilter(object sender, RoutedEventArgs e) {
        }
        
        private void bntPreview_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Saving is blocked while the feed runs; only capture turns it back on.
            result.IsEnabled = false;
            tick.Visibility = Visibility.Collapsed;
            _wc = new Webcam();
            _wc.CreateWebcam(imgVideo);
            // If Start fails, the buttons stay as they were, so the user can press preview again.
            if (_wc.Start()) {
                bntPreview.Visibility = Visibility.Collapsed;
                bntCapture.Visibility = Visibility.Visible;
                settings.Visibility = Visibility.Visible;
            }
            else {
                WPFMessageBox.Show(MyFamilyTreeLocalization.Properties.Resources.Dialogs_StartException, MyFamilyTreeLocalization.Properties.Resources.Dialogs_Webcam, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        
        private void bntCapture_Click(object sender, System.Windows.RoutedEventArgs e) {
            bntPreview.Visibility = Visibility.Visible;
            bntCapture.Visibility = Visibility.Collapsed;
            result.IsEnabled = true;
            settings.Visibility = Visibility.Collapsed;
            // The field is set to null after disposal so that SetViewMode and Dispose skip this
            // webcam.
            _wc.Stop();
            _wc.Dispose();
            _wc = null;
        }
        
        private void settings_Click(object sender, System.Windows.RoutedEventArgs e) {
            _wc.Source();
        }
        
        private void result_Click(object sender, System.Windows.RoutedEventArgs e) {
            string full = null;
            result.IsEnabled = false;
            // SelectedItem is null when no person is chosen. The cast then yields null, and the
            // photo is saved untagged.
            Person p = (Person)FilterTextBox1.FilterTextBox.SelectedItem;
            // With no image, nothing is written, and the result button stays disabled.
            if (imgVideo.Source != null) {
                BitmapSource src = (System.Windows.Media.Imaging.BitmapSource)(imgVideo.Source);
                PngBitmapEncoder png = new PngBitmapEncoder();
                png.Frames.Add((System.Windows.Media.Imaging.BitmapFrame)(System.Windows.Media.Imaging.BitmapFrame.Create(src)));
                full = FoldersManager.GenerateRandomFileFullName("Personal Photos");
                using (FileStream file = new FileStream(full, System.IO.FileMode.Create)) {
                    png.Save(file);
                }
                // A Photo is built only if the generated name passes this check. Any exception
                // while adding or tagging it is swallowed, and the file deletion below still runs.
                if (PackagedFile.CheckPictureName(full)) {
                    try {
                        Photo ph = new Photo(full, Data.Instance.Family);
                        Data.Instance.Multimedia.Add(ph);
                        
                        if (p != null) {
                            ph.Properties.Tags.Add(p.Id);
                            p.Multimedia.Add(ph.Id);
                            // The first photo tagged to a person with no primary image becomes
                            // that person's primary image.
                            if (p.HasPrimaryImage == false) {
                                p.PrimaryImageId = ph.Id;
                            }
                        }
                    } catch {}
                }
                FilterTextBox1.ResetFilter();
                // The generated PNG is deleted whether or not a Photo was added.
                IOHelper.DeleteFile(full);
                tick.Visibility = Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Returns the panel to its idle state: the filter is cleared, any running webcam is
        /// stopped and released, only the preview button is shown, and the image is cleared.
        /// </summary>
        private void SetViewMode() {
            /* переводим контрол в режим просмотра */
            FilterTextBox1.ResetFilter();
            if (_wc != null) {
                _wc.Stop();
                _wc.Dispose();
            }
            _wc = null;
            bntPreview.Visibility = Visibility.Visible;
            bntCapture.Visibility = Visibility.Collapsed;
            settings.Visibility = Visibility.Collapsed;
            tick.Visibility = Visibility.Collapsed;
            imgVideo.Source = null;
        }
        
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            // Only a live webcam is released, and only on the explicit Dispose path.
            if (disposing && _wc != null) {
                _wc.Dispose();
            }
        }
        
        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
