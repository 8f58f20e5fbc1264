/*
 * Encrypts a file into a hash-protected container and later checks and decrypts it. PushAttr
 * writes the container in this order: a placeholder ComputePage() bytes long, then the item's
 * Header, PushPage() and IV, then the source encrypted with PrintAttr(). It then hashes everything
 * after the placeholder with ConnectAttr() and writes that hash over the placeholder. TestAttr and
 * InsertAttr read the same layout back: they rehash from ComputePage() to the end and compare the
 * result with FindPage(). InsertAttr then decrypts from CalcAttr() onward. Most of the one-line
 * helpers cast their object arguments and forward a single call.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Telvozo.Authentication;
using Telvozo.Records;
using Telvozo.Services;
using Telvozo.Stubs;
using MyFamilyTree.Factories;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;

namespace Telvozo.Mocks
{
	internal static class MockAnnotationMock
	{
		internal static void PushAttr(object sourcePath, object targetPath, object key)
		{
			MockAnnotationMock.ResolveFailureRepository(targetPath);
			// The item supplies the key material, field lengths and algorithms for the whole
			// layout, and the finally block disposes it even when writing throws.
			WatcherItem watcherItem = new WatcherItem((byte[])MockAnnotationMock.NewFailureRepository(key), (string)MockAnnotationMock.ReadFailureRepository(212604));
			try
			{
				using (FileStream fileStream = new FileStream((string)targetPath, FileMode.Create))
				{
					using (FileStream fileStream2 = new FileStream((string)sourcePath, FileMode.Open))
					{
						// Reserves ComputePage() zero bytes at the start of the file. The hash can
						// only be written over them in the second pass, once the rest of the file
						// exists.
						MockAnnotationMock.ManageFailureRepository(fileStream, new byte[MockAnnotationMock.MapFailureRepository(watcherItem)], 0, MockAnnotationMock.MapFailureRepository(watcherItem));
						// Each piece is written with its own length from ClonePage(), RatePage()
						// and VisitPage(), so each array must be at least that long or Write
						// throws.
						MockAnnotationMock.ManageFailureRepository(fileStream, MockAnnotationMock.RemoveFailureRepository(watcherItem), 0, MockAnnotationMock.VerifyFailureRepository(watcherItem));
						MockAnnotationMock.ManageFailureRepository(fileStream, MockAnnotationMock.LoginFailureRepository(watcherItem), 0, MockAnnotationMock.WriteFailureRepository(watcherItem));
						MockAnnotationMock.ManageFailureRepository(fileStream, MockAnnotationMock.CheckFailureRepository(watcherItem), 0, MockAnnotationMock.RateFailureRepository(watcherItem));
						// The CryptoStream is never disposed, so the FlushFinalBlock call below is
						// what writes the last padded block before fileStream closes.
						CryptoStream cryptoStream = new CryptoStream(fileStream, (ICryptoTransform)MockAnnotationMock.ForgotFailureRepository(MockAnnotationMock.InstantiateFailureRepository(watcherItem)), CryptoStreamMode.Write);
						MockAnnotationMock.CalculateFailureRepository(fileStream2, cryptoStream);
						MockAnnotationMock.InvokeFailureRepository(cryptoStream);
					}
				}
				// The file is reopened only after both write streams have closed, so the hash
				// reads the complete ciphertext.
				using (FileStream fileStream3 = new FileStream((string)targetPath, FileMode.Open))
				{
					// Skipping the placeholder makes the hash cover Header, PushPage(), IV and the
					// ciphertext but not the hash slot itself. This is the same offset that
					// TestAttr and InsertAttr seek to.
					MockAnnotationMock.RegisterFailureRepository(fileStream3, (long)MockAnnotationMock.MapFailureRepository(watcherItem), SeekOrigin.Begin);
					byte[] hash = (byte[])MockAnnotationMock.AssetFailureImporter(MockAnnotationMock.RevertFailureRepository(watcherItem), fileStream3);
					MockAnnotationMock.RegisterFailureRepository(fileStream3, 0L, SeekOrigin.Begin);
					// Only the first ComputePage() bytes of the hash are written, so the hash must
					// be at least that long. FileMode.Open leaves the rest of the file as it is.
					MockAnnotationMock.ManageFailureRepository(fileStream3, hash, 0, MockAnnotationMock.MapFailureRepository(watcherItem));
					MockAnnotationMock.PrepareFailureImporter(fileStream3);
				}
			}
			finally
			{
				if (watcherItem != null)
				{
					MockAnnotationMock.CountFailureRepository(watcherItem);
				}
			}
		}

		/// <summary>
		/// Decrypts only after the stored hash matches. Every failure path passes targetPath to
		/// DeleteFile and returns false, and no exception escapes.
		/// </summary>
		internal static bool InsertAttr(object sourcePath, object targetPath, object key, int? version = null)
		{
			MapperItem mapperItem;
			// Version 6 files may carry one of several signatures. Each candidate is checked with
			// TestAttr in order, and the first that passes is used. If none passes, the initial
			// default is kept. Because each candidate check opens the source again, the file can
			// be read up to four extra times.
			if (version == 6)
			{
				string signature = (string)CustomerCustomer.DeleteGenericInitializer(212604);
				string[] array = new string[]
				{
					(string)CustomerCustomer.DeleteGenericInitializer(212616),
					string.Empty,
					(string)CustomerCustomer.DeleteGenericInitializer(212604),
					(string)CustomerCustomer.DeleteGenericInitializer(212262)
				};
				for (int i = 0; i < array.Length; i++)
				{
					string candidate = array[i];
					if (MockAnnotationMock.TestAttr(sourcePath, key, new int?(6), candidate))
					{
						signature = candidate;
						break;
					}
				}
				mapperItem = new ManagerItem(PolicyPublisherStub.CalculateAttr(key), signature, (string)sourcePath);
			}
			else
			{
				mapperItem = new WatcherItem(PolicyPublisherStub.CalculateAttr(key), CustomerCustomer.DeleteGenericInitializer(212604), (string)sourcePath);
			}
			bool result;
			try
			{
				using (FileStream fileStream = new FileStream((string)sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					// A file shorter than CalcAttr() cannot hold the full header, so it is
					// rejected before any seek.
					if (fileStream.Length < mapperItem.CalcAttr())
					{
						FileSystemHelper.DeleteFile(targetPath);
						return false;
					}
					// The hash covers everything from ComputePage() to the end of the file, the
					// same range PushAttr hashed.
					fileStream.Seek((long)mapperItem.ComputePage(), SeekOrigin.Begin);
					if (!PolicyPublisherStub.RemoveAttr(mapperItem.ConnectAttr().ComputeHash(fileStream), mapperItem.FindPage()))
					{
						FileSystemHelper.DeleteFile(targetPath);
						return false;
					}
					// ComputeHash has read the stream to its end, so this seek is needed to move
					// back to where the ciphertext starts, after the header.
					fileStream.Seek((long)mapperItem.CalcAttr(), SeekOrigin.Begin);
					CryptoStream stream = new CryptoStream(fileStream, mapperItem.PrintAttr().CreateDecryptor(), CryptoStreamMode.Read);
					using (FileStream fileStream2 = new FileStream((string)targetPath, FileMode.Create))
					{
						stream.CopyTo(fileStream2);
					}
					// Returning from inside the using and the try still runs the finally block, so
					// mapperItem is disposed on success as well.
					return true;
				}
			}
			catch
			{
				// Also removes any partial output left by a decryption that threw partway through.
				FileSystemHelper.DeleteFile(targetPath);
				result = false;
			}
			finally
			{
				if (mapperItem != null)
				{
					mapperItem.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the same length and hash checks as InsertAttr but writes nothing. The signature is
		/// used only when version is 6, and a null signature falls back to the default string. Any
		/// exception while reading gives false.
		/// </summary>
		internal static bool TestAttr(object path, object key, int? version = null, string signature = null)
		{
			MapperItem mapperItem;
			if (version == 6)
			{
				mapperItem = new ManagerItem(PolicyPublisherStub.CalculateAttr(key), signature ?? CustomerCustomer.DeleteGenericInitializer(212604), (string)path);
			}
			else
			{
				mapperItem = new WatcherItem(PolicyPublisherStub.CalculateAttr(key), CustomerCustomer.DeleteGenericInitializer(212604), (string)path);
			}
			bool result;
			try
			{
				using (FileStream fileStream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					if (fileStream.Length < mapperItem.CalcAttr())
					{
						result = false;
					}
					else
					{
						fileStream.Seek((long)mapperItem.ComputePage(), SeekOrigin.Begin);
						result = PolicyPublisherStub.RemoveAttr(mapperItem.ConnectAttr().ComputeHash(fileStream), mapperItem.FindPage());
					}
				}
			}
			catch
			{
				result = false;
			}
			finally
			{
				if (mapperItem != null)
				{
					mapperItem.Dispose();
				}
			}
			return result;
		}

		internal static void ResolveFailureRepository(object path)
		{
			MockServiceFactory.SortValue(path);
		}

		internal static object NewFailureRepository(object key)
		{
			return PolicyPublisherStub.CalculateAttr(key);
		}

		internal static object ReadFailureRepository(int id)
		{
			return CustomerCustomer.DeleteGenericInitializer(id);
		}

		/// <summary>
		/// PushAttr uses this value both as the size of the hash slot and as the offset where
		/// hashing starts.
		/// </summary>
		internal static int MapFailureRepository(object item)
		{
			return ((MapperItem)item).ComputePage();
		}

		/// <summary>
		/// Writes count bytes taken from buffer at offset. It throws if the buffer is shorter than
		/// offset plus count.
		/// </summary>
		internal static void ManageFailureRepository(object stream, object buffer, int offset, int count)
		{
			((Stream)stream).Write((byte[])buffer, offset, count);
		}

		internal static object RemoveFailureRepository(object item)
		{
			return ((MapperItem)item).Header;
		}

		internal static int VerifyFailureRepository(object item)
		{
			return ((MapperItem)item).ClonePage();
		}

		internal static object LoginFailureRepository(object item)
		{
			return ((MapperItem)item).PushPage();
		}

		internal static int WriteFailureRepository(object item)
		{
			return ((MapperItem)item).RatePage();
		}

		internal static object CheckFailureRepository(object item)
		{
			return ((MapperItem)item).IV;
		}

		internal static int RateFailureRepository(object item)
		{
			return ((MapperItem)item).VisitPage();
		}

		internal static object InstantiateFailureRepository(object item)
		{
			return ((MapperItem)item).PrintAttr();
		}

		internal static object ForgotFailureRepository(object algorithm)
		{
			return ((SymmetricAlgorithm)algorithm).CreateEncryptor();
		}

		internal static void CalculateFailureRepository(object source, object destination)
		{
			((Stream)source).CopyTo((Stream)destination);
		}

		internal static void InvokeFailureRepository(object stream)
		{
			((CryptoStream)stream).FlushFinalBlock();
		}

		internal static void CountFailureRepository(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Returns the new stream position, which PushAttr ignores.
		/// </summary>
		internal static long RegisterFailureRepository(object stream, long offset, SeekOrigin origin)
		{
			return ((Stream)stream).Seek(offset, origin);
		}

		internal static object RevertFailureRepository(object item)
		{
			return ((MapperItem)item).ConnectAttr();
		}

		internal static object AssetFailureImporter(object hashAlgorithm, object stream)
		{
			return ((HashAlgorithm)hashAlgorithm).ComputeHash((Stream)stream);
		}

		internal static void PrepareFailureImporter(object stream)
		{
			((Stream)stream).Flush();
		}

		internal static bool SetFailureRepository()
		{
			return true;
		}

		internal static bool StartFailureRepository()
		{
			return false;
		}
	}
}
