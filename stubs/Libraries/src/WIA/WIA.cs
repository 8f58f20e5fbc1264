// Stand-in for the Windows Image Acquisition automation library (Interop.WIA, a COM scanner
// interface). There is no scanner service here: these are plain interfaces, so casting a created
// COM object to them fails and the callers' probes report WIA as not available.
using System.Collections;

namespace WIA {
	public enum WiaDeviceType {
		UnspecifiedDeviceType = 0,
		ScannerDeviceType = 1,
		CameraDeviceType = 2,
		VideoDeviceType = 3
	}

	public enum WiaImageIntent {
		UnspecifiedIntent = 0,
		ColorIntent = 1,
		GrayscaleIntent = 2,
		TextIntent = 4
	}

	public enum WiaImageBias {
		MinimizeSize = 65536,
		MaximizeQuality = 131072
	}

	public interface ICommonDialog {
		ImageFile ShowAcquireImage(WiaDeviceType DeviceType, WiaImageIntent Intent, WiaImageBias Bias, string FormatID, bool AlwaysSelectDevice, bool UseCommonUI, bool CancelError);
		void ShowPhotoPrintingWizard(ref object Files);
	}

	public interface CommonDialog : ICommonDialog {
	}

	public interface IDeviceManager {
		DeviceInfos DeviceInfos { get; }
	}

	public interface DeviceManager : IDeviceManager {
	}

	public interface DeviceInfos : IEnumerable {
		int Count { get; }
	}

	public interface IDeviceInfo {
		WiaDeviceType Type { get; }
		Device Connect();
	}

	public interface DeviceInfo : IDeviceInfo {
	}

	public interface Device {
	}

	public interface IImageFile {
		void SaveFile(string Filename);
	}

	public interface ImageFile : IImageFile {
	}

	public interface ImageProcess {
	}

	public interface IVector {
		int Count { get; }
		void Add(ref object Value, int Index);
	}

	public interface Vector : IVector {
	}

	public interface Rational {
	}
}
