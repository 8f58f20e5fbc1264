// Stand-in for WPFWebcam's Webcam (a webcam preview shown in a WPF Image). There is no camera
// device here: the preview never starts, so the caller shows its start failure message.
using System;
using System.Windows.Controls;

namespace WPFWebcam {
	public class Webcam : IDisposable {
		private Image image;

		public void CreateWebcam(Image image) {
			this.image = image;
		}

		// False: no camera could be started.
		public bool Start() {
			return false;
		}

		public void Stop() {
		}

		// The device's settings page; with no device there is none to show.
		public void Source() {
		}

		public void Dispose() {
			image = null;
		}
	}
}
