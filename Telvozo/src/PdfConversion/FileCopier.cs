/*
 * Converts the first pages of a PDF into an XPS file of page images. ConvertToXps checks the
 * extension, copies both paths into a ConversionState and runs RunConversion on a background STA
 * thread, waiting until that thread ends. RunConversion renders each page with Windows.Data.Pdf
 * into a bitmap and wraps it in a page-breaking block of a FlowDocument. It then serializes the
 * document through a paginator into the XPS package. Exceptions are caught, so the caller gets no
 * error.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Windows.Data.Pdf;
using Windows.Storage;
using Windows.Storage.Streams;
using Math = System.Math;

namespace PdfConversion
{
	internal class FileCopier
	{
		internal void ConvertToXps(string name, string outputPath)
		{
			FileCopier.ConversionState state = new FileCopier.ConversionState();
			
			state.SourcePath = name;
			
			state.OutputPath = outputPath;
			
			// A file that fails the PDF kind check returns at once, without starting a thread.
			if (!Telvozo.MyFamilyTree.FileExtensionVerifier.IsOfKind(state.SourcePath, Telvozo.MyFamilyTree.FileExtensionVerifier.ExtensionKind.Pdf))
			{
				return;
			}
			
			try
			{
				System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(state.RunConversion));
				// WPF elements such as FlowDocument and Image need a single-threaded apartment, so
				// the worker is set to STA before Start.
				thread.SetApartmentState(System.Threading.ApartmentState.STA);
				
				thread.Name = Localization3.StringTable.cwao(75032) + state.SourcePath;
				
				thread.IsBackground = true;
				
				thread.Start();
				
				// The empty loop spins until the worker ends, which makes the call synchronous for
				// the caller.
				while (thread.IsAlive)
				{
				}
			}
			catch
			{
			}
		}
		
		private sealed class ConversionState
		{
			internal void RunConversion()
			{
				try
				{
				StorageFile storageFile = StorageFile.GetFileFromPathAsync(Path.GetFullPath(this.SourcePath)).GetAwaiter().GetResult();
				using (IRandomAccessStreamWithContentType stream = storageFile.OpenReadAsync().GetAwaiter().GetResult())
				{
					PdfDocument pdfDocument = PdfDocument.LoadFromStreamAsync(stream).GetAwaiter().GetResult();
					// A password-protected document ends the run before anything is written.
					if (pdfDocument.IsPasswordProtected)
					{
						return;
					}
					
					try
					{
						// These 96-unit defaults stay in use when no page renders; otherwise the
						// size of the last rendered page replaces them.
						double width_FlowDocument = 96.0;
						
						double height_FlowDocument = 96.0;
						
						DpiScale dpi = Dpi.DpiHelpers.DpiScaleProvider.GetSystemDpi();
						
						FlowDocument doc_FlowDocument = new FlowDocument();
						
						// At most ten pages are converted, so a 25-page PDF yields pages 0 through
						// 9.
						for (uint index = 0U; index < Math.Min(pdfDocument.PageCount, 10U); index += 1U)
						{
							using (PdfPage pdfpage_Page = pdfDocument.GetPage(index))
							{
								// A page that fails to render is skipped, and the loop moves on to
								// the next one.
								try
								{
									PdfPageRenderOptions pdfPageRenderOptions = new PdfPageRenderOptions();
									
									pdfPageRenderOptions.IsIgnoringHighContrast = false;
									
									PdfPageRenderOptions renderOptions = pdfPageRenderOptions;
									
									using (InMemoryRandomAccessStream memoryRandomAccessStream = new InMemoryRandomAccessStream())
									{
										pdfpage_Page.RenderToStreamAsync(memoryRandomAccessStream, renderOptions).AsTask().GetAwaiter().GetResult();
										
										// Only a stream whose flush reports true is turned into an
										// image.
										if (memoryRandomAccessStream.FlushAsync().AsTask().GetAwaiter().GetResult())
										{
											Stream stream_Stream = memoryRandomAccessStream.AsStream();
											
											using (Stream stream_fk = stream_Stream)
											{
												using (MemoryStream memoryStream = new MemoryStream())
												{
													stream_fk.CopyTo(memoryStream);
													
													// The copy leaves the position at the end, so
													// rewinding lets BitmapImage read from the first
													// byte.
													memoryStream.Position = 0;
													
													BitmapImage bimage_BitmapImage = new BitmapImage();
													
													bimage_BitmapImage.BeginInit();
													
													// OnLoad decodes the whole image during EndInit, so
													// the memory stream can be disposed afterwards.
													bimage_BitmapImage.CacheOption = BitmapCacheOption.OnLoad;
													
													bimage_BitmapImage.StreamSource = memoryStream;
													
													bimage_BitmapImage.EndInit();
													
													// Dividing by PixelsPerDip scales the size, so a
													// width of 1920 at 1.5 gives 1280.
													height_FlowDocument = bimage_BitmapImage.Height / dpi.PixelsPerDip;
													
													width_FlowDocument = bimage_BitmapImage.Width / dpi.PixelsPerDip;
													
													Image image_Image = new Image();
													
													image_Image.Source = bimage_BitmapImage;
													
													image_Image.UpdateLayout();
													
													BlockUIContainer blockUIContainer_BlockUIContainer = new BlockUIContainer(image_Image);
													
													// Each image starts its own page in the paginated
													// output.
													blockUIContainer_BlockUIContainer.BreakPageBefore = true;
													
													doc_FlowDocument.Blocks.Add(blockUIContainer_BlockUIContainer);
												}
											}
										}
									}
								}
								catch
								{
								}
							}
						}
						
						// The paginator receives one size: the integer-truncated size of the last
						// rendered page.
						Printing.PaginatorWrapper source = new Printing.PaginatorWrapper(((IDocumentPaginatorSource)doc_FlowDocument).DocumentPaginator, (int)width_FlowDocument, (int)height_FlowDocument);
						
						// The package is opened at OutputPath with maximum compression, and Commit
						// after SaveAsXaml finishes the write before disposal.
						using (XpsDocument innerXpsDocument = new XpsDocument(this.OutputPath, FileAccess.ReadWrite, System.IO.Packaging.CompressionOption.Maximum))
						{
							using (XpsPackagingPolicy xpsPackagingPolicy = new XpsPackagingPolicy(innerXpsDocument))
							{
								using (XpsSerializationManager stream_Xps = new XpsSerializationManager(xpsPackagingPolicy, false))
								{
									stream_Xps.SaveAsXaml(source);
									
									stream_Xps.Commit();
								}
							}
						}
					}
					catch
					{
					}
				}
				}
				catch
				{
				}
			}
			
			/// <summary>
			/// ConvertToXps sets both paths before the thread starts, and RunConversion only reads
			/// them.
			/// </summary>
			public string SourcePath;
			
			public string OutputPath;
		}
	}
}
