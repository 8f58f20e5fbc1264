// Stand-in for the LiteDB 4 members the program calls that LiteDB 5 (the served package) lacks:
// each is handed on to what 5.x offers. The names LiteStorage, LiteFileInfo and LiteFileStream
// map to LiteDB 5's ILiteStorage<string>, LiteFileInfo<string> and LiteFileStream<string> through
// the aliases in Telvozo/Telvozo.csproj.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace LiteDB {
	public static class LiteDB4Extensions {
		extension(LiteDatabase database) {
			// LiteDB 4's name for the file storage.
			public ILiteStorage<string> Storage => database.FileStorage;

			// Rewrites the file encrypted with the new password.
			public void ChangeDatabaseKey(SecureString key) {
				IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(key);
				try {
					database.Rebuild(new LiteDB.Engine.RebuildOptions { Password = Marshal.PtrToStringUni(text) });
				} finally {
					Marshal.ZeroFreeGlobalAllocUnicode(text);
				}
			}

			// Reclaims free space by rebuilding the file, keeping its password (a rebuild without one
			// would write the file unencrypted).
			public long Shrink() {
				var engine = typeof(LiteDatabase).GetField("_engine", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(database);
				var settings = engine?.GetType().GetField("_settings", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(engine) as LiteDB.Engine.EngineSettings;
				return database.Rebuild(new LiteDB.Engine.RebuildOptions { Password = settings?.Password });
			}
		}

		extension(ILiteStorage<string> storage) {
			// LiteDB 5 has no repair mode: a damaged chunk fails its read as before.
			public bool UseRepairMode {
				set { }
			}

			// The ids of all stored files, or of those starting with the prefix.
			public IEnumerable<string> GetIds(string prefix) {
				var files = prefix == null ? storage.FindAll() : storage.Find(Query.StartsWith("_id", prefix));
				return files.Select(file => file.Id).ToList();
			}

			// A bulk upload runs in one transaction of the storage's database, committed at the end.
			public void StartBulkUpload() {
				Database(storage)?.BeginTrans();
			}

			public void EndBulkUpload() {
				Database(storage)?.Commit();
			}

			// LiteDB 4 took the ids of a bulk upload ahead of it; LiteDB 5 needs no such notice,
			// and each upload that follows writes its own file.
			public void UploadBulk(IEnumerable<string> ids) {
			}
		}

		private static ILiteDatabase Database(ILiteStorage<string> storage) {
			return storage.GetType().GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(storage) as ILiteDatabase;
		}
	}
}
